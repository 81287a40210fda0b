/*
 * Trash item that keeps itself in a static list while enabled, for code that needs every live
 * piece. On the server, it destroys itself over the network once it is more than 75 units from
 * where it woke, and its destruction restarts the ThrashSpawner timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class Trash : NetworkBehaviour
{
    /// <summary>
    /// Marks trash already claimed by an AI; ResetTakingCareState clears it 20 seconds later.
    /// </summary>
    [HideInInspector] public bool aiIsTakingCare;

    public static List<Trash> list = new List<Trash>();

    private void OnEnable()
    {
        list.Add(this);
    }

    private void OnDisable()
    {
        list.Remove(this);
    }

    public void ResetTakingCareState()
    {
        Invoke("ResetTakingCareStateInvoked", 20);
    }

    void ResetTakingCareStateInvoked()
    {
        aiIsTakingCare = false;
    }

    private void Awake()
    {
        // Awake records the starting position before anything can move it, and the 75-unit limit
        // is measured from here.
        basePos = transform.position;
    }

    public override void OnNetworkDestroy()
    {
        if (isServer)
        {
            // Restarting lastSpawnTime means the next spawn waits a full delay after this removal.
            ThrashSpawner.instance.lastSpawnTime = Time.time;
        }
    }

    private void Update()
    {
        if (isServer)
        {
            if (Vector3.Distance(basePos, transform.position) > 75)
            {
                NetworkServer.Destroy(gameObject);
            }
        }
    }
}

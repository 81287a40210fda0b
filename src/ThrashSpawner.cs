/*
 * On the server only, spawns a random trash prefab at a random free ThrashPoint after a random
 * delay, and lowers reputation by 1 for each spawn. Trash.OnNetworkDestroy resets lastSpawnTime,
 * so removing trash restarts the wait.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ThrashSpawner : NetworkBehaviour
{
    public static ThrashSpawner instance;

    /// <summary>
    /// Public so Trash can restart the timer when trash is destroyed.
    /// </summary>
    [HideInInspector] public float lastSpawnTime;
    private float spawnDelay;

    public GameObject[] thrashObjects;
    /// <summary>
    /// x is the shortest and y the longest delay in seconds; for example, (10, 30) gives a delay
    /// anywhere in that range.
    /// </summary>
    public Vector2 spawnDelayRange;

    public ThrashPoint[] thrashPoints;

    public ThrashPoint GetThrashPoint()
    {
        var points = new System.Collections.Generic.List<ThrashPoint>();

        foreach (var point in thrashPoints)
        {
            // A destroyed spawnedThrash compares as null in Unity, so its point becomes free
            // again.
            if (!point.spawnedThrash)
                points.Add(point);
        }

        if (points.Count > 0)
        {
            return points[Random.Range(0, points.Count)];
        }

        return null;
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        spawnDelay = Random.Range(spawnDelayRange.x, spawnDelayRange.y);
    }

    private void Update()
    {
        if (!isServer)
            return;

        // The timer restarts even when no point is free, so the next check comes one delay later,
        // and the delay is re-rolled only after a real spawn.
        if (Time.time > lastSpawnTime + spawnDelay)
        {
            lastSpawnTime = Time.time;
            var point = GetThrashPoint();

            if (point != null)
            {
                spawnDelay = Random.Range(spawnDelayRange.x, spawnDelayRange.y);

                // The instance is stored on the point first, which marks it as taken before the
                // next GetThrashPoint call.
                point.spawnedThrash = Instantiate(thrashObjects[Random.Range(0, thrashObjects.Length)], point.spawnPositionTransfrom.position, point.spawnPositionTransfrom.rotation);
                NetworkServer.Spawn(point.spawnedThrash);

                GameManager.instance.networkPlayer.OnReputationAdd(-1);
            }
        }
    }
}

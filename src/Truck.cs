/*
 * Server-driven delivery truck. OnStart stores how many of each product were ordered.
 * OnStartServer waits 0.5 s, then spawns one crate per product with a nonzero count at the next
 * free slot and fills it with that many items, one per frame. Update waits for the NavMeshAgent to
 * reach its destination, sends a notification, turns the truck and holds crates in place until
 * they become non-kinematic, then detaches them. Once no crate is held, or after 500 s, it waits 3
 * more seconds, drives to the spawner's end point and destroys itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Networking;
using ArionDigital;

public class Truck : NetworkBehaviour
{
    public GameObject crateObject;
    public GameObject sodaObject;
    public GameObject iceCreamObject;
    public GameObject snackObject;
    public GameObject sardineObject;
    public GameObject beerObject;
    public GameObject cigaretteObject;

    /// <summary>
    /// One slot per crate; up to six products can be ordered, so up to six slots may be used.
    /// </summary>
    public Transform[] crateSpawnPositionTransforms;

    NavMeshAgent agent;

    /// <summary>
    /// Set once, when the truck first comes within reach of its destination, and never cleared.
    /// </summary>
    bool achieved;

    /// <summary>
    /// Stays null until every crate is filled, which holds back the unloading logic in Update.
    /// </summary>
    Carriable[] carriables;

    /// <summary>
    /// Once true, Update only watches for arrival at the end point.
    /// </summary>
    bool goEnd;

    /// <summary>
    /// Time of arrival; the 500 s unloading timeout counts from here.
    /// </summary>
    float achieveTime;

    /// <summary>
    /// Next free slot; for example, soda 4 and beer 2 use slots 0 and 1.
    /// </summary>
    int crateIndex;
    /// <summary>
    /// Static flag shared by all trucks; each new truck's Awake resets it to false.
    /// </summary>
    public static bool ordered;

    int sodaCount, iceCreamCount, snackCount, sardineCount, beerCount, cigaretteCount;

    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();

        // Collisions are ignored between every collider of this truck and each CrashCrate that
        // exists at this moment; crates spawned later are not covered by this call.
        foreach (var c in FindObjectsOfType<ArionDigital.CrashCrate>())
        {
            foreach (var col in GetComponentsInChildren<Collider>())
            {
                Physics.IgnoreCollision(col, c.GetComponent<Collider>());
            }
        }

        ordered = false;
    }

    public void OnStart(int sodaCount, int iceCreamCount, int snackCount, int sardineCount, int beerCount, int cigaretteCount)
    {
        // The counts must be set before AsyncStart reads them, which happens 0.5 real seconds
        // after the server starts this object.
        this.sodaCount = sodaCount;
        this.iceCreamCount = iceCreamCount;
        this.snackCount = snackCount;
        this.sardineCount = sardineCount;
        this.beerCount = beerCount;
        this.cigaretteCount = cigaretteCount;
    }

    public override void OnStartServer()
    {
        StartCoroutine(AsyncStart());
    }

    IEnumerator AsyncStart()
    {
        // Realtime wait, so the delay does not depend on timeScale.
        yield return new WaitForSecondsRealtime(0.5f);

        var carriables = new System.Collections.Generic.List<Carriable>();

        if (sodaCount > 0)
        {
            // Each crate is parented to its slot transform, so it rides with the truck until
            // Update unparents it.
            var crateForSoda = Instantiate(crateObject, crateSpawnPositionTransforms[crateIndex].position, crateSpawnPositionTransforms[crateIndex].rotation, crateSpawnPositionTransforms[crateIndex]).GetComponent<CrashCrate>();
            NetworkServer.Spawn(crateForSoda.gameObject);
            crateIndex++;

            // i indexes the crate's spawnPositionTransforms, so a count larger than that array
            // runs past its end.
            for (int i = 0; i < sodaCount; i++)
            {
                var bottle = Instantiate(sodaObject, crateForSoda.spawnPositionTransforms[i].position, crateForSoda.spawnPositionTransforms[i].rotation, crateForSoda.spawnPositionTransforms[i]);
                // Item colliders are made triggers, so the packed items produce no contact forces
                // inside the crate.
                bottle.GetComponent<Collider>().isTrigger = true;
                NetworkServer.Spawn(bottle);
                // One item per frame spreads the spawning out; the whole fill takes as many frames
                // as there are items.
                yield return new WaitForEndOfFrame();
            }

            carriables.Add(crateForSoda.GetComponent<Carriable>());
            // Called only after all of the crate's items have been spawned.
            crateForSoda.DelayedAwake();
        }

        // The next five blocks repeat the soda block for each other product, each taking the next
        // slot.
        if (iceCreamCount > 0)
        {
            var crateForSoda = Instantiate(crateObject, crateSpawnPositionTransforms[crateIndex].position, crateSpawnPositionTransforms[crateIndex].rotation, crateSpawnPositionTransforms[crateIndex]).GetComponent<CrashCrate>();
            NetworkServer.Spawn(crateForSoda.gameObject);
            crateIndex++;

            for (int i = 0; i < iceCreamCount; i++)
            {
                var bottle = Instantiate(iceCreamObject, crateForSoda.spawnPositionTransforms[i].position, crateForSoda.spawnPositionTransforms[i].rotation, crateForSoda.spawnPositionTransforms[i]);
                bottle.GetComponent<Collider>().isTrigger = true;
                NetworkServer.Spawn(bottle);
                yield return new WaitForEndOfFrame();
            }

            carriables.Add(crateForSoda.GetComponent<Carriable>());
            crateForSoda.DelayedAwake();
        }

        if (snackCount > 0)
        {
            var crateForSoda = Instantiate(crateObject, crateSpawnPositionTransforms[crateIndex].position, crateSpawnPositionTransforms[crateIndex].rotation, crateSpawnPositionTransforms[crateIndex]).GetComponent<CrashCrate>();
            NetworkServer.Spawn(crateForSoda.gameObject);
            crateIndex++;

            for (int i = 0; i < snackCount; i++)
            {
                var bottle = Instantiate(snackObject, crateForSoda.spawnPositionTransforms[i].position, crateForSoda.spawnPositionTransforms[i].rotation, crateForSoda.spawnPositionTransforms[i]);
                bottle.GetComponent<Collider>().isTrigger = true;
                NetworkServer.Spawn(bottle);
                yield return new WaitForEndOfFrame();
            }

            carriables.Add(crateForSoda.GetComponent<Carriable>());
            crateForSoda.DelayedAwake();
        }

        if (sardineCount > 0)
        {
            var crateForSoda = Instantiate(crateObject, crateSpawnPositionTransforms[crateIndex].position, crateSpawnPositionTransforms[crateIndex].rotation, crateSpawnPositionTransforms[crateIndex]).GetComponent<CrashCrate>();
            NetworkServer.Spawn(crateForSoda.gameObject);
            crateIndex++;

            for (int i = 0; i < sardineCount; i++)
            {
                var bottle = Instantiate(sardineObject, crateForSoda.spawnPositionTransforms[i].position, crateForSoda.spawnPositionTransforms[i].rotation, crateForSoda.spawnPositionTransforms[i]);
                bottle.GetComponent<Collider>().isTrigger = true;
                NetworkServer.Spawn(bottle);
                yield return new WaitForEndOfFrame();
            }

            carriables.Add(crateForSoda.GetComponent<Carriable>());
            crateForSoda.DelayedAwake();
        }

        if (beerCount > 0)
        {
            var crateForSoda = Instantiate(crateObject, crateSpawnPositionTransforms[crateIndex].position, crateSpawnPositionTransforms[crateIndex].rotation, crateSpawnPositionTransforms[crateIndex]).GetComponent<CrashCrate>();
            NetworkServer.Spawn(crateForSoda.gameObject);
            crateIndex++;

            for (int i = 0; i < beerCount; i++)
            {
                var bottle = Instantiate(beerObject, crateForSoda.spawnPositionTransforms[i].position, crateForSoda.spawnPositionTransforms[i].rotation, crateForSoda.spawnPositionTransforms[i]);
                bottle.GetComponent<Collider>().isTrigger = true;
                NetworkServer.Spawn(bottle);
                yield return new WaitForEndOfFrame();
            }

            carriables.Add(crateForSoda.GetComponent<Carriable>());
            crateForSoda.DelayedAwake();
        }

        if (cigaretteCount > 0)
        {
            var crateForSoda = Instantiate(crateObject, crateSpawnPositionTransforms[crateIndex].position, crateSpawnPositionTransforms[crateIndex].rotation, crateSpawnPositionTransforms[crateIndex]).GetComponent<CrashCrate>();
            NetworkServer.Spawn(crateForSoda.gameObject);
            crateIndex++;

            for (int i = 0; i < cigaretteCount; i++)
            {
                var bottle = Instantiate(cigaretteObject, crateForSoda.spawnPositionTransforms[i].position, crateForSoda.spawnPositionTransforms[i].rotation, crateForSoda.spawnPositionTransforms[i]);
                bottle.GetComponent<Collider>().isTrigger = true;
                NetworkServer.Spawn(bottle);
                yield return new WaitForEndOfFrame();
            }

            carriables.Add(crateForSoda.GetComponent<Carriable>());
            crateForSoda.DelayedAwake();
        }

        // Assigned only at the end, so the unloading logic never sees a partly built list.
        this.carriables = carriables.ToArray();
    }

    private void Update()
    {
        if (!isServer)
            return;

        if (goEnd)
        {
            // For example, with a stoppingDistance of 2, the truck is destroyed once within 2.5
            // units of the end point.
            if (Vector3.Distance(transform.position, VehicleSpawner.instance.endPositionTransform.position) < agent.stoppingDistance + 0.5f)
            {
                // Destroyed through the server, so the truck is removed on every client.
                NetworkServer.Destroy(gameObject);
            }
        }
        else
        {
            if (!achieved)
            {
                // Uses the same margin as the end check, measured against whatever destination the
                // agent was given.
                if (Vector3.Distance(transform.position, agent.destination) < agent.stoppingDistance + 0.5f)
                {
                    achieved = true;
                    achieveTime = Time.time;

                    NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_TruckReachedHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_TruckReached"));
                }
            }

            if (achieved && carriables != null)
            {
                // Turns the truck toward a yaw of 180 degrees at a rate that eases with frame
                // time.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 180, 0), Time.deltaTime * 5);

                bool clean = true;

                foreach (var c in carriables)
                {
                    // Skips crates that are gone, have no Rigidbody or were already unparented;
                    // each crate is therefore detached only once.
                    if (c && c.GetComponent<Rigidbody>() && c.transform.parent)
                    {
                        if (c.GetComponent<Rigidbody>().isKinematic)
                        {
                            // Kinematic crates are pinned to their stored local position each
                            // frame, and any such crate keeps the truck waiting.
                            c.transform.localPosition = c.GetComponent<Carriable>().basePosition;
                            clean = false;
                        }
                        else
                        {
                            c.transform.SetParent(null);
                        }
                    }
                }

                // Either every crate is off the truck, or 500 s have passed since arrival.
                if (clean || (Time.time > achieveTime + 500))
                {
                    // cleanTime 0 means the countdown has not started; it is stamped once and
                    // never reset.
                    if (cleanTime == 0)
                        cleanTime = Time.time;

                    if (Time.time > cleanTime + 3)
                    {
                        goEnd = true;
                        // Once goEnd is set, the next frames take the end branch, so this
                        // destination is set only once.
                        agent.SetDestination(VehicleSpawner.instance.endPositionTransform.position);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Start of the 3 s wait before leaving; 0 until the unloading condition is first met.
    /// </summary>
    float cleanTime;
}

/*
 * Drives a networked fuel truck to the fuel depot, waits until its fuel is used up, then drives it
 * to the vehicle spawner's end point and destroys it on the server. Only one truck is linked to
 * the depot; a second one spawned on the server destroys itself. On clients the depot outline is
 * shown while the truck exists. ToDepo carries the server-side sequence, polling distance every
 * frame and waiting for isFull to turn false.
 */
using System.Collections;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Networking;

public partial class FuelTruck : NetworkBehaviour
{
    public static FuelTruck instance;
    NavMeshAgent agent;
    public static bool ordered = false;
    void Awake()
    {
        instance = this;
        agent = GetComponent<NavMeshAgent>();
        basePos = transform.position;

        // Ignore crash crates
        ArionDigital.CrashCrate[] crates = FindObjectsOfType<ArionDigital.CrashCrate>();
        Collider[] colliders = GetComponentsInChildren<Collider>();
        foreach (var crate in crates)
        {
            foreach (var col in colliders)
            {
                // Each truck collider ignores each crate collider found in the scene when the
                // truck wakes.
                Physics.IgnoreCollision(col, crate.GetComponent<Collider>());
            }
        }

        // The static ordered flag is cleared whenever a truck wakes.
        ordered = false;
    }
    private void Start()
    {
        // Clients see route to gas depo
        if (!isServer)
        {
            FuelDepo.instance.GetComponent<Outline>().enabled = true;
        }
    }
    private void OnDestroy()
    {
        // Give up
        if (!isServer)
        {
            FuelDepo.instance.GetComponent<Outline>().enabled = false;
        }
    }
    public override void OnStartServer()
    {
        agent.enabled = true;
        if (FuelDepo.instance)
        {
            if (FuelDepo.instance.fuelTruck)
            {
                // Delete me, there is already an another truck
                NetworkServer.Destroy(gameObject);
            }
            else
            {
                // The depot cannot be used until the truck arrives.
                FuelDepo.instance.canInteractable = false;
                FuelDepo.instance.fuelTruck = this;
                agent.SetDestination(FuelDepo.instance.fuelPosTransform.position);
                StartCoroutine(ToDepo());
            }
        }
    }
    public void OnReachedToDepo()
    {
        NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_TruckReachedHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_GasTruckReached"));
        FuelDepo.instance.canInteractable = true;
        FuelDepo.instance.GetComponent<Outline>().enabled = true;
        FuelDepo.instance.fuelTruck = this;
    }

    public bool isFull = true;

    IEnumerator ToDepo()
    {
        // The truck counts as arrived once it is within 2 units of its destination.
        while (Vector3.Distance(transform.position, agent.destination) > 2f)
        {
            yield return null;
        }
        // Reached to depo
        GameManager.instance.networkPlayer.OnGasTruckReachedToDepo();
        // The agent is turned off before the truck is lined up with the depot's fuel point, so it
        // stops steering.
        agent.enabled = false;
        transform.rotation = FuelDepo.instance.fuelPosTransform.rotation;
        FuelDepo.instance.canInteractable = true;
        FuelDepo.instance.GetComponent<Outline>().enabled = true;
        while (isFull)
        {
            yield return null;
        }
        // Consumed all fuel
        if (SaveGame.Exists("FuelTruck"))
        {
            SaveGame.Delete("FuelTruck");
        }
        yield return new WaitForSeconds(3f);
        FuelDepo.instance.fuelTruck = null;
        FuelDepo.instance.GetComponent<Outline>().enabled = false;
        yield return new WaitForSeconds(1f);
        // Send back from where it come from
        agent.enabled = true;
        Vector3 posDest = VehicleSpawner.instance.endPositionTransform.position;
        agent.SetDestination(posDest);
        // The return trip uses a wider 2.5-unit arrival distance.
        while (Vector3.Distance(transform.position, posDest) > 2.5f)
        {
            yield return null;
        }
        NetworkServer.Destroy(gameObject);
    }
}

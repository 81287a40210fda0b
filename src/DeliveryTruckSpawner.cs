/*
 * Spawns one delivery truck on the server after a random delay, sends it by NavMeshAgent to a
 * target point and hands it the ordered stock counts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.AI;

public class DeliveryTruckSpawner : MonoBehaviour
{
    public static DeliveryTruckSpawner instance;

    public GameObject truckObject;
    public Transform targetPositionTransform;

    Truck curTruck;

    void Awake()
    {
        instance = this;
    }

    public void SpawnTruck(int sodaCount, int iceCreamCount, int snackCount, int sardineCount, int beerCount, int cigaretteCount)
    {
        // A truck that has already spawned blocks further orders.
        if(curTruck != null)
            return;

        StartCoroutine(Spawn(sodaCount, iceCreamCount, snackCount, sardineCount, beerCount, cigaretteCount));
    }

    IEnumerator Spawn(int sodaCount, int iceCreamCount, int snackCount, int sardineCount, int beerCount, int cigaretteCount)
    {
        Truck.ordered = true;
        // The integer overload of Range excludes 30, so the wait is 15 to 29 whole seconds.
        yield return new WaitForSeconds(Random.Range(15, 30));
        GameObject truckObjectClone = Instantiate(truckObject, transform.position, transform.rotation);
        truckObjectClone.GetComponent<NavMeshAgent>().enabled = true;
        truckObjectClone.GetComponent<NavMeshAgent>().destination = targetPositionTransform.position;
        curTruck = truckObjectClone.GetComponent<Truck>();
        // Counts are handed over before NetworkServer.Spawn is called.
        curTruck.OnStart(sodaCount, iceCreamCount, snackCount, sardineCount, beerCount ,cigaretteCount);
        NetworkServer.Spawn(truckObjectClone);
    }
}

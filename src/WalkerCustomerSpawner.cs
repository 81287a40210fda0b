/*
 * Spawns walking customers on the server, at this transform, from GameManager's customer prefabs.
 * While canSpawn (the market upgrade) is set, one comes every spawnDelay seconds and goes to the
 * market; restaurant guests are spawned with goToMarket false. Walkers leave at endPositionTransform.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class WalkerCustomerSpawner : MonoBehaviour
{
    public static WalkerCustomerSpawner instance;
    public Transform endPositionTransform;
    public float spawnDelay = 30f;
    [HideInInspector]
    public bool canSpawn;
    private float lastSpawnTime;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (canSpawn && NetworkServer.active && Time.time > lastSpawnTime + spawnDelay)
        {
            lastSpawnTime = Time.time;
            Spawn(true);
        }
    }

    public GameObject Spawn(bool goToMarket)
    {
        GameObject[] prefabs = GameManager.instance.customerObjects;
        GameObject go = Instantiate(prefabs[Random.Range(0, prefabs.Length)], transform);
        Customer customer = go.GetComponent<Customer>();
        customer.vehiclessCustomer = true;
        customer.goToMarket = goToMarket;
        NetworkServer.Spawn(go);
        StartCoroutine(Startup(customer));
        return go;
    }

    IEnumerator Startup(Customer customer)
    {
        // After Customer.Start, which zeroes its local position and turns the colliders off.
        yield return null;
        customer.transform.SetParent(null, true);
        if (customer.goToMarket)
        {
            customer.OnExitAnimationComplete();
        }
        else
        {
            customer.OnStartup();
        }
    }
}

/*
 * Spawns the AI customer cars on the server: every spawnInterval seconds, if a gas point of an open
 * area is free, a car takes it and drives the road path toward the station entrance
 * (VehicleToStationTrigger). Holds the gas points and the point where leaving cars vanish.
 */
using UnityEngine;
using UnityEngine.Networking;

public class VehicleSpawner : MonoBehaviour
{
    public static VehicleSpawner instance;

    public GameObject[] vehiclePrefabs;
    public FCGWaypointsContainer path;
    public GasPoint[] gasPoints;
    public Transform endPositionTransform;
    public float spawnInterval = 20f;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        InvokeRepeating("Spawn", spawnInterval, spawnInterval);
    }

    public GasPoint GetGasPointWithName(string pumpName)
    {
        foreach (GasPoint gasPoint in gasPoints)
        {
            if (gasPoint.gasPump.name == pumpName)
            {
                return gasPoint;
            }
        }
        return null;
    }

    private void Spawn()
    {
        if (!NetworkServer.active || !GameManager.instance.networkPlayer)
        {
            return;
        }
        foreach (GasPoint gasPoint in gasPoints)
        {
            if (!gasPoint.isInUse && !VehicleToStationTrigger.instance.stationPaths[gasPoint.gasAreaIndex].exists)
            {
                Transform start = path.transform.GetChild(0);
                GameObject car = Instantiate(vehiclePrefabs[Random.Range(0, vehiclePrefabs.Length)], start.position, start.rotation);
                NetworkServer.Spawn(car);
                gasPoint.isInUse = true;
                car.GetComponent<Vehicle>().gasPoint = gasPoint;
                car.GetComponent<TrafficCar>().Init(path.gameObject);
                GameManager.instance.trafficCars = FindObjectsOfType<TrafficCar>();
                return;
            }
        }
    }
}

/*
 * The station entrance. On the server, a customer car entering it is sent down the station path of
 * its gas point's area; at the end of that path the car is set at its gas point.
 */
using UnityEngine;
using UnityEngine.Networking;

public class VehicleToStationTrigger : MonoBehaviour
{
    public static VehicleToStationTrigger instance;

    public StationPath[] stationPaths;

    private void Awake()
    {
        instance = this;
    }

    private void OnTriggerEnter(Collider other)
    {
        TrafficCar car = other.GetComponentInParent<TrafficCar>();
        if (!NetworkServer.active || !car)
        {
            return;
        }
        Vehicle vehicle = car.GetComponent<Vehicle>();
        StationPath stationPath = stationPaths[vehicle.gasPoint.gasAreaIndex];
        if (vehicle.goAway || car.curStationPath == stationPath)
        {
            return;
        }
        car.curStationPath = stationPath;
        car.onStationReachEvent.RemoveAllListeners();
        car.onStationReachEvent.AddListener(() =>
        {
            vehicle.DoSetted();
            vehicle.SetInteractable();
            if (vehicle.waitForCustomer)
            {
                GameManager.instance.networkPlayer.ChangeTrafficCarDoorState(car.netId);
            }
        });
        car.Init(stationPath.enterPath.gameObject);
    }
}

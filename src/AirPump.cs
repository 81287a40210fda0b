/*
 * A tyre-pump bay: the car it serves, where that car parks and the way out.
 */
using UnityEngine;

public class AirPump : MonoBehaviour
{
    [HideInInspector]
    public Vehicle curVehicle;
    public Transform vehiclePositionTransform;
    public FCGWaypointsContainer exitPath;
}

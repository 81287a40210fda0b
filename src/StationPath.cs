/*
 * One gas area's routes in the station (an element of VehicleToStationTrigger.stationPaths, index =
 * Buy_GasArea.index): the way in to its gas points and from there to each service bay.
 * exists: the area's barrier still stands (not bought yet), so no car is sent there.
 */
using UnityEngine;

[System.Serializable]
public class StationPath
{
    public bool exists;
    public FCGWaypointsContainer enterPath;
    public FCGWaypointsContainer washPath;
    public FCGWaypointsContainer manualWashPath;
    public FCGWaypointsContainer liftPath;
    public FCGWaypointsContainer airPumpPath;
}

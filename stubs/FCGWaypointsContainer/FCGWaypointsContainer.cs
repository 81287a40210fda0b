// Stands in for the city generator's waypoint container (global namespace): a path whose waypoints
// are the child transforms of its GameObject, in order. It draws and generates nothing.
using UnityEngine;

public class FCGWaypointsContainer : MonoBehaviour { }

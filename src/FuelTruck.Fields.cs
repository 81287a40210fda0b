/*
 * Adds a private basePos vector field to the FuelTruck partial class.
 */
using UnityEngine;

public partial class FuelTruck
{
    Vector3 basePos;
}

/*
 * One pump bay: its pump, where the car parks, the gas area (station path) it belongs to and
 * whether a car has it.
 */
using UnityEngine;

[System.Serializable]
public class GasPoint
{
    public GasPump gasPump;
    public Transform positionTransform;
    public int gasAreaIndex;
    [HideInInspector]
    public bool isInUse;
}

/*
 * Serializable pair of a spawn point and the object spawned there.
 */
using UnityEngine;

[System.Serializable]
public class ThrashPoint
{
    public Transform spawnPositionTransfrom;

    [HideInInspector]
    public GameObject spawnedThrash;
}

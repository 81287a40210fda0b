/*
 * Serializable pairing of an effect type with its object, plus a hidden list of spawned objects.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EffectData
{
    public EffectType type;
    public GameObject effectObject;
    [HideInInspector]
    public List<GameObject> spawnedObjects = new List<GameObject>();
}

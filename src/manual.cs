/*
 * Serializable holder whose gearKeys KeyCode list can be edited in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class manual
{
    public List<KeyCode> gearKeys = new List<KeyCode>();
}

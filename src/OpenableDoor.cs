/*
 * Holds serialized door settings: a transform, an opening-axis value and a reverse flag.
 */
using UnityEngine;

[System.Serializable]
public class OpenableDoor
{
    public Transform doorTransform;
    public float openAxis;
    public bool reverse;
}

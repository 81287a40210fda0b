/*
 * Adds a hidden base position and base rotation to each DartData.
 */
using UnityEngine;

public partial class DartData
{
    [HideInInspector]
    public Vector3 basePos;
    [HideInInspector]
    public Quaternion baseRot;
}

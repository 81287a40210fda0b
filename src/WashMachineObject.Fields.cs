/*
 * Declares the position and rotation target and base vectors of WashMachineObject.
 */
using UnityEngine;

public partial class WashMachineObject
{
    public Vector3 targetPosition;
    public Vector3 basePosition;
    public Vector3 rotateTarget;
    public Vector3 rotateBase;
}

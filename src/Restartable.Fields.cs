/*
 * Private base position and rotation; the Quaternion defaults to all zeros, not identity.
 */
using UnityEngine;

public partial class Restartable
{
    Vector3 basePos;
    Quaternion baseRot;
}

/*
 * Adds a private Vector3 field, theRay, to the AlignToGround partial class.
 */
using UnityEngine;

public partial class AlignToGround
{
    Vector3 theRay;
}

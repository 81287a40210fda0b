/*
 * Declares the private basePos vector field of the partial Trash class.
 */
using UnityEngine;

public partial class Trash
{
    Vector3 basePos;
}

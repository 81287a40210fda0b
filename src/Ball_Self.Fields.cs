/*
 * Adds a private basePos vector to the Ball_Self partial class.
 */
using UnityEngine;

public partial class Ball_Self
{
    Vector3 basePos;
}

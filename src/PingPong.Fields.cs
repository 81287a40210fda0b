/*
 * Declares two private Vector3 positions, both zero until assigned.
 */
using UnityEngine;

public partial class PingPong
{
    Vector3 basePosition;
    Vector3 ballPosition;
}

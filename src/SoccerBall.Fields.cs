/*
 * One private base position, which stays zero until assigned.
 */
using UnityEngine;

public partial class SoccerBall
{
    Vector3 basePos;
}

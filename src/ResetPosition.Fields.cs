/*
 * One private startPosition, which stays zero until some code assigns it.
 */
using UnityEngine;

public partial class ResetPosition
{
    Vector3 startPosition;
}

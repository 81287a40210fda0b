/*
 * Gives Hose a static basePosition, shared by every instance of the class.
 */
using UnityEngine;

public partial class Hose
{
    public static Vector3 basePosition;
}

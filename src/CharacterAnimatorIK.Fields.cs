/*
 * Adds a public viewPosition vector, hidden from the inspector, to CharacterAnimatorIK.
 */
using UnityEngine;

public partial class CharacterAnimatorIK
{
    [HideInInspector]
    public Vector3 viewPosition;
}

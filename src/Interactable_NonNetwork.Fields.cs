/*
 * Adds a protected baseColor that subclasses of Interactable_NonNetwork can read.
 */
using UnityEngine;

public partial class Interactable_NonNetwork
{
    protected Color baseColor;
}

/*
 * Adds a public colour field, GColor, to the GizmoObject partial class.
 */
using UnityEngine;

public partial class GizmoObject
{
    public Color GColor;
}

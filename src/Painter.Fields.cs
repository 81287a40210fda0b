/*
 * Keeps a public Color that the Inspector hides from editing.
 */
using UnityEngine;

public partial class Painter
{
    [HideInInspector]
    public Color color;
}

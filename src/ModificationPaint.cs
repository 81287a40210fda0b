/*
 * Serializable paint set that pairs mesh renderer entries with an array of colours.
 */
using UnityEngine;

[System.Serializable]
public class ModificationPaint
{
    public ModificationPaintMesh[] meshRenderers;
    public Color[] colors;
}

/*
 * Serializable pairing of a mesh renderer with an integer index.
 */
using UnityEngine;

[System.Serializable]
public class ModificationPaintMesh
{
    public MeshRenderer meshRenderer;
    public int index;
}

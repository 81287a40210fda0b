/*
 * Draws an editor gizmo in GColor: a short forward ray and a cube.
 */
using UnityEngine;

public partial class GizmoObject : MonoBehaviour {

	public float GSize =1f;

    public GizmoObject()
    {
        GColor = Color.white;
    }

    void OnDrawGizmos() 
    {
		Gizmos.color = GColor;
		Vector3 direction = transform.TransformDirection (Vector3.forward) * 0.5f; 
		Gizmos.DrawRay (transform.position, direction);
		// Only the cube uses this matrix, since it is set after the ray; with GSize also in the
		// cube size, the cube's side is GSize squared.
		Gizmos.matrix = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one*  GSize);
		Gizmos.DrawCube(Vector3.zero, Vector3.one*GSize); 
    }
}

/*
 * Each physics step casts a ray up to 20 units along the object's local down direction against the
 * terrain layers and eases its up axis toward the surface normal it hits.
 */
using UnityEngine;

public partial class AlignToGround : MonoBehaviour
{
    RaycastHit hit;
    public LayerMask terainMask;

    void FixedUpdate()
    {
        Align();
    }

    float ClampAngle(float angle, float from, float to)
    {
        if (angle < 0f) angle = 360 + angle;
        if (angle > 180f) return Mathf.Max(angle, 360 + from);
        return Mathf.Min(angle, to);
    }

    void Align()
    {
        theRay = -transform.up;
        if (Physics.Raycast(transform.position, theRay, out hit, 20, terainMask))
        {
            Quaternion rot = Quaternion.FromToRotation(transform.up, hit.normal);
            // The factor of 10 * deltaTime makes each step move only part of the way, so the tilt
            // smooths out over several steps instead of snapping.
            transform.rotation = Quaternion.Slerp(transform.rotation, (rot * transform.rotation), 10 * Time.deltaTime);
        }
    }
}

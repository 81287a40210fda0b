/*
 * Once the ball drifts more than 30 units from where it started, it is moved back and both of its
 * velocities are cleared.
 */
using UnityEngine;

public partial class Ball_Self : MonoBehaviour
{
    public void Start()
    {
        basePos = transform.position;
    }

    private void Update()
    {
        if (Vector3.Distance(transform.position, basePos) > 30)
        {
            transform.position = basePos;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
    }
}

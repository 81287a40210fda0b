/*
 * Drives a bought forklift from the Vertical/Horizontal axes while the local player controls it
 * through its VehicleEnter.
 */
using UnityEngine;

public class ForkController : MonoBehaviour
{
    public float speed = 5f;
    public float turnSpeed = 50f;

    private void Update()
    {
        if (GetComponent<VehicleEnter>().isControlling)
        {
            float v = Input.GetAxis("Vertical");
            transform.Rotate(new Vector3(0f, Input.GetAxis("Horizontal") * v * turnSpeed * Time.deltaTime, 0f));
            transform.position += transform.forward * (v * speed * Time.deltaTime);
        }
    }
}

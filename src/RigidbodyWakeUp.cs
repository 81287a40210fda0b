/*
 * Wakes this object's Rigidbody when a collision arrives while it is sleeping.
 */
using UnityEngine;

public class RigidbodyWakeUp : MonoBehaviour
{
    Rigidbody rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (rb.IsSleeping())
        {
            rb.WakeUp();
        }
    }
}

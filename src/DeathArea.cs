/*
 * Restarts any object whose collider, or a parent of it, carries a Restartable, both on entering
 * the trigger and on each physics step while inside it.
 */
using UnityEngine;

public class DeathArea : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if(other.GetComponentInParent<Restartable>())
            other.GetComponentInParent<Restartable>().DoRestart();
    }
    void OnTriggerStay(Collider other)
    {
        if(other.GetComponentInParent<Restartable>())
            other.GetComponentInParent<Restartable>().DoRestart();
    }
}

/*
 * Returns the object to the position and rotation captured in Awake, unless called within 4
 * seconds after getInTime.
 */
using UnityEngine;

public partial class Restartable : MonoBehaviour
{
    [HideInInspector]
    public float getInTime;

    void Awake()
    {
        basePos = transform.position;
        baseRot = transform.rotation;
    }

    public void DoRestart()
    {
        if (Time.time < getInTime + 4) return;

        // An enabled CharacterController overrides direct transform moves, so it is switched off
        // around the teleport.
        if (GetComponent<CharacterController>())
            GetComponent<CharacterController>().enabled = false;

        transform.position = basePos;
        transform.rotation = baseRot;

        Debug.Log("Restarted");

        if (GetComponent<CharacterController>())
            GetComponent<CharacterController>().enabled = true;
    }
}

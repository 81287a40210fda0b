/*
 * A vehicle wheel that the local player can detach by interacting with it. The Repair coroutine
 * slides the wheel for about one second and records its pose and transform on the vehicle. It then
 * marks the wheel done, drops it under physics and invokes the lifted character's current event.
 * WaitForOutline then waits and turns the vehicle's networked outline back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class RepariableWheel : Interactable_NonNetwork
{
    /// <summary>
    /// Non-null while the removal is running; this blocks a second start.
    /// </summary>
    Coroutine repairCoroutine;

    public Vehicle vehicle;

    ControllableCharacter FindPlayer(string name)
    {
        foreach (var item in GameManager.instance.controllableCharacters)
        {
            if (item.name == name)
            {
                return item;
            }
        }

        return null;
    }

    public override void OnInteract(bool newState)
    {
        // Only a fresh activation on a vehicle whose part isn't repaired and whose wheel isn't
        // already removed starts the removal.
        if (newState && !vehicle.partRepaired && !vehicle.wheelCompleted && repairCoroutine == null)
        {
            GetComponent<Outline>().enabled = false;
            // Clearing the prompt hides the interaction hint during and after removal.
            interactInfo = "";
            repairCoroutine = StartCoroutine(Repair());
        }

        base.OnInteract(newState);
    }

    IEnumerator Repair()
    {
        float t = 0;

        Vector3 dir = (transform.position - vehicle.transform.position).normalized;
        // Stored before the axes are zeroed, so it is the full direction from the wheel toward the
        // vehicle centre.
        vehicle.wheelDir = -dir;

        // Only the world z component remains, so the wheel slides straight along z at 1 unit per
        // second for about one second.
        dir.x = 0;
        dir.y = 0;

        while (t < 1)
        {
            t += Time.deltaTime;
            transform.position += dir * Time.deltaTime * 1;
            yield return null;
        }

        vehicle.wheelStartPosition = transform.position;
        vehicle.wheelStartRotation = transform.rotation;
        vehicle.wheelTransform = transform;

        vehicle.wheelCompleted = true;
        // Switching to a dynamic body lets the wheel fall, pushed along z at twice its slide
        // speed.
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().velocity = dir * 2f;

        if (VehicleLift.instance.attachedCharacter && VehicleLift.instance.attachedCharacter.currentUnityEvent != null)
        {
            VehicleLift.instance.attachedCharacter.currentUnityEvent.Invoke();
        }

        StartCoroutine(WaitForOutline());
    }


    IEnumerator WaitForOutline()
    {
        // Waits while the local character doesn't yet have the wheel and the vehicle still has a
        // clone wheel; either condition ending stops the wait.
        while (!GameManager.instance.networkPlayer.controllableCharacter.hadWheel && vehicle.cloneWheel)
        {
            yield return null;
        }
        GameManager.instance.networkPlayer.ChangeVehicleOutlineState(vehicle.netId, true);
    }

}

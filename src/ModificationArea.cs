/*
 * Trigger zone that starts a modification session when a controlled vehicle enters it, then blocks
 * new sessions until that vehicle has moved away. Entry is refused while
 * Modification.isInsideModification is set; otherwise the area's camera is turned on and the
 * vehicle's OnModificationStart is called.
 */
using BayatGames.SaveGameFree;
using EdyCommonTools;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ModificationArea : MonoBehaviour
{
    public static ModificationArea current;
    private bool canModify = true;
    public GameObject cameraObject;

    private Transform currentTransform;

    void OnTriggerEnter(Collider other)
    {
        Modification modification = other.GetComponentInParent<Modification>();
        VehicleEnter vehicleEnter = other.GetComponentInParent<VehicleEnter>();
        if (modification && vehicleEnter && vehicleEnter.isControlling && canModify)
        {
            current = this;
            if (OnModificationStart())
            {
                currentTransform = modification.transform;
                modification.OnModificationStart(this);
            }
            else
            {
                // Start was refused because another session is active, so current is cleared.
                current = null;
            }
        }
    }

    bool OnModificationStart()
    {
        if (Modification.isInsideModification)
            return false;

        this.cameraObject.SetActive(true);
        return true;
    }

    public void OnModificationEnd()
    {
        this.cameraObject.SetActive(false);
        current = null;
        canModify = false;
        StartCoroutine(ResetModification());
    }


    /// <summary>
    /// canModify becomes true again once the last vehicle is at least 7 units from this area's
    /// position, or its transform is gone. The check repeats at the end of each frame. An area
    /// ended with no recorded vehicle leaves the loop at once.
    /// </summary>
    IEnumerator ResetModification()
    {
        while (currentTransform && Vector3.Distance(currentTransform.position, this.transform.position) < 7f)
        {
            yield return new WaitForEndOfFrame();
        }
        canModify = true;
    }
}

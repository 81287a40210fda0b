/*
 * A tyre that the player can pump; pumping is requested through the network player by the
 * vehicle's netId.
 */
using UnityEngine;
using System.Collections.Generic;

public class PumpableWheel : Interactable_NonNetwork {
    [HideInInspector]
    public bool aiIsTakingCare;

    /// <summary>
    /// aiIsTakingCare clears 20 seconds after this call.
    /// </summary>
    public void ResetTakingCareState() {
        Invoke("ResetTakingCareStateInvoked", 20);
    }

    void ResetTakingCareStateInvoked() {
        aiIsTakingCare = false;
    }


    public Vehicle vehicle;

    public override void OnInteract(bool newState) {
        // Acts only on activation while the part is unrepaired, hiding the outline and prompt;
        // base OnInteract always runs.
        if (newState && !vehicle.partRepaired) {
            GetComponent<Outline>().enabled = false;
            interactInfo = "";

            GameManager.instance.networkPlayer.PumpVehicle(vehicle.netId);
        }




        base.OnInteract(newState);
    }

    /// <summary>
    /// Holds every live wheel: added in Awake, removed on destroy.
    /// </summary>
    public static List<PumpableWheel> list = new List<PumpableWheel>();
    public void Awake() {
        list.Add(this);
    }
    void OnDestroy() {
        list.Remove(this);
        ReverseOutline();
    }
}

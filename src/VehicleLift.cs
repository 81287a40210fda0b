/*
 * The repair and paint lift. Locked until Buy_LiftArea; once unlocked, interacting raises (state
 * true) or lowers it. The serviced Vehicle moves itself and vehicleParkPositionTransform with it.
 */
using UnityEngine;
using UnityEngine.Networking;

public class VehicleLift : Interactable
{
    public static VehicleLift instance;

    public bool isUnlocked;
    [HideInInspector]
    public Vehicle curVehicle;
    [HideInInspector]
    public ControllableCharacter attachedCharacter;
    [HideInInspector]
    public bool taskIsPaint;
    public Transform aiInteractPosition;
    public Transform vehicleParkPositionTransform;
    public FCGWaypointsContainer exitPath;

    private void Awake()
    {
        instance = this;
    }

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        if (isUnlocked)
        {
            base.OnInteract(newState, playerID);
        }
    }
}

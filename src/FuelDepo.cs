/*
 * Fuel drop-off point. On the server, using it while its fuel truck is full empties the truck and
 * credits fuelAmount through the local network player.
 */
using UnityEngine;
using UnityEngine.Networking;

public class FuelDepo : Interactable
{
    public static FuelDepo instance;

    public Transform fuelPosTransform;
    public FuelTruck fuelTruck;

    public float fuelAmount = 100;

    private void Awake()
    {
        instance = this;
    }

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        if (!canInteractable)
            return;

        // A missing truck or an empty one skips the credit, but base interaction still runs.
        if (isServer && fuelTruck && fuelTruck.isFull)
        {
            fuelTruck.isFull = false;

            GameManager.instance.networkPlayer.OnFuelAdd(fuelAmount);
        }

        base.OnInteract(newState, playerID);
    }
}

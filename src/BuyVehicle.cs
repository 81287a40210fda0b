/*
 * Lets a player buy a vehicle, which is stored in the save data by its position. On a successful
 * purchase it turns on the vehicle's driving components.
 */
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.Networking;

public class BuyVehicle : Interactable {

    public Transform homePositionTransform;
    public float cost = 100f;

    public override void OnInteract(bool newState, NetworkInstanceId playerID) {
        // Once the vehicle is bought, OnBuy clears canInteractable, so later presses do nothing.
        if (!canInteractable) {
            return;
        }

        if (GameManager.instance.networkPlayer.netId == playerID) {
            // Cash is taken locally before the purchase request for this netId goes out.
            if(GameManager.instance.myCash >= cost){
                GameManager.instance.networkPlayer.OnAddCashToMe(-cost);
                GameManager.instance.networkPlayer.TryToBuyVehicle(netId);
                canInteractable = false;
            }else{
                NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThisHeader"),string.Format(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThis"),cost+"$"));
            }
            base.OnInteract(newState, playerID);
        }
    }

    public void OnBuy() {
        if (isServer) {
            // The save key is built from the world position, so each vehicle's bought state is
            // tied to where it stands.
            SaveGame.Save<bool>("Vehicle_" + GameManager.Vector3ToString(transform.position), true);
        }

        canInteractable = false;
        // Each optional component is enabled only if it is present, so one method serves cars,
        // forklifts and other vehicle kinds.
        if (GetComponent<VehicleEnter>()) {
            GetComponent<VehicleEnter>().canInteractable = true;
        }

        if (GetComponent<NewCarController>()) {
            GetComponent<NewCarController>().enabled = true;
        }

        if (GetComponent<ForkController>()) {
            GetComponent<ForkController>().enabled = true;
        }

        if (GetComponent<VehicleFree>()) {
            GetComponent<VehicleFree>().enabled = true;
        }
    }
}

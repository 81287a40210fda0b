/*
 * Sells a helper character for 75 cash when interacted with. Only the server charges and buys, and
 * only for a character not yet bought. A shortfall notifies only the interacting player.
 */
using UnityEngine;

public class NpcBuyer : Interactable {
    public override void OnInteract(bool newState, UnityEngine.Networking.NetworkInstanceId playerID) {
        bool isMine = GameManager.instance.networkPlayer.netId == playerID;

        if (!canInteractable) {
            return;
        }

        // The check reads the local cash. Base OnInteract runs afterwards unless interaction is
        // disabled.
        if (GameManager.instance.cashAmount >= 75) {
            if (isServer) {
                if (!GetComponent<ControllableCharacter>().isBuyed) {
                    GameManager.instance.networkPlayer.OnAddCash(-75);
                    GetComponent<ControllableCharacter>().TryToBuyCharacter();
                }
            }
        }
        else {
            if (isMine) {
                NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThisHeader"), string.Format(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThis"), "75$"));
            }
        }

        base.OnInteract(newState, playerID);
    }
}

/*
 * Buyable restaurant area: buying it unlocks the restaurant manager, advances the Open Restaurant
 * quest, notifies the player and hides the area's blocker, mesh and collider.
 */
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class Buy_Restaurant : Buy_Object
{

    public GameObject disableObject;
    public override void OnBuy(bool fromSave = false)
    {
        base.OnBuy();

        canInteractable = false;

        // A static flag, so it unlocks restaurants globally rather than per instance.
        RestaurantManager.isUnlocked = true;

        QuestManager.instance.UpdateQuest("Open Restaurant");

        NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_NewAreaHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_NewRestaurantArea"));
        disableObject.SetActive(false);
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<MeshCollider>().enabled = false;
    }
}

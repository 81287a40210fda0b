/*
 * Buyable lift area: buying it unlocks the vehicle lift, activates the vehicle repair quest and
 * notifies the player, then hides its blocker, mesh and collider.
 */
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class Buy_LiftArea : Buy_Object
{
    public static Buy_LiftArea instance;

    public GameObject disableObject;

    public override void Awake()
    {
        base.Awake();

        // Static handle to the most recently awakened lift area, set after the base Awake has
        // swapped in the buy material.
        instance = this;
    }

    public override void OnBuy(bool fromSave = false)
    {
        base.OnBuy();

        canInteractable = false;

        VehicleLift.instance.isUnlocked = true;

        QuestManager.instance.ActiveQuest("Repair Vehicles");

        NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_NewAreaHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_NewLiftArea"));
        disableObject.SetActive(false);
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<MeshCollider>().enabled = false;
    }
}

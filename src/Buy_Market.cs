/*
 * Buyable market area: buying it unlocks the cash register, activates both computer ordering
 * quests, notifies the player and hides the blocker, mesh and collider so the area is open.
 */
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class Buy_Market : Buy_Object
{
    public static Buy_Market instance;

    public GameObject disableObject;

    public override void Awake()
    {
        base.Awake();

        // Static handle, overwritten by each instance as it wakes, after the base class has
        // applied the buy material.
        instance = this;
    }
    public override void OnBuy(bool fromSave = false)
    {
        base.OnBuy();

        canInteractable = false;

        CashRegister.instance.isUnlocked = true;

        QuestManager.instance.ActiveQuest("Order Gas with Computer");
        QuestManager.instance.ActiveQuest("Order Items with Computer");

        NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_NewAreaHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_NewMarketArea"));
        disableObject.SetActive(false);
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<MeshCollider>().enabled = false;
    }
}

/*
 * Buying this area unlocks the car-wash machine, shows a notification and hides both the blocking
 * object and this purchase marker. The area cannot be interacted with again afterwards.
 */
using BayatGames.SaveGameFree;
using UnityEngine;

public class Buy_WashArea : Buy_Object {

    public GameObject disableObject;
    public static Buy_WashArea instance;

    public override void Awake(){
        base.Awake();
        instance = this;
    }

	public override void OnBuy(bool fromSave = false) {
        base.OnBuy(false);
        canInteractable = false;
        CarWashMachine.instance.isUnlocked = true;
        NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_NewAreaHeader"),LocalizationManager.instance.GetLocalizedTextWithKey("Notification_NewWashArea"));
        disableObject.SetActive(false);
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<MeshCollider>().enabled = false;
    }
}

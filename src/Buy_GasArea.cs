/*
 * Buyable gas-station area that shares one static price across instances. Buying it hides its
 * blocker, disables its station path and notifies the player.
 */
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class Buy_GasArea : Buy_Object
{
    public static int staticCost = 1000;

    public GameObject disableObject;

    public int index;

    void Update()
    {
        // Copies the shared price every frame, so each area shows the latest cost.
        cost = staticCost;
    }

    public override void OnBuy(bool fromSave = false)
    {
        base.OnBuy();

        // Only the server, and only on an area's first unlock, raises the shared price by 1000,
        // saves it and sends it out; for example, 1000 becomes 2000.
        if (isServer && !SaveGame.Exists("GasArea" + index + "_Unlocked"))
        {
            staticCost += 1000;

            SaveGame.Save("GasArea" + index + "_Unlocked", true);
            SaveGame.Save("GasAreaCost", staticCost);

            GameManager.instance.networkPlayer.SendGasAreaCost(staticCost);
        }

        canInteractable = false;

        VehicleToStationTrigger.instance.stationPaths[index].exists = false;

        NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_NewAreaHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_NewGasArea"));
        disableObject.SetActive(false);
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<MeshCollider>().enabled = false;
    }
}

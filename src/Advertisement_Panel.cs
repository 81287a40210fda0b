/*
 * Builds one clickable row per configured Advertisement from a hidden template, then handles a
 * click. A click checks funds and text, runs the effect that matches the advertisement type
 * through the networked player, and then charges the cost from the bank and adds reputation. Rows
 * are rebuilt each time the panel is enabled.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

/// <summary>
/// One purchasable advertisement; name is a localization key, and cost and reputation are applied
/// only when the advertisement goes through.
/// </summary>
[System.Serializable]
public class Advertisement
{
    public AdvertisementType type;
    public string name;
    public int cost;
    public int reputation;
}

public class Advertisement_Panel : MonoBehaviour
{
    public Advertisement[] advertisements;

    public GameObject spawnObj;
    public Transform spawnParent;

    public TMP_InputField advertisementTextField;

    public Transform workerSpawnPosition;
    public Transform planeSpawnPosition;

    public void Clear()
    {
        // Children are gathered before being destroyed, and the template spawnObj is skipped so it
        // can still be cloned afterwards.
        var list = new System.Collections.Generic.List<GameObject>();

        for (int i = 0; i < spawnParent.childCount; i++)
        {
            if (spawnParent.GetChild(i).gameObject != spawnObj)
                list.Add(spawnParent.GetChild(i).gameObject);
        }

        foreach (var child in list)
        {
            Destroy(child);
        }
    }

    private void OnEnable()
    {
        // Clearing first keeps rows from piling up when the panel is enabled again.
        Clear();

        foreach (var advertisement in advertisements)
        {
            var obj = Instantiate(spawnObj, spawnParent).GetComponent<Advertiser_UI>();
            obj.nameText.text = LocalizationManager.instance.GetLocalizedTextWithKey(advertisement.name);
            obj.priceText.text = advertisement.cost.ToString() + "<color=green>$</color>";
            obj.reputationText.text = "+" + advertisement.reputation + " " + LocalizationManager.instance.GetLocalizedTextWithKey("Reputation");

            // The foreach variable is fresh on each pass, so each row's listener captures its own
            // advertisement.
            obj.onClickEvent.AddListener(() => { OnAdvertise(advertisement); });

            obj.gameObject.SetActive(true);
        }

        // The template is hidden after cloning, because each clone is activated on its own.
        spawnObj.SetActive(false);
    }

    /// <summary>
    /// Time of the last click that passed the debounce; clicks within 0.5 s after it are ignored.
    /// </summary>
    float lastAdvertiseTime;

    public void OnAdvertise(Advertisement advertisement)
    {
        if (Time.time < lastAdvertiseTime + 0.5f)
            return;

        // The stamp is set before the money and text checks, so a refused click also starts the
        // 0.5 s lockout.
        lastAdvertiseTime = Time.time;

        string text = advertisementTextField.text;

        // The cost is checked against the bank balance cashAmount, which is also what is charged
        // below.
        if (advertisement.cost > GameManager.instance.cashAmount)
        {
            NotificationController.instance.SendNotification("No Money", "Not enough money"); return;
        }

        if (text.Length <= 0)
        {
            NotificationController.instance.SendNotification("Empty Text", "Text can't be empty"); return;
        }

        switch (advertisement.type)
        {
            case AdvertisementType.Billboard: GameManager.instance.networkPlayer.SetAllBillboards(text); break;
            case AdvertisementType.Plane:

                // Only one BillboardPlane may exist in the scene; returning here skips the charge
                // and the reputation.
                if (FindObjectOfType<BillboardPlane>())
                {
                    NotificationController.instance.SendNotification("Already Have", "You already have a Billboard Plane"); return;
                }

                GameManager.instance.networkPlayer.SpawnAdvertisementPlane(planeSpawnPosition.position, text);
                break;
            case AdvertisementType.Worker:

                // Same single-instance rule for the BillboardWorker; nothing is charged when one
                // already exists.
                if (FindObjectOfType<BillboardWorker>())
                {
                    NotificationController.instance.SendNotification("Already Have", "You already have a Billboard Worker"); return;
                }

                GameManager.instance.networkPlayer.SpawnAdvertisementWorker(workerSpawnPosition.position, text);
                break;
        }

        // Reached only when no case returned early, so the charge and reputation follow every
        // effect that ran; a type with no matching case still pays and gains reputation.
        GameManager.instance.networkPlayer.OnAddCash(-advertisement.cost);
        GameManager.instance.networkPlayer.OnReputationAdd(advertisement.reputation);
        NotificationController.instance.SendNotification("Success", "Advertisement Completed");
    }
}

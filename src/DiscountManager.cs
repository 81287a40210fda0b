/*
 * Holds the current shop discount in a static field and pushes each change to every DiscountPanel,
 * and either to the network player or into the save file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class DiscountManager : MonoBehaviour
{
    public static DiscountManager instance;

    public static int curDiscount = 0;

    void Awake()
    {
        instance = this;
        // Reset here because a static value otherwise carries over from an earlier scene.
        curDiscount = 0;
        StartCoroutine(AwakeCoroutine());
    }

    IEnumerator AwakeCoroutine()
    {
        // Checks once per frame until the game manager, its network player and a DiscountPanel all
        // exist, because restoring the saved discount uses all three.
        while(GameManager.instance == null || !GameManager.instance.networkPlayer || !FindObjectOfType<DiscountPanel>())
            yield return null;
            
        if(SaveGame.Exists("Discount"))
        {
            yield return new WaitForSeconds(1f);

            int discount = SaveGame.Load<int>("Discount");
            OnDiscountChanged(discount.ToString());
        }
    }

    public void OnDiscountChanged(string text)
    {
        // Text that fails to parse gives 0. Panels receive the signed value, but curDiscount and
        // the sent value are its absolute: "-15" shows -15 and sends 15.
        int.TryParse(text, out int discount);
        foreach(DiscountPanel i in FindObjectsOfType<DiscountPanel>())
        {
            i.OnChangeText(discount);
        }

        curDiscount = discount;
        curDiscount = Mathf.Abs(curDiscount);

        GameManager.instance.networkPlayer.DiscountChange(curDiscount);
    }

    /// <summary>
    /// Applies a discount without sending it on to the network player; int.Parse throws on
    /// non-numeric text. Only the server saves the value, and the notification formats the raw
    /// text.
    /// </summary>
    public void OnDiscountChangedWithoutSend(string text)
    {
        foreach(DiscountPanel i in FindObjectsOfType<DiscountPanel>())
        {
            i.OnChangeText(int.Parse(text));
        }

        curDiscount = int.Parse(text);

        if(GameManager.instance.networkPlayer.isServer)
        {
            SaveGame.Save<int>("Discount", curDiscount);
        }

        NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_DiscountChangedHeader"),
        string.Format(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_DiscountChanged"), text));
    }
}

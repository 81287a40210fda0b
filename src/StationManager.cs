/*
 * Renames the station. OnNameChanged saves the raw text, reformats it for the sign, updates every
 * StationNamePanel in the scene and sends the formatted text through networkPlayer.
 * OnNameChangedWithoutSend only updates the panels and shows a notification, with no save and no
 * send.
 */
using BayatGames.SaveGameFree;
using UnityEngine;

public class StationManager : MonoBehaviour
{
    public static StationManager instance;
    public static string stationName = "Station Name";

    private void Awake()
    {
        instance = this;
    }

    public void OnNameChanged(string text)
    {
        SaveGame.Save<string>("StationName", text);
        // Spaces become line breaks, so "Gas Stop" becomes "Gas" and "Stop" on two lines. A name
        // without spaces and longer than 8 characters is split after its 7th character. For
        // example, "Riverside24" becomes "Riversi" and "de24".
        if (text.Contains(" "))
        {
            text = text.Replace(" ", "\n");
        }
        else
        {
            if (text.Length > 8)
            {
                text = text.Substring(0, 7) + "\n" + text.Substring(7);
            }
        }
        var list = FindObjectsOfType<StationNamePanel>();
        foreach (var item in list)
        {
            item.OnChangeText(text);
        }
        // The formatted text with line breaks is what gets sent, while the raw text is what was
        // saved.
        GameManager.instance.networkPlayer.StationNameChange(text);
    }

    public void OnNameChangedWithoutSend(string text)
    {
        var list = FindObjectsOfType<StationNamePanel>();
        foreach (var item in list)
        {
            item.OnChangeText(text);
        }
        NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_StationNameChangedHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_StationNameChanged") + text);
    }
}

/*
 * A click handler that opens a store page in the Steam overlay's web browser.
 */
using UnityEngine;
using Steamworks;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;

public class OpenLogisticsSimulator : MonoBehaviour
{
    public void OnClick()
    {
        SteamFriends.ActivateGameOverlayToWebPage("https://store.steampowered.com/app/1711120");
    }
}

/*
 * Asks SteamNetworkManager to create a match on click, and lets the button be pressed only while
 * the lobby state is neither CONNECTING nor CONNECTED.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;

public class CreateMatchButton : MonoBehaviour
{
    public void OnClick()
    {
        SteamNetworkManager.Instance.CreateMatch();
    }

    private void Update()
    {
        SteamNetworkManager.SessionConnectionState connectionState = SteamNetworkManager.Instance.lobbyConnectionState;
        // Because this runs every frame, the button becomes usable again as soon as the state
        // leaves those two values.
        GetComponent<Button>().interactable = (connectionState != SteamNetworkManager.SessionConnectionState.CONNECTING && connectionState != SteamNetworkManager.SessionConnectionState.CONNECTED);
    }
}

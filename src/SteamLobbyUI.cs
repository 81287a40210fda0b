/*
 * One lobby-list row. Clicking join hands its stored lobbyID to SteamNetworkManager.JoinLobby.
 */
using UnityEngine;
using UnityEngine.UI;
using Steamworks;

public class SteamLobbyUI : MonoBehaviour
{
    public Text nameText;
    public Text languageText;
    public Text mapText;
    public Text playerCountText;
    [HideInInspector]
    public CSteamID lobbyID;

    public void OnJoinClicked()
    {
        Debug.Log("Joining lobby");
        SteamNetworkManager.Instance.JoinLobby(lobbyID);
    }
}

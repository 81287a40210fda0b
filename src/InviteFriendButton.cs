/*
 * Invites friends to the lobby on click, but only while the mouse cursor is visible.
 */
using UnityEngine;

public class InviteFriendButton : MonoBehaviour
{
    public void OnClick()
    {
        if (Cursor.visible)
        {
            SteamNetworkManager.Instance.InviteFriendsToLobby();
        }
    }
}

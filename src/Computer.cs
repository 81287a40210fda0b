/*
 * When the interacting player is the local one, opens the computer panel and changes the cursor
 * state before the base interaction runs.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Computer : Interactable
{
    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        if (GameManager.instance.networkPlayer.netId == playerID)
        {
            UIManager.instance.computerPanel.SetActive(true);
            GameManager.instance.OnCursorState(false);
        }

        base.OnInteract(newState, playerID);
    }
}

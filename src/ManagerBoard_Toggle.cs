/*
 * Board interaction that fires the configured UnityEvent only while interactable and only for the
 * local player who interacted, before base handling.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public class ManagerBoard_Toggle : Interactable
{
    public UnityEvent unityEvent;

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        if (!canInteractable)
        {
            return;
        }

        if(GameManager.instance.networkPlayer.netId == playerID)
        {
            unityEvent.Invoke();
        }
        
        base.OnInteract(newState, playerID);
    }
}

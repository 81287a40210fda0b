/*
 * An interactable that drops every interaction while canInteractable is false.
 */
using UnityEngine.Networking;
using UnityEngine;

public class Task : Interactable
{
    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        if (!canInteractable)
        {
            return;
        }

        base.OnInteract(newState, playerID);
    }
}

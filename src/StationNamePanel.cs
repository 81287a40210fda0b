/*
 * Station sign. The interacting local player gets the rename UI. OnChangeText writes the new name
 * to every sign text mesh, stores it on GameManager and closes the UI.
 */
using UnityEngine;
using UnityEngine.Networking;

public class StationNamePanel : Interactable
{
    public TextMesh[] textMeshes;

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        if (!canInteractable)
            return;

        if (GameManager.instance.networkPlayer.netId == playerID)
        {
            UIManager.instance.stationNamePanel.SetActive(true);
            GameManager.instance.OnCursorState(false);
        }

        base.OnInteract(newState, playerID);
    }

    public void OnChangeText(string newName)
    {
        foreach (TextMesh item in textMeshes)
        {
            item.text = newName;
        }

        // Keeps the name on GameManager as well as on the sign text.
        GameManager.instance.stationName = newName;

        UIManager.instance.stationNamePanel.SetActive(false);
    }
}

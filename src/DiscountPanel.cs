/*
 * Panel that opens the discount UI for the local player who used it. OnChangeText then shows the
 * chosen percentage on its 3D text and closes that UI.
 */
using UnityEngine;
using UnityEngine.Networking;

public class DiscountPanel : Interactable
{
    public TextMesh textMesh;

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        if (!canInteractable)
            return;

        // Only the instance whose local player matches playerID opens the UI, while base handling
        // still runs everywhere.
        if (GameManager.instance.networkPlayer.netId == playerID)
        {
            UIManager.instance.discountPanel.SetActive(true);
            GameManager.instance.OnCursorState(false);
        }

        base.OnInteract(newState, playerID);
    }

    public void OnChangeText(int newDiscount)
    {
        textMesh.text = "Discount \n <size=70>%" + newDiscount + "</size>";

        UIManager.instance.discountPanel.SetActive(false);
    }
}

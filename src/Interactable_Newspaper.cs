/*
 * Shows the newspaper UI object on interaction, then stores the new state.
 */
using UnityEngine;

public class Interactable_Newspaper : Interactable_NonNetwork
{
    public override void OnInteract(bool newState)
    {
        UIManager.instance.newsPaperObject.SetActive(true);

        base.OnInteract(newState);
    }
}

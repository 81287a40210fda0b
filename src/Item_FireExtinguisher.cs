/*
 * Toggles the local player's equipped item: interacting unequips it (index -1) when item index 1
 * is already active, otherwise equips index 1, then runs base handling.
 */
using UnityEngine;

public class Item_FireExtinguisher : Interactable_NonNetwork
{
    public override void OnInteract(bool newState)
    {
        if (GameManager.instance.networkPlayer.GetComponent<Equipment>().activeItemIndex == 1)
        {
            GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(-1);
        }
        else
        {
            GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(1);
        }
        base.OnInteract(newState);
    }
}

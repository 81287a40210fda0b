/*
 * Toggles the local player's item index 4: unequips it with -1 when already active, otherwise
 * equips it, then runs base interaction handling.
 */
using UnityEngine;

public class Item_Wheel : Interactable_NonNetwork
{
    public override void OnInteract(bool newState)
    {
        if (GameManager.instance.networkPlayer.GetComponent<Equipment>().activeItemIndex == 4)
        {
            GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(-1);
        }
        else
        {
            GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(4);
        }
        base.OnInteract(newState);
    }
}

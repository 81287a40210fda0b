/*
 * Toggles the local player's item index 6: unequips it with -1 when already active, otherwise
 * equips it, then runs base interaction handling.
 */
using UnityEngine;

public class Item_WindshieldWiper : Interactable_NonNetwork
{
    public override void OnInteract(bool newState)
    {
        if (GameManager.instance.networkPlayer.GetComponent<Equipment>().activeItemIndex == 6)
        {
            GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(-1);
        }
        else
        {
            GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(6);
        }
        base.OnInteract(newState);
    }
}

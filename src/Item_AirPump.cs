/*
 * Toggles equipment slot 7 for the local player: it unequips (index -1) if that slot is already
 * active and equips it otherwise.
 */
using UnityEngine;

public class Item_AirPump : Interactable_NonNetwork
{
    public override void OnInteract(bool newState)
    {
        if (GameManager.instance.networkPlayer.GetComponent<Equipment>().activeItemIndex == 7)
        {
            GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(-1);
        }
        else
        {
            GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(7);
        }

        base.OnInteract(newState);
    }
}

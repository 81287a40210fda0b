/*
 * Toggles the local player's item index 8, unequipping it with -1 when it is already active; on
 * equip, this object's position is recorded first.
 */
using UnityEngine;

public class Item_Hose : Interactable_NonNetwork
{
    public override void OnInteract(bool newState)
    {
        if (GameManager.instance.networkPlayer.GetComponent<Equipment>().activeItemIndex == 8)
        {
            GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(-1);
        }
        else
        {
            // Set before OnEquip(8), so the shared static Hose.basePosition already holds this
            // object's position when equipping happens.
            Hose.basePosition = transform.position;
            GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(8);
        }
        base.OnInteract(newState);
    }
}

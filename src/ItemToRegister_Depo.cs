/*
 * Forwards interaction to the depot cash register singleton as OnItemAdd(index) and reports that
 * register's current cost.
 */
using UnityEngine;

public class ItemToRegister_Depo : Interactable_NonNetwork
{
    public int index;

    public override void OnInteract(bool newState)
    {
        CashRegister_Depo.instance.OnItemAdd(index);
        base.OnInteract(newState);
    }

    public float GetCost()
    {
        return CashRegister_Depo.instance.GetCost();
    }
}

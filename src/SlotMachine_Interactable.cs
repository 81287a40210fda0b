/*
 * Turns on the SlotMachine component on the same object after the base interaction handling; a
 * machine that is already enabled is left as it is.
 */
using UnityEngine;

public class SlotMachine_Interactable : Interactable_NonNetwork
{
    public float cost = 50f;

    private SlotMachine slotMachine;

    private void Awake()
    {
        slotMachine = GetComponent<SlotMachine>();
    }

    public override void OnInteract(bool newState)
    {
        base.OnInteract(newState);
        if (!slotMachine.enabled)
        {
            slotMachine.enabled = true;
        }
    }
}

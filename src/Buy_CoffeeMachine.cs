/*
 * Buyable coffee machine that, once bought, toggles item slot 7 on the local player's Equipment.
 * Interacting equips that item, and interacting again while it is active unequips it by passing
 * -1.
 */
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class Buy_CoffeeMachine : Buy_Object
{
    /// <summary>
    /// Set in Start, so when there are several machines, the last one to start is the one exposed
    /// here.
    /// </summary>
    public static Buy_CoffeeMachine instance;
    private float buyTime;

    void Start()
    {
        instance = this;
    }

    public override void OnBuy(bool fromSave = false)
    {
        base.OnBuy();

        canInteractable = true;
        GetComponent<Outline>().enabled = true;

        buyTime = Time.time;
        state = false;
    }

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        base.OnInteract(newState, playerID);

        if (isBuyed && Time.time > buyTime + 0.5f)
        {
            // Re-stamping the time makes the 0.5 s gate a cooldown between uses, not only after
            // purchase.
            buyTime = Time.time;
            if (GameManager.instance.networkPlayer.netId == playerID)
            {
                if (GameManager.instance.networkPlayer.GetComponent<Equipment>().activeItemIndex == 7)
                {
                    GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(-1);
                }
                else
                {
                    GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(7);
                }
            }
        }
    }
   
}

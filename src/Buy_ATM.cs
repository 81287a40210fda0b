/*
 * Buyable ATM that becomes usable after purchase. It sends a one-time mail on the first purchase
 * that does not come from a save, and opens the ATM HUD for the local player when that player
 * interacts.
 */
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class Buy_ATM : Buy_Object
{
    private float buyTime;
    public override void OnBuy(bool fromSave = false)
    {
        base.OnBuy();

        canInteractable = true;
        GetComponent<Outline>().enabled = true;

        buyTime = Time.time;

        if (!fromSave && !SaveGame.Exists("ATMMail"))
        {
            SaveGame.Save("ATMMail", true);

            GameManager.instance.AddMail("Mail_ATMOneHeader", "Mail_ATMOne");
        }
    }

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        base.OnInteract(newState, playerID);

        // buyTime doubles as a cooldown: interactions within 0.5 s of the purchase or of the
        // previous use are ignored.
        if (isBuyed && Time.time > buyTime + 0.5f)
        {
            buyTime = Time.time;
            if (GameManager.instance.networkPlayer.netId == playerID)
            {
                UIManager.instance.atmHudObject.SetActive(true);
            }
        }
    }
}

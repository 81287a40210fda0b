/*
 * Buying this bed sets the game manager's flag that the player owns one.
 */
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class Buy_Bed : Buy_Object
{

    public override void OnBuy(bool fromSave = false)
    {
        base.OnBuy();
        GameManager.instance.playerHasBed = true;
    }

}

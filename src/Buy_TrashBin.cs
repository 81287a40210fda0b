/*
 * Buying adds a TrashBin component and turns the collider into a trigger.
 */
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class Buy_TrashBin : Buy_Object
{

    public override void OnBuy(bool fromSave = false)
    {
        base.OnBuy();

        gameObject.AddComponent<TrashBin>();
        GetComponent<Collider>().isTrigger = true;
    }
}

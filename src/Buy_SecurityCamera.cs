/*
 * Buyable security camera that enables its assigned camera once purchased.
 */
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class Buy_SecurityCamera : Buy_Object
{

    public Camera cam;
    public override void OnBuy(bool fromSave = false)
    {
        base.OnBuy();

        cam.enabled = true;
    }

}

/*
 * Buyable home: buying it advances the Buy Home quest and hides the home's blocker object, mesh
 * and collider, leaving it non-interactable.
 */
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class Buy_Home : Buy_Object
{

    public GameObject disableObject;
    public override void OnBuy(bool fromSave = false)
    {
        base.OnBuy();

        canInteractable = false;

        QuestManager.instance.UpdateQuest("Buy Home");

        disableObject.SetActive(false);
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<MeshCollider>().enabled = false;
    }

  
}

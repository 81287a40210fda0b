/*
 * Base class for buyable world objects. Awake swaps the renderer to the shared buy material.
 * Interacting while unbought checks the chosen cash pool against cost, deducts it only on the
 * interacting client and asks the network player to buy this object; otherwise it warns that
 * client. OnBuy saves the purchase on the server, keyed by position, restores the original
 * material and marks the object bought; OnSell reverses each step.
 */
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;


public class Buy_Object : Interactable
{
    public int cost = 10;

    /// <summary>
    /// Renderer material captured in Awake so that OnBuy can put it back.
    /// </summary>
    private Material beforeBuyMaterial;

    public bool isBuyed;

    /// <summary>
    /// Selects the shared register cash instead of the player's own cash.
    /// </summary>
    public bool payFromCashRegister;

    public virtual void Awake()
    {
        if ( GetComponent<MeshRenderer>())
        {
            beforeBuyMaterial = GetComponent<MeshRenderer>().material;

            GetComponent<MeshRenderer>().material = GameManager.instance.buyMaterial;
        }

    }

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        if(!isBuyed)
        {
            bool isMe = GameManager.instance.networkPlayer.netId == playerID;

            // Every client checks funds, but only the interacting one deducts the cost.
            if (( payFromCashRegister && GameManager.instance.cashAmount >= cost)|| (!payFromCashRegister && GameManager.instance.myCash >= cost))
            {
                if(isMe)
                {
                    if (payFromCashRegister)
                        GameManager.instance.networkPlayer.OnAddCash(-cost);
                    else
                        GameManager.instance.networkPlayer.OnAddCashToMe(-cost);
                }


                GameManager.instance.networkPlayer.OnBuyObject(netId);
            }
            else
            {
                if(isMe)
                    NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThisHeader"), string.Format(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThis"), cost + "$"));
            }
        }
        
        base.OnInteract(newState, playerID);
    }


    public virtual void OnBuy(bool fromSave = false)
    {
        

        if (isServer)
        {
            // The save key is built from the world position, so two bought objects at the same
            // position share one entry.
            SaveGame.Save("Object_" + GameManager.Vector3ToString(transform.position), true);
        }

        GetComponent<Outline>().enabled = false;
        canInteractable = false;
        isBuyed = true;
        if (GetComponent<MeshRenderer>())
        {
            GetComponent<MeshRenderer>().material = beforeBuyMaterial;
        }

        interactInfo = "Interact_Use";
    }

    public virtual void OnSell()
    {
        if (isServer)
        {
            SaveGame.Delete("Object_" + GameManager.Vector3ToString(transform.position));
        }

        GetComponent<Outline>().enabled = true;
        canInteractable = true;
        isBuyed = false;
        if (GetComponent<MeshRenderer>())
        {
            GetComponent<MeshRenderer>().material = GameManager.instance.buyMaterial;
        }
    }

}

/*
 * Restaurant chair that joins a static list of seats once bought, and leaves it when sold or
 * destroyed. Customers find a free seat through HasEmpty and GetNearest. Food dropped into a
 * chair's trigger while its seated customer is interactable is handed to that customer, and the
 * food object is destroyed over the network.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class Buy_RestaurantChair : Buy_Object
{
    public static List<Buy_RestaurantChair> _RestaurantChairs = new List<Buy_RestaurantChair>();

    [HideInInspector]
    public Customer_WantFood customer;

    public static bool HasEmpty()
    {
        foreach (Buy_RestaurantChair chair in _RestaurantChairs)
        {
            if (chair.customer == null)
                return true;
        }

        return false;
    }

    public static Buy_RestaurantChair GetNearest(Vector3 position)
    {
        // Starting at infinity lets the first free chair win. The method returns null when no
        // chair is free or the list is empty, and on a tie the earlier chair in the list is kept.
        float distance = Mathf.Infinity;

        Buy_RestaurantChair nearestChair = null;

        foreach (Buy_RestaurantChair chair in _RestaurantChairs)
        {
            if (chair.customer == null)
            {
                float dis = Vector3.Distance(position, chair.transform.position);

                if (dis < distance)
                {
                    distance = dis;
                    nearestChair = chair;
                }
            }
        }

        return nearestChair;
    }

    public override void OnBuy(bool fromSave = false)
    {
        base.OnBuy(fromSave);

        _RestaurantChairs.Add(this);
    }

    public override void OnSell()
    {
        base.OnSell();

        _RestaurantChairs.Remove(this);
    }

    void OnDestroy()
    {
        _RestaurantChairs.Remove(this);
    }

    void OnTriggerEnter(Collider other)
    {
        if (customer && other.GetComponent<MicrowaveFood>() && customer.canInteractable)
        {
            GameManager.instance.networkPlayer.OnCustomerGetFood(customer.netId, other.GetComponent<Carriable>().itemName);
            GameManager.instance.networkPlayer.DestroyNetworkObject(other.GetComponent<Carriable>().netId);
        }
    }

}

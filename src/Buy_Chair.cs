/*
 * Buyable chair that registers every instance in a static list from Awake. After purchase it
 * offers a Sit interaction, which moves the local player two units above the seat when that player
 * is the one interacting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class Buy_Chair : Buy_Object
{
    /// <summary>
    /// Holds every chair that has run Awake, bought or not; OnDestroy removes it.
    /// </summary>
    public static List<Buy_Chair> list = new List<Buy_Chair>();

    [HideInInspector]
    public Customer_WantCoffee wantCoffee;

    [HideInInspector]
    public bool havePlayer;

    /// <summary>
    /// Time of the purchase or of the last sit, used for the 0.5 s interaction cooldown.
    /// </summary>
    private float buyTime;

    public override void Awake()
    {
        base.Awake();

        list.Add(this);
    }

    private void OnDestroy()
    {
        list.Remove(this);
    }
    public override void OnBuy(bool fromSave = false)
    {
        base.OnBuy();

        canInteractable = true;
        GetComponent<Outline>().enabled = true;

        interactInfo = "Sit";
        buyTime = Time.time;
    }

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        base.OnInteract(newState, playerID);

        // Interactions within 0.5 s of the purchase or of the previous sit are ignored.
        if (isBuyed && Time.time > buyTime + 0.5f)
        {
            buyTime = Time.time;
            if (GameManager.instance.networkPlayer.netId == playerID && !havePlayer)
            {
                GameManager.instance.networkPlayer.GetComponent<ControllableCharacter>().enabled = false;
                GameManager.instance.networkPlayer.transform.position = transform.position + Vector3.up * 2;
                GameManager.instance.networkPlayer.GetComponent<ControllableCharacter>().enabled = true;

            }
        }
    }
}

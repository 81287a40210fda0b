/*
 * Buyable microwave whose door opens and closes on interaction once bought. While the door is
 * open, an uncooked MicrowaveFood entering its trigger closes the door and starts a 10-second
 * cook. When the cook ends, the door reopens, the food is marked cooked and, one second later,
 * moved half a unit down the microwave's up axis.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public class Buy_Microwave : Buy_Object
{
    private float buyTime;

    Animator animator;

    /// <summary>
    /// Non-null while a cook is running; it blocks new food and makes interactions keep the door
    /// closed.
    /// </summary>
    Coroutine cookCoroutine;

    void Start()
    {
        animator = GetComponent<Animator>();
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
            buyTime = Time.time;

            if(cookCoroutine != null)
            {
                state = false;
            }
            else
                GetComponent<BoxCollider>().enabled = state;

            animator.SetBool("Open", state);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (state && cookCoroutine == null && other.GetComponent<MicrowaveFood>() && !other.GetComponent<MicrowaveFood>().cooked)
        {
            state = false;
            animator.SetBool("Open", state);
            GetComponent<BoxCollider>().enabled = state;

            cookCoroutine = StartCoroutine(Cook(other.GetComponent<MicrowaveFood>()));
        }
    }

    IEnumerator Cook(MicrowaveFood food)
    {
        yield return new WaitForSeconds(10f);

        state = true;
        animator.SetBool("Open", state);
        GetComponent<BoxCollider>().enabled = state;

        food.OnCooked();

        yield return new WaitForSeconds(1f);

        food.transform.position += -transform.up * 0.5f;

        cookCoroutine = null;
    }
}

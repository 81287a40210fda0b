/*
 * Server-driven waiter NPC. Each frame it sends walk-animation changes over the network and, when
 * idle, walks to a customer waiting for food. On arrival it delivers the food if the chef linked a
 * microwaveFood and destroys that networked object. One second later it walks back to where it
 * started and becomes free again.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Networking;

public class Interactable_Waiter : Character
{
    void Start()
    {
        basePos = transform.position;
    }

    bool walk;

    public override void Update()
    {
        base.Update();

        if (GameManager.instance.networkPlayer && GameManager.instance.networkPlayer.isServer)
        {
            // This local variable shadows the field, so the animator update is sent only when
            // walking changes.
            bool walk = agent.isActiveAndEnabled && !agent.isStopped && agent.hasPath;

            if (walk != this.walk)
            {
                this.walk = walk;
                GameManager.instance.networkPlayer.AnimationUpdateBoolForAnimator(netId, "Walk", this.walk);
            }

            // isDoingTask stays true from here until the waiter is back at basePos, so it serves
            // one customer at a time.
            if (Customer_WantFood.customer_WantFoods.Count > 0 && !isDoingTask)
            {
                Customer_WantFood customer_WantFood = Customer_WantFood.Get();
                // If Get returns nothing, the waiter stays idle and tries again next frame.
                if (customer_WantFood)
                {
                    isDoingTask = true;

                    MoveTo(customer_WantFood.transform.position, delegate
                    {
                        OnReached(customer_WantFood);
                    });
                }
            }
        }
    }

    void OnReached(Customer_WantFood customer_WantFood)
    {
        // With no food linked yet, the waiter returns without delivering.
        if (customer_WantFood.microwaveFood)
        {
            GameManager.instance.networkPlayer.OnCustomerGetFood(customer_WantFood.netId, customer_WantFood.wantedFood.name);

            GameManager.instance.networkPlayer.DestroyNetworkObject(customer_WantFood.microwaveFood.GetComponent<Carriable>().netId);
        }

        // Cancelling first leaves at most one pending return trip.
        if (IsInvoking("OnAfterOnReached"))
            CancelInvoke("OnAfterOnReached");

        Invoke("OnAfterOnReached", 1.0f);
    }

    void OnAfterOnReached()
    {
        MoveTo(basePos, delegate
        {
            isDoingTask = false;
        });
    }
}

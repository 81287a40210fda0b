/*
 * Starts a bat swing on left click and keeps a 0.8-second hit window open. During that window,
 * trigger contacts become actions sent through the local network player: ragdolling an unparented
 * customer whose animator is active, damaging an IHittable, or blacking out another player.
 */
using UnityEngine;
using UnityEngine.Networking;

public class BaseballBat : Item
{
    bool swinging;

    Animator animator;
    private void Awake()
    {
        animator = GetComponent<Animator>();
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !swinging)
        {
            animator.SetTrigger("Swing");
            GameManager.instance.networkPlayer.AnimationUpdateTrigger("Attack");

            swinging = true;

            SoundManager.instance.PlaySound(SoundType.Swing, transform.position);

            // A customer hit clears swinging early while the timer is still pending, so cancelling
            // it here stops that stale timer from cutting the next swing short.
            if (IsInvoking("DisableSwinging"))
                CancelInvoke("DisableSwinging");

            Invoke("DisableSwinging", .8f);
        }

    }

    void DisableSwinging()
    {
        swinging = false;
    }

    void OnTriggerEnter(Collider trigger)
    {
        if (swinging)
        {
            Transform tri = trigger.transform;

            Customer customer = tri.GetComponentInParent<Customer>();
            // The hit ends the swing at once, so one swing ragdolls at most one customer.
            if (customer && customer.animator.enabled && customer.transform.parent == null)
            {
                DisableSwinging();

                GameManager.instance.networkPlayer.DoRagdoll(customer.netId);
                return;
            }

            if (trigger.GetComponent<IHittable>() != null)
            {
                trigger.GetComponent<IHittable>().TakeDamage();
            }
            else
            {
                NetworkPlayer player = tri.GetComponent<NetworkPlayer>();
                if (player && player != GameManager.instance.networkPlayer)
                {
                    GameManager.instance.networkPlayer.DoBlackout(player.netId);
                }
            }
           
        }

    }
}

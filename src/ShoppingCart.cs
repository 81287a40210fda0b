/*
 * Lets the local player grab, carry and drop a cart. OnInteract claims the cart and reports
 * ownership through the network player. While this client holds it, Update pins it in front of the
 * player, sends its pose each frame and drops it when the Interact key is pressed. OnStateChanged
 * disables the collider while the cart is held and turns it back on once nothing else is near.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class ShoppingCart : Interactable
{
    public bool hasOwner;
    bool isMine;
    /// <summary>
    /// Time of the last drop. A grab is refused until one second later: dropped at 10.0 s, the cart
    /// can be grabbed again only after 11.0 s.
    /// </summary>
    float dropTime;
    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        if (GameManager.instance.networkPlayer.netId == playerID && !hasOwner && canInteractable && Time.time > dropTime + 1)
        {
            hasOwner = true;
            GameManager.instance.networkPlayer.ShoppingCartOwnerState(netId, true);
            isMine = true;
        }

        base.OnInteract(newState, playerID);
    }

    public void OnStateChanged()
    {
        if (hasOwner)
        {
            canInteractable = false;
            GetComponent<MeshCollider>().enabled = false;
        }
        else
        {
            canInteractable = true;
            StartCoroutine(ActivateColliderWhenNoColliderAround(GetComponent<MeshCollider>()));
        }
    }

    void Update()
    {
        if (hasOwner && isMine)
        {
            if (Input.GetKeyDown(InputManager.instance.GetKey("Interact")))
            {
                dropTime = Time.time;
                hasOwner = false;
                GameManager.instance.networkPlayer.ShoppingCartOwnerState(netId, false);
                isMine = false;
            }

            // The cart sits 1.3 units ahead of the player and 1 unit below, tipped -90° about X
            // from the player's rotation. This also runs on the frame of the drop.
            transform.position = GameManager.instance.networkPlayer.transform.position + GameManager.instance.networkPlayer.transform.forward * 1.3f + -Vector3.up * 1;
            transform.rotation = GameManager.instance.networkPlayer.transform.rotation * Quaternion.Euler(-90, 0, 0);
            GameManager.instance.networkPlayer.MoveObject(netId, transform.position, false);
        }
    }

    IEnumerator ActivateColliderWhenNoColliderAround(Collider collider)
    {
        bool somethingNear = true;
        while (somethingNear)
        {
            // The sphere has radius 0.65 and is centred 0.8 above the pivot. Only colliders on
            // other transforms count, and the check repeats each frame until none remain.
            Collider[] hitColliders = Physics.OverlapSphere(transform.position + Vector3.up * 0.8f, 0.65f);
            int i = 0;
            somethingNear = false;
            while (i < hitColliders.Length)
            {
                if (hitColliders[i].transform != transform)
                {
                    somethingNear = true;
                }

                i++;
            }

            yield return null;
        }

        collider.enabled = true;
    }
}

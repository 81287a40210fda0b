/*
 * Shelf slots that accept priced carriable items and record what was stocked. Collisions and
 * triggers queue items with a positive cost; on the server, Update passes one queued item per
 * frame to Control, which claims a free slot, raises the game's stock counter, zeroes the item's
 * cost, locks it, moves it onto the slot and saves. RemovePosition and AfterLoadingControl free
 * slots again. All enabled stalls share a static list, so an item can spill into another stall
 * when this one is full.
 */
using BayatGames.SaveGameFree;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class MarketStall : NetworkBehaviour
{
    /// <summary>
    /// Every enabled stall, kept by OnEnable and OnDisable and searched in registration order.
    /// </summary>
    public static List<MarketStall> marketStalls = new List<MarketStall>();
    public static List<string> quitData = new List<string>();
    /// <summary>
    /// Stocked object mapped to the cost it had when shelved; only the names of the keys are saved.
    /// </summary>
    public Dictionary<GameObject, float> marketObjects = new Dictionary<GameObject, float>();
    [HideInInspector]
    public List<Transform> collisions = new List<Transform>();
    /// <summary>
    /// Slot state lives in the transform names: "Full" means occupied, any other name means free.
    /// </summary>
    public Transform[] positions;

    /// <summary>
    /// First enabled stall that has a free slot, or null when every stall is full.
    /// </summary>
    public static MarketStall Get()
    {
        foreach (MarketStall m in marketStalls)
        {
            if (m.GetEmptyTransform())
            {
                return m;
            }
        }
        return null;
    }

    /// <summary>
    /// First non-null slot not named Full; null slots are skipped and a full stall gives null.
    /// </summary>
    public Transform GetEmptyTransform()
    {
        foreach (Transform v in positions)
        {
            if (v && v.name != "Full")
            {
                return v;
            }
        }
        return null;
    }

    /// <summary>
    /// Same search as Get but returns the slot itself; the result does not depend on this instance.
    /// </summary>
    public Transform GetEmptyTransformInAllStalls()
    {
        foreach (MarketStall m in marketStalls)
        {
            Transform emptyLoc = m.GetEmptyTransform();
            if (emptyLoc)
            {
                return emptyLoc;
            }
        }
        return null;
    }

    public void RemovePosition(Vector3 pos)
    {
        // Frees the nearest Full slot within 5 units of pos: dist shrinks to each closer Full
        // match, so with Full slots at 3 and 1 units the one at 1 wins; free slots never shrink
        // it, and nothing farther than 5 is freed, though the save still runs.
        float dist = 5;
        Transform closest = null;
        foreach (Transform v in positions)
        {
            if (!v)
            {
                continue;
            }
            float distBuf = Vector3.Distance(pos, v.position);
            if (distBuf <= dist)
            {
                if (v.name == "Full")
                {
                    dist = distBuf;
                    closest = v;
                }
            }
        }

        if (closest)
        {
            closest.name = "Free";
        }
        
        Save();
    }

    private void OnEnable()
    {
        marketStalls.Add(this);
    }

    private void OnDisable()
    {
        marketStalls.Remove(this);
    }

    public void AfterLoadingControl()
    {
        // Frees every Full slot with no collider on layer 8 inside a 0.1 radius of it, then
        // schedules itself again.
        int layer = 8;
        // Bit shift the index of the layer (8) to get a bit mask
        int mask = 1 << layer;
        foreach (Transform v in positions)
        {
            if (v && v.name == "Full")
            {
                if(!Physics.CheckSphere(v.position, 0.1f, mask))
                {   
                    v.name = "Free";
                }
            }
            
        }
        // Repeats the check every 200 seconds.
        Invoke("AfterLoadingControl", 200);
    }
    private void Update()
    {
        // Nothing is processed until the local network player exists and has finished loading.
        if(!GameManager.instance || !GameManager.instance.networkPlayer || !GameManager.instance.networkPlayer.loaded)
        {
            return;
        }

        // Only the server shelves items, one queued item per frame.
        if (collisions.Count > 0 && isServer)
        {
            Control(collisions[0]);
        }
    }

    public void Control(Transform collision)
    {
        try
        {
            // Entries without a Carriable or with zero cost skip to the removal at the end.
            if (collision && collision.GetComponent<Carriable>() && collision.GetComponent<Carriable>().cost > 0)
            {
                Transform emptyLoc = GetEmptyTransform();
                // With no free slot here, the item moves to the queue of the first other stall
                // with room and this call returns; if none has room it stays at the head and is
                // retried next frame.
                if (!emptyLoc)
                {
                    foreach (MarketStall m in marketStalls)
                    {
                        if (m != this)
                        {
                            emptyLoc = m.GetEmptyTransform();
                            if (emptyLoc)
                            {
                                if (collisions.Contains(collision))
                                {
                                    collisions.Remove(collision);
                                }
                                m.collisions.Add(collision);
                                break;
                            }
                        }
                    }
                    return;
                }
                // Claimed at once by renaming, so later searches skip this slot.
                emptyLoc.name = "Full";

                string itemName = collision.GetComponent<Carriable>().itemName;
                // Only these six names raise a stock counter; any other item is shelved without
                // being counted.
                if (itemName == "Snack")
                {
                    GameManager.instance.inMarketSnackCount += 1;
                }
                else if (itemName == "Ice Cream")
                {
                    GameManager.instance.inMarketIceCreamCount += 1;
                }
                else if (itemName == "Soda")
                {
                    GameManager.instance.inMarketSodaCount += 1;
                }
                else if (itemName == "Beer")
                {
                    GameManager.instance.inMarketBeerCount += 1;
                }
                else if (itemName == "Cigarette")
                {
                    GameManager.instance.inMarketCigaretteCount += 1;
                }
                else if (itemName == "Sardine")
                {
                    GameManager.instance.inMarketSardineCount += 1;
                }
                GameManager.instance.networkPlayer.SendMarketDataToEveryone();

                // Shown and made kinematic so the item rests visibly still once moved onto the
                // slot.
                collision.GetComponentInChildren<MeshRenderer>().enabled = true;
                collision.GetComponentInChildren<Rigidbody>().isKinematic = true;

                // The original cost is recorded before it is set to 0 over the network, and saving
                // follows so the stored names include this item.
                marketObjects.Add(collision.gameObject, collision.GetComponent<Carriable>().cost);
                Save();
                // A zero cost also keeps the item from being queued again, since both enter
                // handlers require a positive cost.
                GameManager.instance.networkPlayer.SetCarriableCost(collision.GetComponent<Carriable>().netId, 0);
                GameManager.instance.networkPlayer.SetNotInteractableCarriable(collision.GetComponent<Carriable>().netId);
                GameManager.instance.networkPlayer.MoveObject(collision.GetComponent<NetworkIdentity>().netId, emptyLoc.position, true);
            }
            // Reached for both shelved and rejected items, so the head leaves the queue; if an
            // exception is thrown this is skipped and the item is retried next frame.
            collisions.RemoveAt(0);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + " " + e.StackTrace);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Queues a priced item not already queued, only while this stall has a free slot: it is
        // dropped from the local player's hand, unparented keeping its world pose and frozen until
        // Control moves it.
        if (collision.transform.GetComponent<Carriable>() && collision.transform.GetComponent<Carriable>().cost > 0 && !collisions.Contains(collision.transform))
        {
            if (!GetEmptyTransform())
            {
                return;
            }
            if (GameManager.instance.networkPlayer && GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>().objectHeld == collision.gameObject)
            {
                GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>().ResetPickUp(true);
            }
            Transform item = collision.transform;
            if (item.parent)
            {
                item.SetParent(null, true);
            }
            if (item.GetComponent<Rigidbody>())
            {
                item.GetComponent<Rigidbody>().isKinematic = true;
            }
            collisions.Add(item);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Carriable>()  && other.GetComponent<Carriable>().cost>0 && !collisions.Contains(other.transform))
        {
            Transform emptyLoc = GetEmptyTransform();
            // Same as the collision path, but it also refuses when the free slot lies exactly at
            // the world origin.
            if (!emptyLoc || emptyLoc.position == Vector3.zero)
            {
                return;
            }
            if (GameManager.instance.networkPlayer && GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>().objectHeld == other.gameObject)
            {
                GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>().ResetPickUp(true);
            }
            Transform item = other.transform;
            if (item.parent)
            {
                item.SetParent(null, true);
            }
            if (item.GetComponent<Rigidbody>())
            {
                item.GetComponent<Rigidbody>().isKinematic = true;
            }
            collisions.Add(item);
        }
    }
    
    void Save()
    {
        // Gathers names of stocked objects still alive; only the server writes them, keyed by this
        // stall's position, so each stall at its own position keeps a separate entry.
        List<string> names = new List<string>();
        foreach (KeyValuePair<GameObject, float> v in marketObjects)
        {
            if (v.Key)
            {
                names.Add(v.Key.name);
            }
        }

        if (isServer)
        {
            SaveGame.Save("MarketStall_" + GameManager.Vector3ToString(transform.position), names);
        }
    }
}

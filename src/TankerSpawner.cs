/*
 * Spawns a networked fuel tanker at this object's position after a random delay, but only while no
 * FuelTruck exists. OnTankerOrdered just forwards the amount to the network player.
 */
using BayatGames.SaveGameFree;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TankerSpawner : MonoBehaviour
{
    public static TankerSpawner instance;

    public GameObject tankerObject;

    void Awake()
    {
        instance = this;
    }

    public void OnTankerOrdered(float amount)
    {
        GameManager.instance.networkPlayer.SpawnTankerTruck(amount);
    }

    public void SpawnTanker()
    {
        if (!FindObjectOfType<FuelTruck>())
        {
            StartCoroutine(Spawn());
        }
    }

    IEnumerator Spawn()
    {
        // The int overload of Random.Range excludes its maximum, so the wait is a whole number of
        // seconds from 15 to 29.
        yield return new WaitForSeconds(Random.Range(15, 30));
        // Checked again after the wait, because a truck may have appeared in the meantime, for
        // example from an earlier coroutine.
        if (!FindObjectOfType<FuelTruck>())
        {
            // The depot's fuel amount is written only when no FuelTruck value is stored yet.
            if (!SaveGame.Exists("FuelTruck"))
            {
                SaveGame.Save<float>("FuelTruck", FuelDepo.instance.fuelAmount);
            }

            GameObject t = Instantiate(tankerObject, this.transform.position, this.transform.rotation, this.transform);
            // NetworkServer.Spawn is the UNet server call that replicates the new tanker to
            // clients.
            NetworkServer.Spawn(t);
        }
    }
}

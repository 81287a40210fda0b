/*
 * Shows one outfit per body slot on a networked character by activating one GameObject from each
 * slot array and deactivating the rest. The selection can come from random rolls in Start, from
 * SaveGame keys for the local player, or from a stored seed string. Every path ends in the
 * five-argument Load, which clamps the indices and applies them. Send, SendToVehiclePlayer and
 * DeactiveVehiclePlayer each go from client to server by Command, then to every client by
 * ClientRpc, so the same choice reaches all copies. The index fields are shared state: Load writes
 * them, and Randomize and the senders read them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;
using BayatGames.SaveGameFree;

public class CustomizableCharacter : NetworkBehaviour
{
    /// <summary>
    /// When true, Start rolls a random outfit through Randomize.
    /// </summary>
    public bool randomizeOnStart = true;
    public GameObject[] hairObjects;
    int hairIndex = 0;
    public GameObject[] upperBodyObjects;
    int upperBodyIndex = 0;
    public GameObject[] extraUpperBodyObjects;
    int extraUpperBodyIndex = 0;
    public GameObject[] lowerBodyObjects;
    int lowerBodyIndex = 0;
    public GameObject[] accesoryObjects;
    int accesoryIndex = 0;
    /// <summary>
    /// Load does not use this; it is read from SaveGame and forwarded to VehiclePlayer along with
    /// the indices.
    /// </summary>
    public int gender = 0;

    /// <summary>
    /// When set, Randomize stores the rolled indices under "Seed_" plus mySeed, so LoadWithSeed can
    /// later restore the same outfit.
    /// </summary>
    [HideInInspector]
    public bool save = false;
    [HideInInspector]
    public string mySeed = "";

    void Start()
    {
        if(randomizeOnStart)
            Randomize();
    }

    public override void OnStartLocalPlayer()
    {
        // Reads the saved selection for the local player and then applies it; Load resets any
        // index past the end of its array to 0.
        gender = SaveGame.Load<int>("Gender");
        hairIndex = SaveGame.Load<int>("hairIndex");
        upperBodyIndex = SaveGame.Load<int>("upperBodyIndex");
        lowerBodyIndex = SaveGame.Load<int>("lowerBodyIndex");
        extraUpperBodyIndex = SaveGame.Load<int>("extraUpperBodyIndex");
        accesoryIndex = SaveGame.Load<int>("accesoryIndex");
        Load();
    }

    IEnumerator LoadAsync()
    {
        yield return new WaitUntil(() => GameManager.instance.networkPlayer);
    }

    /// <summary>
    /// Restores an outfit saved by Randomize; if no entry exists for the seed, only mySeed changes.
    /// The stored string lists hair, upper, lower, extra upper and accessory in that order, so
    /// "2_0_1_3_0" gives hair 2, lower 1 and extra upper 3. A part that fails to parse becomes 0.
    /// </summary>
    public void LoadWithSeed(string seed)
    {
        // Kept so that a later Randomize with save set writes under this same key.
        mySeed = seed;
        if(SaveGame.Exists("Seed_" + seed))
        {
            string[] _seed = SaveGame.Load<string>("Seed_" + seed).Split('_');
            int.TryParse(_seed[0], out hairIndex);
            int.TryParse(_seed[1], out upperBodyIndex);
            int.TryParse(_seed[2], out lowerBodyIndex);
            int.TryParse(_seed[3], out extraUpperBodyIndex);
            int.TryParse(_seed[4], out accesoryIndex);

            Load();
        }
    }

    public void Load()
    {
        Load(hairIndex, upperBodyIndex, lowerBodyIndex, extraUpperBodyIndex, accesoryIndex);
    }
    /// <summary>
    /// Stores the indices first, then works through each slot. An index at or beyond the array
    /// length is reset to 0 in both the parameter and the field, and only the matching entry is
    /// activated. A negative index matches no entry, so that slot shows nothing. With 3 hair
    /// objects and hairIndex 5, the index becomes 0 and only hairObjects[0] is active.
    /// </summary>
    public void Load(int hairIndex, int upperBodyIndex, int lowerBodyIndex, int extraUpperBodyIndex, int accesoryIndex)
    {
        this.hairIndex = hairIndex;
        this.upperBodyIndex = upperBodyIndex;
        this.lowerBodyIndex = lowerBodyIndex;
        this.extraUpperBodyIndex = extraUpperBodyIndex;
        this.accesoryIndex = accesoryIndex;

        if(hairIndex >= hairObjects.Length)
            hairIndex = this.hairIndex = 0;
        for(int i = 0; i < hairObjects.Length; i++)
        {
            if(i == hairIndex)
                hairObjects[i].SetActive(true);
            else
                hairObjects[i].SetActive(false);
        }

        if(upperBodyIndex >= upperBodyObjects.Length)
            upperBodyIndex = this.upperBodyIndex = 0;
        for(int i = 0; i < upperBodyObjects.Length; i++)
        {
            if(i == upperBodyIndex)
                upperBodyObjects[i].SetActive(true);
            else
                upperBodyObjects[i].SetActive(false);
        }
        
        if(lowerBodyIndex >= lowerBodyObjects.Length)
            lowerBodyIndex = this.lowerBodyIndex = 0;
        for(int i = 0; i < lowerBodyObjects.Length; i++)
        {
            if(i == lowerBodyIndex)
                lowerBodyObjects[i].SetActive(true);
            else
                lowerBodyObjects[i].SetActive(false);
        }
                
        if(extraUpperBodyIndex >= extraUpperBodyObjects.Length)
            extraUpperBodyIndex = this.extraUpperBodyIndex = 0;
        for(int i = 0; i < extraUpperBodyObjects.Length; i++)
        {
            if(i == extraUpperBodyIndex)
                extraUpperBodyObjects[i].SetActive(true);
            else
                extraUpperBodyObjects[i].SetActive(false);
        }

        if(accesoryIndex >= accesoryObjects.Length)
            accesoryIndex = this.accesoryIndex = 0;
        for(int i = 0; i < accesoryObjects.Length; i++)
        {
            // Null entries are skipped instead of toggled, so an accessory array may hold empty
            // slots.
            if(accesoryObjects[i] == null)
                continue;
            
            if(i == accesoryIndex)
                accesoryObjects[i].SetActive(true);
            else
                accesoryObjects[i].SetActive(false);
        }
    } 

    /// <summary>
    /// Range with int arguments excludes the maximum, so each roll is 0 to Length - 1. An empty
    /// array yields 0, and Load then has no object to show for that slot.
    /// </summary>
    void Randomize()
    {
        hairIndex = UnityEngine.Random.Range(0, hairObjects.Length);
        upperBodyIndex = UnityEngine.Random.Range(0, upperBodyObjects.Length);
        lowerBodyIndex = UnityEngine.Random.Range(0, lowerBodyObjects.Length);
        extraUpperBodyIndex = UnityEngine.Random.Range(0, extraUpperBodyObjects.Length);
        accesoryIndex = UnityEngine.Random.Range(0, accesoryObjects.Length);

        Load(hairIndex, upperBodyIndex, lowerBodyIndex, extraUpperBodyIndex, accesoryIndex);

        // The string is joined with underscores in the same order that LoadWithSeed reads it back.
        if(save)
        {
            SaveGame.Save<string>("Seed_" + mySeed, hairIndex.ToString() + "_" + upperBodyIndex.ToString() + "_" + lowerBodyIndex + "_" + extraUpperBodyIndex + "_" + accesoryIndex);
        }
    }

    /// <summary>
    /// The Command runs on the server copy of this object, and its ClientRpc calls Load on every
    /// client, the sender included.
    /// </summary>
    public void Send()
    {
        CmdSend(hairIndex, upperBodyIndex, lowerBodyIndex, extraUpperBodyIndex, accesoryIndex);
    }

    [Command]
    void CmdSend(int hairIndex, int upperBodyIndex, int lowerBodyIndex, int extraUpperBodyIndex, int accesoryIndex)
    {
        RpcSend(hairIndex, upperBodyIndex, lowerBodyIndex, extraUpperBodyIndex, accesoryIndex);
    }

    [ClientRpc]
    void RpcSend(int hairIndex, int upperBodyIndex, int lowerBodyIndex, int extraUpperBodyIndex, int accesoryIndex)
    {
        Load(hairIndex, upperBodyIndex, lowerBodyIndex, extraUpperBodyIndex, accesoryIndex);
    }

    /// <summary>
    /// Uses the same Command-then-ClientRpc route, but each client looks up the object by network
    /// id and passes gender and the indices to its VehiclePlayer.
    /// </summary>
    public void SendToVehiclePlayer(NetworkInstanceId id)
    {
        CmdSendToVehiclePlayer(id, gender, hairIndex, upperBodyIndex, lowerBodyIndex, extraUpperBodyIndex, accesoryIndex);
    }

    [Command]
    void CmdSendToVehiclePlayer(NetworkInstanceId id, int gender, int hairIndex, int upperBodyIndex, int lowerBodyIndex, int extraUpperBodyIndex, int accesoryIndex)
    {
        RpcSendToVehiclePlayer(id, gender, hairIndex, upperBodyIndex, lowerBodyIndex, extraUpperBodyIndex, accesoryIndex);
    }

    [ClientRpc]
    void RpcSendToVehiclePlayer(NetworkInstanceId id, int gender, int hairIndex, int upperBodyIndex, int lowerBodyIndex, int extraUpperBodyIndex, int accesoryIndex)
    {
        GameObject obj = ClientScene.FindLocalObject(id);
        // A client that has no local object for the id skips the call.
        if(obj != null)
            obj.GetComponent<VehiclePlayer>().LoadPlayer(gender, hairIndex, upperBodyIndex, lowerBodyIndex, extraUpperBodyIndex, accesoryIndex);
    }

    /// <summary>
    /// Routes through the server so that every client deactivates its own copy of the VehiclePlayer
    /// with this id.
    /// </summary>
    public void DeactiveVehiclePlayer(NetworkInstanceId id)
    {
        CmdDeactiveVehiclePlayer(id);
    }

    [Command]
    void CmdDeactiveVehiclePlayer(NetworkInstanceId id)
    {
        RpcDeactiveVehiclePlayer(id);
    }

    [ClientRpc]
    void RpcDeactiveVehiclePlayer(NetworkInstanceId id)
    {
        GameObject obj = ClientScene.FindLocalObject(id);
        if(obj != null)
            obj.GetComponent<VehiclePlayer>().Deactivate();
    }
}

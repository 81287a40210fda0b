/*
 * Relays gameplay events between players over Unity's legacy networking (UNet) for fires, customer
 * ragdolls and colliders, TV links, staff roles and dismissal, traffic cars, sounds, crates, jobs,
 * vehicle purchases and repairs, extinguishers, shop statistics, hiring staff and price
 * multipliers. Most features follow one chain: a public method calls the CallCmd wrapper, the
 * [Command] runs on the server, and the server calls the CallRpc wrapper so the [ClientRpc] runs
 * on every client, the host included. Networked objects are passed as NetworkInstanceId and looked
 * up on each machine with ClientScene.FindLocalObject; an id with no local object is skipped.
 * Staff hiring and dismissal also keep a saved "NpcData" list of '='-separated entries in
 * SaveGame, and price multipliers are saved on the server under their own keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.Networking;
using Random = UnityEngine.Random;

public partial class NetworkPlayer : NetworkBehaviour
{
    #region Fire

    /// <summary>
    /// The index is checked against fireParticles on the server only; RpcDoFire indexes the array
    /// with no check of its own, so it relies on this guard to reject out-of-range values.
    /// </summary>
    [Command]
    void CmdDoFire(int index, bool state)
    {
        if (index < 0 || index >= FireManager.instance.fireParticles.Count())
            return;

        CallRpcDoFire(index, state);
    }

    [ClientRpc]
    void RpcDoFire(int index, bool state)
    {
        // Starting a fire plays its particles, enables its collider and always raises the "fire
        // started" alert, even if other fires are already burning.
        if (state)
        {
            FireManager.instance.fireParticles[index].Play(true);
            FireManager.instance.fireParticles[index].GetComponent<Collider>().enabled = true;
            NotificationController.instance.SendNotification(
                LocalizationManager.instance.GetLocalizedTextWithKey("Alert"),
                LocalizationManager.instance.GetLocalizedTextWithKey("Notification_FireStarted"));
        }
        else
        {
            FireManager.instance.fireParticles[index].Stop(true);
            FireManager.instance.fireParticles[index].GetComponent<Collider>().enabled = false;

            // The "fire stopped" notice is raised only when no particle system in fireParticles is
            // still playing, so it appears once every fire is out rather than once for each fire
            // put out.
            var canNotify = true;

            foreach (var particleSystem in FireManager.instance.fireParticles)
            {
                if (particleSystem.isPlaying)
                    canNotify = false;
            }

            if (canNotify)
                NotificationController.instance.SendNotification(
                    LocalizationManager.instance.GetLocalizedTextWithKey("StatusUpdate"),
                    LocalizationManager.instance.GetLocalizedTextWithKey("Notification_FireStopped"));
        }
    }

    #endregion

    #region Ragdoll

    /// <summary>
    /// Runs on the local player; the server rebroadcasts the new collider state so every client
    /// updates its copy of the Customer with this id.
    /// </summary>
    public void ChangeColliderState(NetworkInstanceId id, bool newState)
    {
        CallCmdChangeColliderState(id, newState);
    }

    [Command]
    private void CmdChangeColliderState(NetworkInstanceId id, bool newState)
    {
        CallRpcChangeColliderState(id, newState);
    }

    [ClientRpc]
    private void RpcChangeColliderState(NetworkInstanceId id, bool newState)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<Customer>().ChangeColliderState(newState);
        }
    }

    /// <summary>
    /// Asks the server to put the Customer with this id into ragdoll, and each client then calls
    /// OnRagdoll on its own copy.
    /// </summary>
    public void DoRagdoll(NetworkInstanceId id)
    {
        CallCmdDoRagdoll(id);
    }

    [Command]
    void CmdDoRagdoll(NetworkInstanceId id)
    {
        CallRpcDoRagdoll(id);
    }

    [ClientRpc]
    void RpcDoRagdoll(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<Customer>().OnRagdoll();
        }
    }

    #endregion

    #region TV

    /// <summary>
    /// Broadcasts a new TV URL; each client applies it with OnChangeUrl on its local Buy_TV for
    /// that id.
    /// </summary>
    public void OnTvUrlChanged(NetworkInstanceId id, string url)
    {
        CallCmdOnTvUrlChanged(id, url);
    }

    [Command]
    private void CmdOnTvUrlChanged(NetworkInstanceId id, string url)
    {
        CallRpcOnTvUrlChanged(id, url);
    }

    [ClientRpc]
    private void RpcOnTvUrlChanged(NetworkInstanceId id, string url)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<Buy_TV>().OnChangeUrl(url, false);
        }
    }
    #endregion

    #region AI Role Change

    /// <summary>
    /// Each role change toggles one task flag on a staff character. The server reads the current
    /// flag and broadcasts its negation, so two quick calls flip it back again.
    /// </summary>
    public void ChangeAiFuelRole(NetworkInstanceId id)
    {
        CallCmdChangeAiFuelRole(id);
    }

    [Command]
    private void CmdChangeAiFuelRole(NetworkInstanceId id)
    {
        // Resolved on the server; if the character lacks the canFuel ability, no RPC is sent and
        // nothing changes.
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            if (go.GetComponent<ControllableCharacter>().canFuel)
                CallRpcChangeAiFuelRole(id, !go.GetComponent<ControllableCharacter>().doFuel);
        }
    }

    [ClientRpc]
    private void RpcChangeAiFuelRole(NetworkInstanceId id, bool newState)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            // Every client, the host included, writes the value the server decided, so all copies
            // end up with the same doFuel flag.
            go.GetComponent<ControllableCharacter>().doFuel = newState;
        }

        // The manager board is refreshed wherever it exists, even if the object was not found, so
        // the shown roles follow the new flags.
        if (ManagerBoard.instance)
        {
            ManagerBoard.instance.Reload();
        }
    }

    public void ChangeAiWashRole(NetworkInstanceId id)
    {
        CallCmdChangeAiWashRole(id);
    }

    [Command]
    private void CmdChangeAiWashRole(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            // Same toggle as the fuel role, gated on canWash and flipping doWash.
            if (go.GetComponent<ControllableCharacter>().canWash)
                CallRpcChangeAiWashRole(id, !go.GetComponent<ControllableCharacter>().doWash);
        }
    }

    [ClientRpc]
    private void RpcChangeAiWashRole(NetworkInstanceId id, bool newState)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<ControllableCharacter>().doWash = newState;
        }

        if (ManagerBoard.instance)
        {
            ManagerBoard.instance.Reload();
        }
    }

    public void ChangeAiLiftRole(NetworkInstanceId id)
    {
        CallCmdChangeAiLiftRole(id);
    }

    [Command]
    private void CmdChangeAiLiftRole(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            // Gated on canLift; the lift flags are the ones that hiring sets from the "repair"
            // ability.
            if (go.GetComponent<ControllableCharacter>().canLift)
                CallRpcChangeAiLiftRole(id, !go.GetComponent<ControllableCharacter>().doLift);
        }
    }

    [ClientRpc]
    private void RpcChangeAiLiftRole(NetworkInstanceId id, bool newState)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<ControllableCharacter>().doLift = newState;
        }

        if (ManagerBoard.instance)
        {
            ManagerBoard.instance.Reload();
        }
    }

    public void ChangeAiMarketRole(NetworkInstanceId id)
    {
        CallCmdChangeAiMarketRole(id);
    }

    [Command]
    private void CmdChangeAiMarketRole(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            // Gated on canMarket and flipping doMarket.
            if (go.GetComponent<ControllableCharacter>().canMarket)
                CallRpcChangeAiMarketRole(id, !go.GetComponent<ControllableCharacter>().doMarket);
        }
    }

    [ClientRpc]
    private void RpcChangeAiMarketRole(NetworkInstanceId id, bool newState)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<ControllableCharacter>().doMarket = newState;
        }

        if (ManagerBoard.instance)
        {
            ManagerBoard.instance.Reload();
        }
    }

    #endregion AI Role Change

    #region Market

    /// <summary>
    /// Firing an employee marks the character as fired everywhere, while only the server edits the
    /// save data and destroys the object.
    /// </summary>
    public void FireEmployee(NetworkInstanceId id)
    {
        CallCmdFireEmployee(id);
    }

    [Command]
    private void CmdFireEmployee(NetworkInstanceId id)
    {
        CallRpcFireEmployee(id);
    }

    [ClientRpc]
    private void RpcFireEmployee(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            // isFired is set on every client's copy first, so clients mark the character even
            // before the server's destroy reaches them.
            go.GetComponent<ControllableCharacter>().isFired = true;
            if (isServer)
            {
                // An empty list is used when nothing has been saved yet, so the save below still
                // writes a valid (possibly empty) list.
                var npcData = new List<string>();

                if (SaveGame.Exists("NpcData"))
                    npcData = SaveGame.Load<List<string>>("NpcData");

                for (int i = 0; i < npcData.Count; i++)
                {
                    // Entries have the form
                    // prefab=name=seed=canFuel=canMarket=canWash=canRepair=payout, so field [1] is
                    // the name. The loop removes only the first entry whose name matches and then
                    // stops, so a second employee with the same name keeps its entry.
                    if (npcData[i].Split('=')[1] == go.GetComponent<ControllableCharacter>().myName)
                    {
                        npcData.RemoveAt(i);
                        break;
                    }
                }

                SaveGame.Save<List<string>>("NpcData", npcData);
                // The entry is removed and saved before NetworkServer.Destroy, which removes the
                // object on all clients.
                NetworkServer.Destroy(go);
            }

            if (ManagerBoard.instance)
            {
                ManagerBoard.instance.Reload();
            }
        }
    }


    #endregion Market

    #region Traffic Car

    /// <summary>
    /// Carries a traffic car's wheel update and enabled state from the local player to the other
    /// clients.
    /// </summary>
    public void SendTrafficCarWheelPositionAndRotation(NetworkInstanceId id, bool state, int rotateIndex)
    {
        CallCmdSendTrafficCarWheelPositionAndRotation(id, state, rotateIndex);
    }

    [Command]
    private void CmdSendTrafficCarWheelPositionAndRotation(NetworkInstanceId id, bool state, int rotateIndex)
    {
        CallRpcSendTrafficCarWheelPositionAndRotation(id, state, rotateIndex);
    }

    [ClientRpc]
    private void RpcSendTrafficCarWheelPositionAndRotation(NetworkInstanceId id, bool state, int rotateIndex)
    {
        // The host returns early and changes nothing, so only remote clients apply the wheel
        // update and toggle the TrafficCar component.
        if (isServer)
            return;

        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<TrafficCar>().UpdateWheelPositionAndRotation(state, rotateIndex);
            // The TrafficCar component is turned on or off together with the wheel update, using
            // the same state value.
            go.GetComponent<TrafficCar>().enabled = state;
        }
    }

    public void ChangeTrafficCarDoorState(NetworkInstanceId id)
    {
        CallCmdChangeTrafficCarDoorState(id);
    }

    [Command]
    void CmdChangeTrafficCarDoorState(NetworkInstanceId id)
    {
        CallRpcChangeTrafficCarDoorState(id);
    }

    [ClientRpc]
    private void RpcChangeTrafficCarDoorState(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            // The door coroutine is started on GameManager rather than on the TrafficCar, so it
            // keeps running when the RPC above disables that component.
            GameManager.instance.StartCoroutine(go.GetComponent<TrafficCar>().ChangeDoorState());
        }
    }

    #endregion Traffic Car

    #region Sound

    /// <summary>
    /// Plays a sound of the given type at pos on every client, the sender included, through each
    /// client's SoundManager.
    /// </summary>
    public void PlaySoundOnEveryone(SoundType type, Vector3 pos)
    {
        CallCmdPlaySoundOnEveryone(type, pos);
    }

    [Command]
    void CmdPlaySoundOnEveryone(SoundType type, Vector3 pos)
    {
        CallRpcPlaySoundOnEveryone(type, pos);
    }

    [ClientRpc]
    void RpcPlaySoundOnEveryone(SoundType type, Vector3 pos)
    {
        SoundManager.instance.PlaySoundOnNetwork(type, pos);
    }

    #endregion Sound

    #region CrashCrate

    /// <summary>
    /// Asks every client to break its copy of the crate with this id.
    /// </summary>
    public void CrashCrate(NetworkInstanceId id)
    {
        CallCmdCrashCrate(id);
    }

    [Command]
    private void CmdCrashCrate(NetworkInstanceId id)
    {
        CallRpcCrashCrate(id);
    }

    [ClientRpc]
    private void RpcCrashCrate(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<ArionDigital.CrashCrate>().Crash();
        }
    }

    #endregion CrashCrate

    #region Job truck

    /// <summary>
    /// Calls the RPC directly with no command step, so this method must be invoked on the server to
    /// reach the clients.
    /// </summary>
    public void OnGasTruckReachedToDepo()
    {
        CallRpcOnGasTruckReachedToDepo();
    }

    [ClientRpc]
    private void RpcOnGasTruckReachedToDepo()
    {
        FuelTruck.instance.OnReachedToDepo();
    }

    #endregion Job truck

    #region Vehicle Wheel And Suspension

    /// <summary>
    /// Marks the vehicle as repaired on every client and then runs its wheel-set handler, which
    /// sees partRepaired already set to true.
    /// </summary>
    public void OnVehicleRepaired(NetworkInstanceId id)
    {
        CallCmdOnVehicleRepaired(id);
    }

    [Command]
    private void CmdOnVehicleRepaired(NetworkInstanceId id)
    {
        CallRpcOnVehicleRepaired(id);
    }

    [ClientRpc]
    void RpcOnVehicleRepaired(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<Vehicle>().partRepaired = true;
            go.GetComponent<Vehicle>().OnWheelSetted();
        }
    }

    #endregion Vehicle Wheel And Suspension

    #region Buy Vehicle

    /// <summary>
    /// Purchases are relayed as-is: each client runs OnBuy on its own BuyVehicle for this id, with
    /// no check on the server.
    /// </summary>
    public void TryToBuyVehicle(NetworkInstanceId id)
    {
        CallCmdTryToBuyVehicle(id);
    }

    [Command]
    void CmdTryToBuyVehicle(NetworkInstanceId id)
    {
        CallRpcTryToBuyVehicle(id);
    }

    [ClientRpc]
    private void RpcTryToBuyVehicle(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<BuyVehicle>().OnBuy();
        }
    }

    #endregion Buy Vehicle

    #region Fire Extinguisher

    /// <summary>
    /// Switches the extinguisher effect of this player's object on or off for everyone.
    /// </summary>
    public void OnExtinguisherStateChanged(bool newState)
    {
        CallCmdOnExtinguisherStateChanged(newState);
    }

    [Command]
    private void CmdOnExtinguisherStateChanged(bool newState)
    {
        CallRpcOnExtinguisherStateChanged(newState);
    }

    [ClientRpc]
    private void RpcOnExtinguisherStateChanged(bool newState)
    {
        // The RPC runs on this NetworkPlayer's instance on each client, so GetComponent reads the
        // Equipment of the player who used the extinguisher, not the local player.
        if (newState)
        {
            GetComponent<Equipment>().fireExtinguisherParticle.Play(true);
        }
        else
        {
            GetComponent<Equipment>().fireExtinguisherParticle.Stop(true);
        }
    }

    #endregion

    #region SendMarketDataToEveryone

    /// <summary>
    /// Sends the server's shop totals and stock counts as one RPC, overwriting the GameManager
    /// fields on every client. It skips the command step, so it must be called on the server.
    /// </summary>
    public void SendMarketDataToEveryone()
    {
        CallRpcSendMarketDataToEveryone(GameManager.instance.totelOrderAmount, GameManager.instance.totalSellAmount,
            GameManager.instance.totalEarnAmount, GameManager.instance.totalProfitAmount,
            GameManager.instance.inMarketSnackCount, GameManager.instance.inMarketSodaCount,
            GameManager.instance.inMarketIceCreamCount, GameManager.instance.inMarketBeerCount,
            GameManager.instance.inMarketCigaretteCount, GameManager.instance.inMarketSardineCount);
    }

    [ClientRpc]
    void RpcSendMarketDataToEveryone(int totelOrderAmount, int totalSellAmount, float totalEarnAmount,
        float totalProfitAmount, int inMarketSnackCount, int inMarketSodaCount, int inMarketIceCreamCount,
        int inMarketBeerCount, int inMarketCigaretteCount, int inMarketSardineCount)
    {
        GameManager.instance.totelOrderAmount = totelOrderAmount;
        GameManager.instance.totalSellAmount = totalSellAmount;
        GameManager.instance.totalEarnAmount = totalEarnAmount;
        GameManager.instance.totalProfitAmount = totalProfitAmount;
        GameManager.instance.inMarketSnackCount = inMarketSnackCount;
        GameManager.instance.inMarketSodaCount = inMarketSodaCount;
        GameManager.instance.inMarketIceCreamCount = inMarketIceCreamCount;
        GameManager.instance.inMarketBeerCount = inMarketBeerCount;
        GameManager.instance.inMarketCigaretteCount = inMarketCigaretteCount;
        GameManager.instance.inMarketSardineCount = inMarketSardineCount;
    }

    #endregion

    #region Buy NPC

    /// <summary>
    /// Hires a random employee from the current newspaper offer; when save is true the server also
    /// records the hire in NpcData.
    /// </summary>
    public void BuyNPC(bool save)
    {
        CallCmdBuyNPC(save);
    }

    /// <summary>
    /// Respawns an employee from the fields of one saved NpcData entry, passed as strings in the
    /// same order they were saved.
    /// </summary>
    public void BuyNPC(string prefabName, string npcName, string seed, string canFuelString,
        string canMarketString, string canWashString, string canRepairString,
        string payoutPerDayString)
    {
        CallCmdBuyNPCWithNames(prefabName, npcName, seed, canFuelString, canMarketString, canWashString, canRepairString,
            payoutPerDayString);
    }

    [Command]
    void CmdBuyNPC(bool save)
    {
        // The newspaper offer is read from the server's GameManager, so the hire uses the server's
        // offer and pay whatever the caller's client shows.
        bool canFuel = GameManager.instance.currentNewspaperEmployeeCanFuel;
        bool canMarket = GameManager.instance.currentNewspaperEmployeeCanMarket;
        bool canWash = GameManager.instance.currentNewspaperEmployeeCanWash;
        bool canRepair = GameManager.instance.currentNewspaperEmployeeCanRepair;
        // Random.Range with int bounds excludes the upper bound, so any prefab can be picked and
        // none out of range. The same rule holds for the name and seed picks below.
        var npcPrefab = SteamNetworkManager.Instance.npcPrefabs[Random.Range(0, SteamNetworkManager.Instance.npcPrefabs.Length)];
        // A prefab whose name contains "NPC_1" takes its name from womanNames; any other prefab
        // takes it from names.
        var npcName = npcPrefab.name.Contains("NPC_1")
            ? npcPrefab.GetComponent<ControllableCharacter>().womanNames[
                Random.Range(0, npcPrefab.GetComponent<ControllableCharacter>().womanNames.Length)]
            : npcPrefab.GetComponent<ControllableCharacter>().names[
                Random.Range(0, npcPrefab.GetComponent<ControllableCharacter>().names.Length)];
        var npc = Instantiate(npcPrefab, GameManager.instance.aiSpawnPosition.transform.position, Quaternion.identity);
        // The name is written through NetworkmyName before Spawn so it is set when the object is
        // first sent to clients, and written again once the object is spawned.
        npc.GetComponent<ControllableCharacter>().NetworkmyName = npcName;
        NetworkServer.Spawn(npc);
        npc.GetComponent<ControllableCharacter>().NetworkmyName = npcName;
        // The seed is drawn from 0 to 999999 and is stored both on the character's
        // CustomizableCharacter and in the save entry, so the reload path can recreate the same
        // look.
        int randomSeed = Random.Range(0, 1000000);
        npc.GetComponent<ControllableCharacter>().GetComponentInChildren<CustomizableCharacter>().mySeed =
            randomSeed.ToString();
        npc.GetComponent<ControllableCharacter>().GetComponentInChildren<CustomizableCharacter>().save = true;
        npc.GetComponent<ControllableCharacter>().canFuel = canFuel;
        npc.GetComponent<ControllableCharacter>().canMarket = canMarket;
        npc.GetComponent<ControllableCharacter>().canWash = canWash;
        // The "repair" ability maps to the lift flags, and every do-flag starts equal to its
        // ability, so a new employee begins doing every task it can.
        npc.GetComponent<ControllableCharacter>().canLift = canRepair;
        npc.GetComponent<ControllableCharacter>().doFuel = canFuel;
        npc.GetComponent<ControllableCharacter>().doMarket = canMarket;
        npc.GetComponent<ControllableCharacter>().doWash = canWash;
        npc.GetComponent<ControllableCharacter>().doLift = canRepair;
        npc.GetComponent<ControllableCharacter>().payoutPerDay = GameManager.instance.payoutPerDay;

        // All clients refresh the newspaper once a hire is made, whether or not it is saved.
        CallRpcBuyNpc();

        if (save)
        {
            var npcData = new List<string>();

            if (SaveGame.Exists("NpcData"))
                npcData = SaveGame.Load<List<string>>("NpcData");

            // Booleans are written with bool's ToString as "True" or "False", which bool.TryParse
            // reads back on reload. The name sits in field [1], where RpcFireEmployee looks for
            // it.
            npcData.Add(npcPrefab.name + "=" + npcName + "=" + randomSeed + "=" + canFuel + "=" + canMarket +
                        "=" + canWash + "=" + canRepair + "=" + GameManager.instance.payoutPerDay);
            SaveGame.Save<List<string>>("NpcData", npcData);
        }
    }

    [ClientRpc]
    void RpcBuyNpc()
    {
        if (DayAndNightControl.instance)
        {
            DayAndNightControl.instance.UpdateNewspaper();
        }
    }

    /// <summary>
    /// The reload path writes nothing to NpcData and sends no newspaper RPC, so spawning from saved
    /// entries leaves the saved list unchanged.
    /// </summary>
    [Command]
    void CmdBuyNPCWithNames(string prefabName, string npcName, string seed, string canFuelString,
        string canMarketString, string canWashString, string canRepairString,
        string payoutPerDayString)
    {
        bool canFuel = true;
        // bool.TryParse always writes its out value, so a string that fails to parse gives false,
        // not the true set just before. In the same way, a bad payout string gives 0, not 5.
        bool.TryParse(canFuelString, out canFuel);

        bool canMarket = true;
        bool.TryParse(canMarketString, out canMarket);

        bool canWash = true;
        bool.TryParse(canWashString, out canWash);

        bool canRepair = true;
        bool.TryParse(canRepairString, out canRepair);

        int payoutPerDay = 5;
        int.TryParse(payoutPerDayString, out payoutPerDay);

        // The first prefab is the fallback when no name matches; if several prefabs share the
        // name, the last one in the array is used.
        var npcPrefab = SteamNetworkManager.Instance.npcPrefabs[0];

        foreach (var prefab in SteamNetworkManager.Instance.npcPrefabs)
        {
            if (prefab.name == prefabName)
                npcPrefab = prefab;
        }

        var npc = Instantiate(npcPrefab, GameManager.instance.aiSpawnPosition.transform.position, Quaternion.identity);
        // Randomizing is turned off before the saved seed is loaded, so the character's look comes
        // from the seed.
        npc.GetComponent<ControllableCharacter>().GetComponentInChildren<CustomizableCharacter>().randomizeOnStart =
            false;
        npc.GetComponent<ControllableCharacter>().GetComponentInChildren<CustomizableCharacter>().LoadWithSeed(seed);

        npc.GetComponent<ControllableCharacter>().canFuel = canFuel;
        npc.GetComponent<ControllableCharacter>().canMarket = canMarket;
        npc.GetComponent<ControllableCharacter>().canWash = canWash;
        npc.GetComponent<ControllableCharacter>().canLift = canRepair;
        npc.GetComponent<ControllableCharacter>().doFuel = canFuel;
        npc.GetComponent<ControllableCharacter>().doMarket = canMarket;
        npc.GetComponent<ControllableCharacter>().doWash = canWash;
        npc.GetComponent<ControllableCharacter>().doLift = canRepair;
        npc.GetComponent<ControllableCharacter>().payoutPerDay = payoutPerDay;
        npc.GetComponent<ControllableCharacter>().NetworkmyName = npcName;
        NetworkServer.Spawn(npc);
        npc.GetComponent<ControllableCharacter>().NetworkmyName = npcName;
    }

    #endregion Buy NPC

    #region Cash Register Depo

    /// <summary>
    /// Passes a register item index through the server to every client, where CashRegister_Depo
    /// spawns that item locally.
    /// </summary>
    public void SpawnOnCashRegisterDepo(int index)
    {
        CallCmdSpawnOnCashRegisterDepo(index);
    }

    [Command]
    public void CmdSpawnOnCashRegisterDepo(int index)
    {
        CallRpcSpawnOnCashRegisterDepo(index);
    }

    [ClientRpc]
    public void RpcSpawnOnCashRegisterDepo(int index)
    {
        CashRegister_Depo.instance.SpawnItemOnRegister(index);
    }

    #endregion

    #region Jobs

    /// <summary>
    /// Sets or clears the thief flag on every client's copy of the Customer with this id.
    /// </summary>
    public void CustomerThiefState(NetworkInstanceId id, bool state)
    {
        CallCmdCustomerThiefState(id, state);
    }

    [Command]
    public void CmdCustomerThiefState(NetworkInstanceId id, bool state)
    {
        CallRpcCustomerThiefState(id, state);
    }

    [ClientRpc]
    public void RpcCustomerThiefState(NetworkInstanceId id, bool state)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<Customer>().isThief = state;
        }
    }

    /// <summary>
    /// Only the job's type is sent over the network, and the server looks up its own job definition
    /// by type.
    /// </summary>
    public void SpawnJob(Job job, string text)
    {
        CallCmdSpawnJob(job.jobType, text);
    }

    [Command]
    void CmdSpawnJob(JobType type, string text)
    {
        // If the server has no job for this type, nothing is spawned and no client is told.
        var job = JobsManager.instance.GetJob(type);

        if (job != null)
        {
            var prefab = Instantiate(job.spawnableObjects[Random.Range(0, job.spawnableObjects.Length)]);
            // The object and its position are each picked at random from the job's arrays. Both
            // arrays must be non-empty, or the index is out of range.
            prefab.transform.position = job.spawnablePositions[Random.Range(0, job.spawnablePositions.Length)].position;
            NetworkServer.Spawn(prefab);
            // The Job_Npc found in the spawned hierarchy is spawned on its own, so clients also
            // receive that object.
            NetworkServer.Spawn(prefab.GetComponentInChildren<Job_Npc>().gameObject);
            CallRpcSpawnJob(type, text, prefab.transform.position);
        }
    }

    [ClientRpc]
    void RpcSpawnJob(JobType type, string text, Vector3 position)
    {
        var job = JobsManager.instance.GetJob(type);

        // Every client records the job as current, and the position passed in is where the server
        // placed it.
        JobsManager.instance.currentJob = job;

        NotificationController.instance.SendNotification("New Job", "Location Added to Map, Details Added to Phone",
            7);
        // The job is added to the phone of the local player held by GameManager, not of this
        // NetworkPlayer, so each player's own phone gets the entry.
        GameManager.instance.networkPlayer.smartphone.AddJob(text, position);
    }

    #endregion

    #region Market Order

    /// <summary>
    /// Each price multiplier follows the same path: the server broadcasts the value, every client
    /// stores it in GameManager, and the server saves it under its own key so it survives restarts.
    /// </summary>
    public void OnChangeFuelPriceMultiplier(float newAmount)
    {
        CallCmdOnChangeFuelPriceMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeFuelPriceMultiplier(float newAmount)
    {
        CallRpcOnChangeFuelPriceMultiplier(newAmount);
        SaveGame.Save<float>("fuelPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeFuelPriceMultiplier(float newAmount)
    {
        GameManager.instance.fuelPriceMultiplier = newAmount;
        // The shown fuel price is 0.75 times the multiplier with two decimals; for example, a
        // multiplier of 1.2 shows "0.90$".
        GameManager.instance.fuelPriceText.text = (0.75f * newAmount).ToString("F2") + "$";
    }

    /// <summary>
    /// Soda, and each multiplier below, only stores the value on clients without updating any text
    /// here.
    /// </summary>
    public void OnChangeSodaPriceMultiplier(float newAmount)
    {
        CallCmdOnChangeSodaPriceMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeSodaPriceMultiplier(float newAmount)
    {
        CallRpcOnChangeSodaPriceMultiplier(newAmount);
        SaveGame.Save<float>("sodaPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeSodaPriceMultiplier(float newAmount)
    {
        GameManager.instance.sodaPriceMultiplier = newAmount;
    }

    public void OnChangeIceCreamMultiplier(float newAmount)
    {
        CallCmdOnChangeIceCreamMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeIceCreamMultiplier(float newAmount)
    {
        CallRpcOnChangeIceCreamMultiplier(newAmount);
        SaveGame.Save<float>("iceCreamPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeIceCreamMultiplier(float newAmount)
    {
        GameManager.instance.iceCreamPriceMultiplier = newAmount;
    }

    public void OnChangeSnackMultiplier(float newAmount)
    {
        CallCmdOnChangeSnackMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeSnackMultiplier(float newAmount)
    {
        CallRpcOnChangeSnackMultiplier(newAmount);
        SaveGame.Save<float>("snackPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeSnackMultiplier(float newAmount)
    {
        GameManager.instance.snackPriceMultiplier = newAmount;
    }

    public void OnChangeCarWashMultiplier(float newAmount)
    {
        CallCmdOnChangeCarWashMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeCarWashMultiplier(float newAmount)
    {
        CallRpcOnChangeCarWashMultiplier(newAmount);
        // Saved under "carWashPriceMultiplier"; each multiplier uses its own key, and the server
        // is the only one to save.
        SaveGame.Save<float>("carWashPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeCarWashMultiplier(float newAmount)
    {
        GameManager.instance.carWashPriceMultiplier = newAmount;
    }

    public void OnChangeWheelPumpMultiplier(float newAmount)
    {
        CallCmdOnChangeWheelPumpMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeWheelPumpMultiplier(float newAmount)
    {
        CallRpcOnChangeWheelPumpMultiplier(newAmount);
        SaveGame.Save<float>("wheelPumpPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeWheelPumpMultiplier(float newAmount)
    {
        GameManager.instance.wheelPumpPriceMultiplier = newAmount;
    }

    public void OnChangeCigaretteMultiplier(float newAmount)
    {
        CallCmdOnChangeCigaretteMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeCigaretteMultiplier(float newAmount)
    {
        CallRpcOnChangeCigaretteMultiplier(newAmount);
        SaveGame.Save<float>("cigarettePriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeCigaretteMultiplier(float newAmount)
    {
        GameManager.instance.cigarettePriceMultiplier = newAmount;
    }

    public void OnChangeBeerMultiplier(float newAmount)
    {
        CallCmdOnChangeBeerMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeBeerMultiplier(float newAmount)
    {
        CallRpcOnChangeBeerMultiplier(newAmount);
        SaveGame.Save<float>("beerPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeBeerMultiplier(float newAmount)
    {
        GameManager.instance.beerPriceMultiplier = newAmount;
    }

    /// <summary>
    /// The last multiplier follows the same broadcast-then-save order as the others.
    /// </summary>
    public void OnChangeSardineMultiplier(float newAmount)
    {
        CallCmdOnChangeSardineMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeSardineMultiplier(float newAmount)
    {
        CallRpcOnChangeSardineMultiplier(newAmount);
        SaveGame.Save<float>("sardinePriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeSardineMultiplier(float newAmount)
    {
        GameManager.instance.sardinePriceMultiplier = newAmount;
    }
    #endregion
}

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

    [Command]
    void CmdDoFire(int index, bool state)
    {
        if (index < 0 || index >= FireManager.instance.fireParticles.Count())
            return;

        RpcDoFire(index, state);
    }

    [ClientRpc]
    void RpcDoFire(int index, bool state)
    {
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

    public void ChangeColliderState(NetworkInstanceId id, bool newState)
    {
        CmdChangeColliderState(id, newState);
    }

    [Command]
    private void CmdChangeColliderState(NetworkInstanceId id, bool newState)
    {
        RpcChangeColliderState(id, newState);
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

    public void DoRagdoll(NetworkInstanceId id)
    {
        CmdDoRagdoll(id);
    }

    [Command]
    void CmdDoRagdoll(NetworkInstanceId id)
    {
        RpcDoRagdoll(id);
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

    public void OnTvUrlChanged(NetworkInstanceId id, string url)
    {
        CmdOnTvUrlChanged(id, url);
    }

    [Command]
    private void CmdOnTvUrlChanged(NetworkInstanceId id, string url)
    {
        RpcOnTvUrlChanged(id, url);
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

    public void ChangeAiFuelRole(NetworkInstanceId id)
    {
        CmdChangeAiFuelRole(id);
    }

    [Command]
    private void CmdChangeAiFuelRole(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            if (go.GetComponent<ControllableCharacter>().canFuel)
                RpcChangeAiFuelRole(id, !go.GetComponent<ControllableCharacter>().doFuel);
        }
    }

    [ClientRpc]
    private void RpcChangeAiFuelRole(NetworkInstanceId id, bool newState)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<ControllableCharacter>().doFuel = newState;
        }

        if (ManagerBoard.instance)
        {
            ManagerBoard.instance.Reload();
        }
    }

    public void ChangeAiWashRole(NetworkInstanceId id)
    {
        CmdChangeAiWashRole(id);
    }

    [Command]
    private void CmdChangeAiWashRole(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            if (go.GetComponent<ControllableCharacter>().canWash)
                RpcChangeAiWashRole(id, !go.GetComponent<ControllableCharacter>().doWash);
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
        CmdChangeAiLiftRole(id);
    }

    [Command]
    private void CmdChangeAiLiftRole(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            if (go.GetComponent<ControllableCharacter>().canLift)
                RpcChangeAiLiftRole(id, !go.GetComponent<ControllableCharacter>().doLift);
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
        CmdChangeAiMarketRole(id);
    }

    [Command]
    private void CmdChangeAiMarketRole(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            if (go.GetComponent<ControllableCharacter>().canMarket)
                RpcChangeAiMarketRole(id, !go.GetComponent<ControllableCharacter>().doMarket);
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

    public void FireEmployee(NetworkInstanceId id)
    {
        CmdFireEmployee(id);
    }

    [Command]
    private void CmdFireEmployee(NetworkInstanceId id)
    {
        RpcFireEmployee(id);
    }

    [ClientRpc]
    private void RpcFireEmployee(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<ControllableCharacter>().isFired = true;
            if (isServer)
            {
                var npcData = new List<string>();

                if (SaveGame.Exists("NpcData"))
                    npcData = SaveGame.Load<List<string>>("NpcData");

                for (int i = 0; i < npcData.Count; i++)
                {
                    if (npcData[i].Split('=')[1] == go.GetComponent<ControllableCharacter>().myName)
                    {
                        npcData.RemoveAt(i);
                        break;
                    }
                }

                SaveGame.Save<List<string>>("NpcData", npcData);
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

    public void SendTrafficCarWheelPositionAndRotation(NetworkInstanceId id, bool state, int rotateIndex)
    {
        CmdSendTrafficCarWheelPositionAndRotation(id, state, rotateIndex);
    }

    [Command]
    private void CmdSendTrafficCarWheelPositionAndRotation(NetworkInstanceId id, bool state, int rotateIndex)
    {
        RpcSendTrafficCarWheelPositionAndRotation(id, state, rotateIndex);
    }

    [ClientRpc]
    private void RpcSendTrafficCarWheelPositionAndRotation(NetworkInstanceId id, bool state, int rotateIndex)
    {
        if (isServer)
            return;

        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            go.GetComponent<TrafficCar>().UpdateWheelPositionAndRotation(state, rotateIndex);
            go.GetComponent<TrafficCar>().enabled = state;
        }
    }

    public void ChangeTrafficCarDoorState(NetworkInstanceId id)
    {
        CmdChangeTrafficCarDoorState(id);
    }

    [Command]
    void CmdChangeTrafficCarDoorState(NetworkInstanceId id)
    {
        RpcChangeTrafficCarDoorState(id);
    }

    [ClientRpc]
    private void RpcChangeTrafficCarDoorState(NetworkInstanceId id)
    {
        var go = ClientScene.FindLocalObject(id);
        if (go)
        {
            GameManager.instance.StartCoroutine(go.GetComponent<TrafficCar>().ChangeDoorState());
        }
    }

    #endregion Traffic Car

    #region Sound

    public void PlaySoundOnEveryone(SoundType type, Vector3 pos)
    {
        CmdPlaySoundOnEveryone(type, pos);
    }

    [Command]
    void CmdPlaySoundOnEveryone(SoundType type, Vector3 pos)
    {
        RpcPlaySoundOnEveryone(type, pos);
    }

    [ClientRpc]
    void RpcPlaySoundOnEveryone(SoundType type, Vector3 pos)
    {
        SoundManager.instance.PlaySoundOnNetwork(type, pos);
    }

    #endregion Sound

    #region CrashCrate

    public void CrashCrate(NetworkInstanceId id)
    {
        CmdCrashCrate(id);
    }

    [Command]
    private void CmdCrashCrate(NetworkInstanceId id)
    {
        RpcCrashCrate(id);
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

    public void OnGasTruckReachedToDepo()
    {
        RpcOnGasTruckReachedToDepo();
    }

    [ClientRpc]
    private void RpcOnGasTruckReachedToDepo()
    {
        FuelTruck.instance.OnReachedToDepo();
    }

    #endregion Job truck

    #region Vehicle Wheel And Suspension

    public void OnVehicleRepaired(NetworkInstanceId id)
    {
        CmdOnVehicleRepaired(id);
    }

    [Command]
    private void CmdOnVehicleRepaired(NetworkInstanceId id)
    {
        RpcOnVehicleRepaired(id);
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

    public void TryToBuyVehicle(NetworkInstanceId id)
    {
        CmdTryToBuyVehicle(id);
    }

    [Command]
    void CmdTryToBuyVehicle(NetworkInstanceId id)
    {
        RpcTryToBuyVehicle(id);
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

    public void OnExtinguisherStateChanged(bool newState)
    {
        CmdOnExtinguisherStateChanged(newState);
    }

    [Command]
    private void CmdOnExtinguisherStateChanged(bool newState)
    {
        RpcOnExtinguisherStateChanged(newState);
    }

    [ClientRpc]
    private void RpcOnExtinguisherStateChanged(bool newState)
    {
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

    public void SendMarketDataToEveryone()
    {
        RpcSendMarketDataToEveryone(GameManager.instance.totelOrderAmount, GameManager.instance.totalSellAmount,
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

    public void BuyNPC(bool save)
    {
        CmdBuyNPC(save);
    }

    public void BuyNPC(string prefabName, string npcName, string seed, string canFuelString,
        string canMarketString, string canWashString, string canRepairString,
        string payoutPerDayString)
    {
        CmdBuyNPCWithNames(prefabName, npcName, seed, canFuelString, canMarketString, canWashString, canRepairString,
            payoutPerDayString);
    }

    [Command]
    void CmdBuyNPC(bool save)
    {
        bool canFuel = GameManager.instance.currentNewspaperEmployeeCanFuel;
        bool canMarket = GameManager.instance.currentNewspaperEmployeeCanMarket;
        bool canWash = GameManager.instance.currentNewspaperEmployeeCanWash;
        bool canRepair = GameManager.instance.currentNewspaperEmployeeCanRepair;
        var npcPrefab = SteamNetworkManager.Instance.npcPrefabs[Random.Range(0, SteamNetworkManager.Instance.npcPrefabs.Length)];
        var npcName = npcPrefab.name.Contains("NPC_1")
            ? npcPrefab.GetComponent<ControllableCharacter>().womanNames[
                Random.Range(0, npcPrefab.GetComponent<ControllableCharacter>().womanNames.Length)]
            : npcPrefab.GetComponent<ControllableCharacter>().names[
                Random.Range(0, npcPrefab.GetComponent<ControllableCharacter>().names.Length)];
        var npc = Instantiate(npcPrefab, GameManager.instance.aiSpawnPosition.transform.position, Quaternion.identity);
        npc.GetComponent<ControllableCharacter>().NetworkmyName = npcName;
        NetworkServer.Spawn(npc);
        npc.GetComponent<ControllableCharacter>().NetworkmyName = npcName;
        int randomSeed = Random.Range(0, 1000000);
        npc.GetComponent<ControllableCharacter>().GetComponentInChildren<CustomizableCharacter>().mySeed =
            randomSeed.ToString();
        npc.GetComponent<ControllableCharacter>().GetComponentInChildren<CustomizableCharacter>().save = true;
        npc.GetComponent<ControllableCharacter>().canFuel = canFuel;
        npc.GetComponent<ControllableCharacter>().canMarket = canMarket;
        npc.GetComponent<ControllableCharacter>().canWash = canWash;
        npc.GetComponent<ControllableCharacter>().canLift = canRepair;
        npc.GetComponent<ControllableCharacter>().doFuel = canFuel;
        npc.GetComponent<ControllableCharacter>().doMarket = canMarket;
        npc.GetComponent<ControllableCharacter>().doWash = canWash;
        npc.GetComponent<ControllableCharacter>().doLift = canRepair;
        npc.GetComponent<ControllableCharacter>().payoutPerDay = GameManager.instance.payoutPerDay;

        RpcBuyNpc();

        if (save)
        {
            var npcData = new List<string>();

            if (SaveGame.Exists("NpcData"))
                npcData = SaveGame.Load<List<string>>("NpcData");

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

    [Command]
    void CmdBuyNPCWithNames(string prefabName, string npcName, string seed, string canFuelString,
        string canMarketString, string canWashString, string canRepairString,
        string payoutPerDayString)
    {
        bool canFuel = true;
        bool.TryParse(canFuelString, out canFuel);

        bool canMarket = true;
        bool.TryParse(canMarketString, out canMarket);

        bool canWash = true;
        bool.TryParse(canWashString, out canWash);

        bool canRepair = true;
        bool.TryParse(canRepairString, out canRepair);

        int payoutPerDay = 5;
        int.TryParse(payoutPerDayString, out payoutPerDay);

        var npcPrefab = SteamNetworkManager.Instance.npcPrefabs[0];

        foreach (var prefab in SteamNetworkManager.Instance.npcPrefabs)
        {
            if (prefab.name == prefabName)
                npcPrefab = prefab;
        }

        var npc = Instantiate(npcPrefab, GameManager.instance.aiSpawnPosition.transform.position, Quaternion.identity);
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

    public void SpawnOnCashRegisterDepo(int index)
    {
        CmdSpawnOnCashRegisterDepo(index);
    }

    [Command]
    public void CmdSpawnOnCashRegisterDepo(int index)
    {
        RpcSpawnOnCashRegisterDepo(index);
    }

    [ClientRpc]
    public void RpcSpawnOnCashRegisterDepo(int index)
    {
        CashRegister_Depo.instance.SpawnItemOnRegister(index);
    }

    #endregion

    #region Jobs

    public void CustomerThiefState(NetworkInstanceId id, bool state)
    {
        CmdCustomerThiefState(id, state);
    }

    [Command]
    public void CmdCustomerThiefState(NetworkInstanceId id, bool state)
    {
        RpcCustomerThiefState(id, state);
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

    public void SpawnJob(Job job, string text)
    {
        CmdSpawnJob(job.jobType, text);
    }

    [Command]
    void CmdSpawnJob(JobType type, string text)
    {
        var job = JobsManager.instance.GetJob(type);

        if (job != null)
        {
            var prefab = Instantiate(job.spawnableObjects[Random.Range(0, job.spawnableObjects.Length)]);
            prefab.transform.position = job.spawnablePositions[Random.Range(0, job.spawnablePositions.Length)].position;
            NetworkServer.Spawn(prefab);
            NetworkServer.Spawn(prefab.GetComponentInChildren<Job_Npc>().gameObject);
            RpcSpawnJob(type, text, prefab.transform.position);
        }
    }

    [ClientRpc]
    void RpcSpawnJob(JobType type, string text, Vector3 position)
    {
        var job = JobsManager.instance.GetJob(type);

        JobsManager.instance.currentJob = job;

        NotificationController.instance.SendNotification("New Job", "Location Added to Map, Details Added to Phone",
            7);
        GameManager.instance.networkPlayer.smartphone.AddJob(text, position);
    }

    #endregion

    #region Market Order

    public void OnChangeFuelPriceMultiplier(float newAmount)
    {
        CmdOnChangeFuelPriceMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeFuelPriceMultiplier(float newAmount)
    {
        RpcOnChangeFuelPriceMultiplier(newAmount);
        SaveGame.Save<float>("fuelPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeFuelPriceMultiplier(float newAmount)
    {
        GameManager.instance.fuelPriceMultiplier = newAmount;
        GameManager.instance.fuelPriceText.text = (0.75f * newAmount).ToString("F2") + "$";
    }

    public void OnChangeSodaPriceMultiplier(float newAmount)
    {
        CmdOnChangeSodaPriceMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeSodaPriceMultiplier(float newAmount)
    {
        RpcOnChangeSodaPriceMultiplier(newAmount);
        SaveGame.Save<float>("sodaPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeSodaPriceMultiplier(float newAmount)
    {
        GameManager.instance.sodaPriceMultiplier = newAmount;
    }

    public void OnChangeIceCreamMultiplier(float newAmount)
    {
        CmdOnChangeIceCreamMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeIceCreamMultiplier(float newAmount)
    {
        RpcOnChangeIceCreamMultiplier(newAmount);
        SaveGame.Save<float>("iceCreamPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeIceCreamMultiplier(float newAmount)
    {
        GameManager.instance.iceCreamPriceMultiplier = newAmount;
    }

    public void OnChangeSnackMultiplier(float newAmount)
    {
        CmdOnChangeSnackMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeSnackMultiplier(float newAmount)
    {
        RpcOnChangeSnackMultiplier(newAmount);
        SaveGame.Save<float>("snackPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeSnackMultiplier(float newAmount)
    {
        GameManager.instance.snackPriceMultiplier = newAmount;
    }

    public void OnChangeCarWashMultiplier(float newAmount)
    {
        CmdOnChangeCarWashMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeCarWashMultiplier(float newAmount)
    {
        RpcOnChangeCarWashMultiplier(newAmount);
        SaveGame.Save<float>("carWashPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeCarWashMultiplier(float newAmount)
    {
        GameManager.instance.carWashPriceMultiplier = newAmount;
    }

    public void OnChangeWheelPumpMultiplier(float newAmount)
    {
        CmdOnChangeWheelPumpMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeWheelPumpMultiplier(float newAmount)
    {
        RpcOnChangeWheelPumpMultiplier(newAmount);
        SaveGame.Save<float>("wheelPumpPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeWheelPumpMultiplier(float newAmount)
    {
        GameManager.instance.wheelPumpPriceMultiplier = newAmount;
    }

    public void OnChangeCigaretteMultiplier(float newAmount)
    {
        CmdOnChangeCigaretteMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeCigaretteMultiplier(float newAmount)
    {
        RpcOnChangeCigaretteMultiplier(newAmount);
        SaveGame.Save<float>("cigarettePriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeCigaretteMultiplier(float newAmount)
    {
        GameManager.instance.cigarettePriceMultiplier = newAmount;
    }

    public void OnChangeBeerMultiplier(float newAmount)
    {
        CmdOnChangeBeerMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeBeerMultiplier(float newAmount)
    {
        RpcOnChangeBeerMultiplier(newAmount);
        SaveGame.Save<float>("beerPriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeBeerMultiplier(float newAmount)
    {
        GameManager.instance.beerPriceMultiplier = newAmount;
    }

    public void OnChangeSardineMultiplier(float newAmount)
    {
        CmdOnChangeSardineMultiplier(newAmount);
    }

    [Command]
    void CmdOnChangeSardineMultiplier(float newAmount)
    {
        RpcOnChangeSardineMultiplier(newAmount);
        SaveGame.Save<float>("sardinePriceMultiplier", newAmount);
    }

    [ClientRpc]
    void RpcOnChangeSardineMultiplier(float newAmount)
    {
        GameManager.instance.sardinePriceMultiplier = newAmount;
    }
    #endregion
}

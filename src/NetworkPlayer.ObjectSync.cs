/*
 * Relays gameplay state changes between players in a UNet session. Most public methods here are
 * thin wrappers that pass their arguments to a CallCmd helper for a [Command] method, which UNet
 * runs on the server. That method in turn calls a CallRpc helper for a [ClientRpc] method, which
 * every client runs to apply the change locally. A few wrappers skip the command and call the RPC
 * helper directly, so they only broadcast when run on the server. Networked objects are passed as
 * NetworkInstanceId and resolved on each machine with ClientScene.FindLocalObject, while
 * scene-wide systems are reached through static instance singletons such as GameManager.instance.
 */
using UnityEngine.Networking;
using System.Collections;
using System.Linq;
using UnityEngine;

public partial class NetworkPlayer : NetworkBehaviour
{
    #region Server Client Synchronize Functions

    /// <summary>
    /// Starts the chain that turns a carried object into fixed scenery on every client; the id must
    /// belong to a networked object that clients can resolve.
    /// </summary>
    public void SetNotInteractableCarriable(NetworkInstanceId id) {
        CallCmdSetNotInteractableCarriable(id);
    }
    [Command]
    void CmdSetNotInteractableCarriable(NetworkInstanceId id) {
        CallRpcSetNotInteractableCarriable(id);
    }
    [ClientRpc]
    void RpcSetNotInteractableCarriable(NetworkInstanceId id) {
        // FindLocalObject gives null when this client has no object for the id, and the guard then
        // makes the RPC a no-op instead of throwing.
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj) {
            // Zeroing cost, clearing the tag, freezing physics through isKinematic and unparenting
            // with world position kept (the true argument) leaves the object where it is;
            // Carriable and Rigidbody must both be present.
            obj.transform.GetComponent<Carriable>().cost = 0;
            obj.gameObject.tag = "Untagged";
            obj.transform.GetComponent<Rigidbody>().isKinematic = true;
            obj.transform.SetParent(null, true);
            // GetComponentInChildren also checks the object itself and returns the first match, so
            // shadows are turned off on one renderer at most, and only when one exists.
            if(obj.transform.GetComponentInChildren<MeshRenderer>())
                obj.transform.GetComponentInChildren<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
    }

    public void ChangeSoilStateWithIndex(int index,bool state) {
        CallCmdChangeSoilStateWithIndex(index, state);
    }
    [Command]
    void CmdChangeSoilStateWithIndex(int index,bool state) {
        // The server drops out-of-range indexes before broadcasting: with 4 soil objects only 0 to
        // 3 pass.
        if (index < 0 || index >= GameManager.instance.soilObjects.Count())
            return;
        CallRpcChangeSoilStateWithIndex(index, state);
    }
    [ClientRpc]
    void RpcChangeSoilStateWithIndex(int index,bool state) {
        // Each client checks against its own soilObjects list too, so an index that fails locally
        // is ignored rather than throwing.
        if (index < 0 || index >= GameManager.instance.soilObjects.Count())
            return;
        // SetActive(state) both shows and hides, depending on the flag.
        GameManager.instance.soilObjects[index].SetActive(state);
    }

    public void SetToiletToDirty(int index,bool state) {
        CallCmdSetToiletToDirty(index, state);
    }
    [Command]
    void CmdSetToiletToDirty(int index, bool state) {
        // Same bounds rule as the soil chain, checked against the toilets list.
        if (index < 0 || index >= GameManager.instance.toilets.Count())
            return;
        CallRpcSetToiletToDirty(index, state);
    }
    [ClientRpc]
    void RpcSetToiletToDirty(int index, bool state) {
        if (index < 0 || index >= GameManager.instance.toilets.Count())
            return;
        // isDirty takes the flag as given, so this chain marks toilets both dirty and clean.
        GameManager.instance.toilets[index].isDirty = state;
    }

    /// <summary>
    /// Calls the RPC helper directly with no command step, so it only reaches clients when run on
    /// the server.
    /// </summary>
    public void CarWashMachineStateChange(bool newState) {
        CallRpcCarWashMachineDisable(newState);
    }
    [ClientRpc]
    void RpcCarWashMachineDisable(bool newState) {
        // Each client passes its own local player's netId, so OnInteract receives a different id
        // on each machine.
        CarWashMachine.instance.OnInteract(newState,GameManager.instance.networkPlayer.netId);
    }

    public void OnVehicleManualWash(NetworkInstanceId id) {
        CallCmdOnVehicleManualWash(id);
    }
    [Command]
    void CmdOnVehicleManualWash(NetworkInstanceId id) {
        CallRpcOnVehicleManualWash(id);
    }
    [ClientRpc]
    void RpcOnVehicleManualWash(NetworkInstanceId id) {
        // Every call adds 1 to washAmount on every client that has the vehicle; the Vehicle
        // component must be present.
        GameObject obj = ClientScene.FindLocalObject(id);
        if(obj)
        {
            Vehicle vehicle = obj.GetComponent<Vehicle>();
            vehicle.washAmount += 1;
            // At 100 the amount wraps to 0 and the area is flagged washed. For example, 99 plus 1
            // gives 100, which is reset to 0, so the bar then shows 0 percent.
            if(vehicle.washAmount >= 100)
            {
                vehicle.washAmount = 0;
                ManualWashArea.instance.washed = true;
            }
            // The bar shows washAmount rounded down to a whole percent and is redrawn at once.
            UIManager.instance.hoseProgressBar.currentPercent = Mathf.FloorToInt(vehicle.washAmount);
            UIManager.instance.hoseProgressBar.UpdateUI();
        }
    }


    /// <summary>
    /// Like the car wash wrapper, this goes straight to the RPC and only broadcasts from the
    /// server.
    /// </summary>
    public void LiftMachineStateChange(bool newState) {
        CallRpcLiftMachineDisable(newState);
    }
    [ClientRpc]
    void RpcLiftMachineDisable(bool newState) {
        // Each client hands VehicleLift its own local player's netId, not the caller's.
        VehicleLift.instance.OnInteract(newState, GameManager.instance.networkPlayer.netId);
    }

    public void DisableGasFill(NetworkInstanceId id) {
        CallCmdDisableGasFill(id);
    }
    [Command]
    void CmdDisableGasFill(NetworkInstanceId id) {
        CallRpcDisableGasFill(id);
    }
    [ClientRpc]
    void RpcDisableGasFill(NetworkInstanceId id) {
        // Nothing is checked here: the object and its Vehicle must exist on every client or the
        // RPC throws.
        ClientScene.FindLocalObject(id).GetComponent<Vehicle>().DisableFill();
    }

    public void ChangeVehicleOutlineState(NetworkInstanceId id, bool state) {
        CallCmdChangeVehicleOutlineState(id, state);
    }
    [Command]
    void CmdChangeVehicleOutlineState(NetworkInstanceId id, bool state) {
        CallRpcChangeVehicleOutlineState(id, state);
    }
    [ClientRpc]
    void RpcChangeVehicleOutlineState(NetworkInstanceId id, bool state) {
        // The outline and canInteractable get the same flag, so highlighting and interactability
        // stay in step; the object is looked up twice.
        ClientScene.FindLocalObject(id).GetComponent<Outline>().enabled = state;
        ClientScene.FindLocalObject(id).GetComponent<Vehicle>().canInteractable = state;
    }

    public void OnVehicleFuelInteractionComplete(NetworkInstanceId id,Vector3 pos) {
        CallCmdOnVehicleFuelInteractionComplete(id, pos);
    }
    [Command]
    void CmdOnVehicleFuelInteractionComplete(NetworkInstanceId id, Vector3 pos) {
        CallRpcOnVehicleFuelInteractionComplete(id,pos);
    }
    [ClientRpc]
    void RpcOnVehicleFuelInteractionComplete(NetworkInstanceId id, Vector3 pos) {
        // The position is passed through unchanged to OnFuelInteractionComplete on each client.
        ClientScene.FindLocalObject(id).GetComponent<Vehicle>().OnFuelInteractionComplete(pos);
    }

    /// <summary>
    /// RPC only; each client resolves the pump by name through GetGasPumpWithName, so the name must
    /// resolve on every machine.
    /// </summary>
    public void AttachGasPumpToVehicle(NetworkInstanceId id, string pumpName) {
        CallRpcAttachGasPumpToVehicle(id, pumpName);
    }
    [ClientRpc]
    void RpcAttachGasPumpToVehicle(NetworkInstanceId id, string pumpName) {
        ClientScene.FindLocalObject(id).GetComponent<Vehicle>().gasPump = GetGasPumpWithName(pumpName);
    }

    public void ChangeColor(NetworkInstanceId id,Color color) {
        CallRpcChangeColor(id, color);
    }
    [ClientRpc]
    void RpcChangeColor(NetworkInstanceId id,Color color) {
        // The work runs as a coroutine started on GameManager, so the wait below spreads over
        // frames and does not block the RPC.
        GameManager.instance.StartCoroutine(AsyncRpcChangeColor(id,color));
    }
    IEnumerator AsyncRpcChangeColor(NetworkInstanceId id, Color color) {
        // Polls each frame for the object, adding up deltaTime, and gives up silently once 5
        // seconds have passed; at 60 fps that is about 300 frames.
        float sec = 0;
        while (!ClientScene.FindLocalObject(id))
        {
            sec += Time.deltaTime;
            if (sec >= 5)
                yield break;
            yield return null;
        }
        // Only objects with a Vehicle are recoloured, and only the first material of each body
        // mesh gets the color.
        if (ClientScene.FindLocalObject(id).GetComponent<Vehicle>())
        {
            foreach (var item in ClientScene.FindLocalObject(id).GetComponent<Vehicle>().bodyMeshes)
            {
                item.materials[0].color = color;
            }
        }
    }
    /// <summary>
    /// The new name goes to the server and back to every client, the sender included.
    /// </summary>
    public void StationNameChange(string newName) {
        CallCmdStationNameChange(newName);
    }
    [Command]
    void CmdStationNameChange(string newName) {
        CallRpcStationNameChange(newName);
    }
    [ClientRpc]
    void RpcStationNameChange(string newName) {
        // Each client applies the name through StationManager.OnNameChangedWithoutSend.
        StationManager.instance.OnNameChangedWithoutSend(newName);
    }

    public void KickPlayer(NetworkInstanceId id) {
        // RPC only: every client receives the id, and only the client whose local player has that
        // netId disconnects.
        CallRpcKickPlayer(id);
    }
    [ClientRpc]
    void RpcKickPlayer(NetworkInstanceId id) {
        if (GameManager.instance.networkPlayer.netId == id)
        {
            SteamNetworkManager.Instance.Disconnect();
        }
    }

    public void SyncTime() {
        // Reads the time on the machine that calls this and broadcasts it, so clients take that
        // value.
        CallRpcSyncTime(DayAndNightControl.instance.currentTime);
    }
    [ClientRpc]
    void RpcSyncTime(float time) {
        // Each client passes the received time to DayAndNightControl.SyncTime.
        DayAndNightControl.instance.SyncTime(time);
    }

    public void SpawnDeliveryTruck(int sodaCount,int iceCreamCount,int snackCount,int sardineCount,int beerCount, int cigaretteCount) {
        CallCmdSpawnDeliveryTruck(sodaCount,iceCreamCount,snackCount,sardineCount,beerCount, cigaretteCount);
    }
    [Command]
    void CmdSpawnDeliveryTruck(int sodaCount, int iceCreamCount, int snackCount, int sardineCount, int beerCount, int cigaretteCount) {
        // The server adds the sum of all six counts to totelOrderAmount: 2, 0, 3, 1, 0 and 4 add
        // 10. The total is updated before SendMarketDataToEveryone so the broadcast carries the
        // new figure. No RPC follows, because the truck is spawned through DeliveryTruckSpawner on
        // the server.
        GameManager.instance.totelOrderAmount += (sodaCount + iceCreamCount + snackCount + sardineCount + beerCount + cigaretteCount);
        GameManager.instance.networkPlayer.SendMarketDataToEveryone();
        DeliveryTruckSpawner.instance.SpawnTruck(sodaCount, iceCreamCount, snackCount, sardineCount, beerCount, cigaretteCount);
    }

    public void SpawnTankerTruck(float fuelAmount) {
        CallCmdSpawnTankerTruck(fuelAmount);
    }
    [Command]
    void CmdSpawnTankerTruck(float fuelAmount) {
        // The server spawns the tanker first, then every client sets the depot's fuelAmount to the
        // sent value; it replaces the old amount rather than adding to it.
        TankerSpawner.instance.SpawnTanker();
        CallRpcSpawnTankerTruck(fuelAmount);
    }
    [ClientRpc]
    void RpcSpawnTankerTruck(float fuelAmount) {
        FuelDepo.instance.fuelAmount = fuelAmount;
    }

    public void UpdateCashRegisterText(string text) {
        CallCmdUpdateCashRegisterText(text);
    }
    [Command]
    void CmdUpdateCashRegisterText(string text) {
        CallRpcUpdateCashRegisterText(text);
    }
    [ClientRpc]
    void RpcUpdateCashRegisterText(string text) {
        // Each client overwrites the register label with the whole string.
        CashRegister.instance.text.text = text;
    }

    public void OnBusDoorStateChanged(NetworkInstanceId id,bool newState) {
        CallCmdOnBusDoorStateChanged(id, newState);
    }
    [Command]
    void CmdOnBusDoorStateChanged(NetworkInstanceId id, bool newState) {
        CallRpcOnBusDoorStateChanged(id, newState);
    }
    [ClientRpc]
    void RpcOnBusDoorStateChanged(NetworkInstanceId id, bool newState) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            // The bool goes straight into BusControl.Open, so the same chain opens and closes the
            // door.
            obj.GetComponent<BusControl>().Open(newState);
        }
    }

    public void ShoppingCartOwnerState(NetworkInstanceId id,bool newState) {
        CallCmdShoppingCartOwnerState(id, newState);
    }
    [Command]
    void CmdShoppingCartOwnerState(NetworkInstanceId id, bool newState) {
        CallRpcShoppingCartOwnerState(id, newState);
    }
    [ClientRpc]
    void RpcShoppingCartOwnerState(NetworkInstanceId id, bool newState) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            // hasOwner is set before OnStateChanged runs, so the callback sees the new value.
            obj.GetComponent<ShoppingCart>().hasOwner = newState;
            obj.GetComponent<ShoppingCart>().OnStateChanged();
        }
    }

    /// <summary>
    /// RPC only, so it only reaches clients when called on the server.
    /// </summary>
    public void OnVehicleSettedStateChanged(NetworkInstanceId id,bool newState) {
        CallRpcOnVehicleSettedStateChanged(id, newState);
    }
    [ClientRpc]
    void RpcOnVehicleSettedStateChanged(NetworkInstanceId id, bool newState) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            // Only a true state marks the vehicle not cleaned and resets window alpha to 234/255
            // (about 0.92) with RGB kept. False leaves windows and cleaned as they are.
            if (newState)
            {
                obj.GetComponent<Vehicle>().cleaned = false;
                foreach (var item in obj.GetComponent<Vehicle>().windowMeshes)
                {
                    Color tempColor = item.material.color;
                    tempColor.a = 234.0f / 255.0f; ;
                    item.material.SetColor("_Color", tempColor);
                }
            }

            // Wheel rotation and the setted flag follow the new state in both cases.
            obj.GetComponent<TrafficCar>().rotateWheel = newState;
            obj.GetComponent<Vehicle>().setted = newState;
        }
    }

    public void OnTowTruckControllerStateChange(NetworkInstanceId id, bool newState) {
        CallCmdOnTowTruckControllerStateChange(id, newState);
    }
    [Command]
    void CmdOnTowTruckControllerStateChange(NetworkInstanceId id, bool newState) {
        CallRpcOnTowTruckControllerStateChange(id, newState);
    }
    [ClientRpc]
    void RpcOnTowTruckControllerStateChange(NetworkInstanceId id, bool newState) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            obj.GetComponent<TowTruckController>().state = newState;
        }
    }

    /// <summary>
    /// Both the message text and the steam name string go to every client, the sender included.
    /// </summary>
    public void OnChatMessageSent(string text,string steam) {
        CallCmdOnChatMessageSent(text,steam);
    }
    [Command]
    void CmdOnChatMessageSent(string text, string steam) {
        CallRpcOnChatMessageSent(text,steam);
    }
    [ClientRpc]
    void RpcOnChatMessageSent(string text,string steam) {
        // Chat is enabled for the given name before a new message row is instantiated under the
        // spawn parent and filled in.
        ChatManager.instance.EnableChat(steam);
        GameObject messageObj = Instantiate(ChatManager.instance.chatMessageObject,ChatManager.instance.chatMessageSpawnParent);
        messageObj.GetComponent<ChatMessageUI>().messageText.text = text;
        messageObj.GetComponent<ChatMessageUI>().nameText.text = steam;
    }

    /// <summary>
    /// Stores the send time in both pingCheckTime and rttTime before the command, so the reply can
    /// measure the round trip from it.
    /// </summary>
    void LocalCheckPingViaCmdRpc() {
        pingCheckTime = Time.time;
        rttTime = Time.time;
        CallCmdServerReceiveCheckingPingRequest();
    }
    [Command]
    void CmdServerReceiveCheckingPingRequest()
    {
        CallRpcClientReceiveCheckingPingMessageFromServer();
    }
    [ClientRpc]
    void RpcClientReceiveCheckingPingMessageFromServer()
    {
        // The RPC runs on every client's copy of this player object; only the locally owned copy
        // computes rtt, because rttTime was set on that machine. A request sent at 10.00 s and
        // answered at 10.08 s gives 80 ms.
        if (isLocalPlayer)
        {
            rtt = (Time.time - rttTime) * 1000;
            NetworkPingDisplay.instance.rtt = rtt;
        }
    }


    public void OnLiftStateChanged(NetworkInstanceId id,bool newState) {
        CallCmdOnLiftStateChanged(id, newState);
    }
    [Command]
    void CmdOnLiftStateChanged(NetworkInstanceId id, bool newState) {
        CallRpcOnLiftStateChanged(id, newState);
    }
    [ClientRpc]
    void RpcOnLiftStateChanged(NetworkInstanceId id, bool newState) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            // isUsing and the passenger object's visibility are set from the same flag, so a used
            // car shows its passenger.
            obj.GetComponent<NewCarController>().isUsing = newState;
            obj.GetComponent<NewCarController>().passengerObject.SetActive(newState);
        }
    }

    #region Part Add
    public void AddRepariablePartToVehicle(NetworkInstanceId id,int index) {
        CallCmdAddRepariablePartToVehicle(id, index);
    }
    [Command]
    void CmdAddRepariablePartToVehicle(NetworkInstanceId id, int index) {
        CallRpcAddRepariablePartToVehicle(id, index);
    }
    [ClientRpc]
    void RpcAddRepariablePartToVehicle(NetworkInstanceId id, int index) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            // The index is passed unchanged to AddRepariablePart.
            obj.GetComponent<Vehicle>().AddRepariablePart(index);
        }
    }

    public void AddPumpPartToVehicle(NetworkInstanceId id, int index, Vector3 pos) {
        CallCmdAddPumpPartToVehicle(id, index, pos);
    }
    [Command]
    void CmdAddPumpPartToVehicle(NetworkInstanceId id, int index, Vector3 pos) {
        CallRpcAddPumpPartToVehicle(id, index, pos);
    }
    [ClientRpc]
    void RpcAddPumpPartToVehicle(NetworkInstanceId id, int index, Vector3 pos) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            // Index and position are forwarded unchanged to AddPumpablePart.
            obj.GetComponent<Vehicle>().AddPumpablePart(index, pos);
        }
    }

    public void RemovePumpPartToVehicle(NetworkInstanceId id) {
        CallCmdRemovePumpPartToVehicle(id);
    }
    [Command]
    void CmdRemovePumpPartToVehicle(NetworkInstanceId id) {
        CallRpcRemovePumpPartToVehicle(id);
    }
    [ClientRpc]
    void RpcRemovePumpPartToVehicle(NetworkInstanceId id) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            // This chain ends in OnWheelSetted on the vehicle.
            obj.GetComponent<Vehicle>().OnWheelSetted();
        }
    }

    public void AddPaintablePartToVehicle(NetworkInstanceId id) {
        CallCmdAddPaintablePartToVehicle(id);
    }
    [Command]
    void CmdAddPaintablePartToVehicle(NetworkInstanceId id) {
        CallRpcAddPaintablePartToVehicle(id);
    }
    [ClientRpc]
    void RpcAddPaintablePartToVehicle(NetworkInstanceId id) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            // Each client calls AddPaintablePart on its own copy of the vehicle.
            obj.GetComponent<Vehicle>().AddPaintablePart();
        }
    }

    public void RemovePaintablePartToVehicle(NetworkInstanceId id) {
        CallCmdRemovePaintablePartToVehicle(id);
    }
    [Command]
    void CmdRemovePaintablePartToVehicle(NetworkInstanceId id) {
        CallRpcRemovePaintablePartToVehicle(id);
    }
    [ClientRpc]
    void RpcRemovePaintablePartToVehicle(NetworkInstanceId id) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            // Each client calls RemovePaintablePart on its own copy of the vehicle.
            obj.GetComponent<Vehicle>().RemovePaintablePart();
        }
    }
    #endregion
    #region Painting

    /// <summary>
    /// Despite the command and RPC names, only a single Color travels through this chain, along
    /// with two ids and a flag.
    /// </summary>
    public void SendPaintData(NetworkInstanceId id, bool isEqual,Color current,NetworkInstanceId fromID) {
        CallCmdSendPaintBytes(id, isEqual, current, fromID);
    }
    [Command]
    void CmdSendPaintBytes(NetworkInstanceId id, bool isEqual, Color current, NetworkInstanceId fromID) {
        CallRpcSendPaintBytes(id, isEqual, current, fromID);
    }
    [ClientRpc]
    void RpcSendPaintBytes(NetworkInstanceId id, bool isEqual, Color current, NetworkInstanceId fromID) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            // The client whose local player id equals fromID skips recolouring and keeps the body
            // color it already shows; all other clients set every body mesh to the color.
            if (GameManager.instance.networkPlayer.netId != fromID)
            {
                foreach (var item in obj.GetComponent<Vehicle>().bodyMeshes)
                {
                    
                    item.material.color = current;
                }
            }
            
            // isEqual triggers OnPainted on every client, the sender included.
            if(isEqual)
                obj.GetComponent<Vehicle>().OnPainted();
        }
    }

    /// <summary>
    /// Concatenates the arrays in the order given into one new array sized to their total length.
    /// For example, {1,2} and {3} give {1,2,3}, and no arguments give an empty array; every entry
    /// must be non-null.
    /// </summary>
    byte[] Combine(params byte[][] arrays) {
        byte[] rv = new byte[arrays.Sum(a => a.Length)];
        int offset = 0;
        foreach (byte[] array in arrays) {
            System.Buffer.BlockCopy(array, 0, rv, offset, array.Length);
            offset += array.Length;
        }
        return rv;
    }
    #endregion
    #region Hire
    public void OnHiredStateChanged(bool newState) {
        CallCmdOnHiredStateChanged(newState);
    }
    [Command]
    void CmdOnHiredStateChanged(bool newState) {
        // The server broadcasts first, then saves the flag under HireState with SaveGameFree on
        // its own machine only.
        CallRpcOnHiredStateChanged(newState);
        BayatGames.SaveGameFree.SaveGame.Save("HireState", newState);
    }
    [ClientRpc]
    void RpcOnHiredStateChanged(bool newState) {
        // Clients store the flag on GameManager.
        GameManager.instance.hired = newState;
    }
    #endregion
    #region Vehicle Using
    public void OnVehicleEntered(VehicleEnter vehicle) {
        // curVehicle is kept only on the calling machine and is set before the command; exit
        // clears it the same way.
        curVehicle = vehicle;
        CallCmdOnVehicleEntered(vehicle.netId);
    }
    public void OnVehicleExit(VehicleEnter vehicle) {
        curVehicle = null;
        CallCmdOnVehicleExit(vehicle.netId);
    }

    [Command]
    void CmdOnVehicleEntered(NetworkInstanceId id) {
        CallRpcOnVehicleEntered(id);
    }
    [ClientRpc]
    void RpcOnVehicleEntered(NetworkInstanceId id) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            // haveDriver is a single flag, so entering sets it and exiting clears it.
            obj.GetComponent<VehicleEnter>().haveDriver = true;
        }
    }
    [Command]
    void CmdOnVehicleExit(NetworkInstanceId id) {
        CallRpcOnVehicleExit(id);
    }
    [ClientRpc]
    void RpcOnVehicleExit(NetworkInstanceId id) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            obj.GetComponent<VehicleEnter>().haveDriver = false;
            // The Jump trigger plays on every client's copy of the player that left the vehicle.
            AnimationUpdateTrigger("Jump");
        }
    }
    #endregion

    [Command]
    void CmdVehicleState(NetworkInstanceId id,bool newState) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            if (newState)
            {
                obj.GetComponent<VehicleFree>().passengerCount++;
                obj.GetComponent<VehicleFree>().isUsing = true;
            }
            else
            {
                obj.GetComponent<VehicleFree>().passengerCount--;
                if (obj.GetComponent<VehicleFree>().passengerCount <= 0)
                    obj.GetComponent<VehicleFree>().isUsing = false;
            }
            // Clients receive the server's resulting values and overwrite their own, rather than
            // counting on their own.
            CallRpcVehicleState(id, obj.GetComponent<VehicleFree>().isUsing, obj.GetComponent<VehicleFree>().passengerCount);
        }
    }
    [ClientRpc]
    void RpcVehicleState(NetworkInstanceId id, bool newState, int passengerCount) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            obj.GetComponent<VehicleFree>().isUsing = newState;
            obj.GetComponent<VehicleFree>().passengerCount = passengerCount;
        }
    }

    public void OnCustomerWantsCoffee(NetworkInstanceId id,NetworkInstanceId chairID) {
        CallCmdOnCustomerWantsCoffee(id, chairID);
    }
    [Command]
    void CmdOnCustomerWantsCoffee(NetworkInstanceId id, NetworkInstanceId chairID) {
        CallRpcOnCustomerWantsCoffee(id,chairID);
    }
    [ClientRpc]
    void RpcOnCustomerWantsCoffee(NetworkInstanceId id, NetworkInstanceId chairID) {
        GameObject customer = ClientScene.FindLocalObject(id);
        GameObject chair = ClientScene.FindLocalObject(chairID);
        // Both the customer and the chair must resolve on this client. The chair is then marked
        // occupied and a new Customer_WantCoffee component is attached and bound to it.
        if (customer && chair)
        {
            customer.GetComponent<Customer>().coffeeReached = true;
            chair.GetComponent<Buy_Chair>().havePlayer = true;
            Customer_WantCoffee customer_WantCoffee = customer.AddComponent<Customer_WantCoffee>();
            customer_WantCoffee.curChair = chair.GetComponent<Buy_Chair>();
        }
    }

    public void OnCustomerWantsFood(NetworkInstanceId id, NetworkInstanceId chairID) {
        CallCmdOnCustomerWantsFood(id, chairID);
    }
    [Command]
    void CmdOnCustomerWantsFood(NetworkInstanceId id, NetworkInstanceId chairID) {
        CallRpcOnCustomerWantsFood(id, chairID);
    }
    [ClientRpc]
    void RpcOnCustomerWantsFood(NetworkInstanceId id, NetworkInstanceId chairID) {
        GameObject customer = ClientScene.FindLocalObject(id);
        GameObject chair = ClientScene.FindLocalObject(chairID);
        if (customer && chair)
        {
            // The coffeeReached flag is reused here as a guard, so a customer that already has it
            // set is ignored and repeat calls attach nothing more.
            if (!customer.GetComponent<Customer>().coffeeReached)
            {
                customer.GetComponent<Customer>().coffeeReached = true;
                Customer_WantFood customer_WantFood = customer.AddComponent<Customer_WantFood>();
                customer_WantFood.curChair = chair.GetComponent<Buy_RestaurantChair>();
                // The chair and the new component are linked both ways.
                chair.GetComponent<Buy_RestaurantChair>().customer = customer_WantFood;
            }
        }
    }

    public void OnCustomerGetCoffee(NetworkInstanceId id) {
        CallCmdOnCustomerGetCoffee(id);
    }
    [Command]
    void CmdOnCustomerGetCoffee(NetworkInstanceId id) {
        CallRpcOnCustomerGetCoffee(id);
    }
    [ClientRpc]
    void RpcOnCustomerGetCoffee(NetworkInstanceId id) {
        GameObject customer = ClientScene.FindLocalObject(id);
        // Only customers that have a Customer_WantCoffee component respond; others are ignored.
        if (customer && customer.GetComponent<Customer_WantCoffee>())
        {
            customer.GetComponent<Customer_WantCoffee>().DoInteract();
        }
    }

    public void OnCustomerGetFood(NetworkInstanceId id,string getFoodName) {
        CallCmdOnCustomerGetFood(id, getFoodName);
    }
    [Command]
    void CmdOnCustomerGetFood(NetworkInstanceId id, string getFoodName) {
        CallRpcOnCustomerGetFood(id, getFoodName);
    }
    [ClientRpc]
    void RpcOnCustomerGetFood(NetworkInstanceId id, string getFoodName) {
        GameObject customer = ClientScene.FindLocalObject(id);
        if (customer && customer.GetComponent<Customer_WantFood>())
        {
            // The food name is passed through unchanged to DoInteract.
            customer.GetComponent<Customer_WantFood>().DoInteract(getFoodName);
        }
    }

    /// <summary>
    /// Both the command and the RPC use channel index 2, as set in their attributes, rather than
    /// the default channel.
    /// </summary>
    [Command(channel = 2)]
    void CmdGasPumpUpdate(NetworkInstanceId id, string literLabel, string payoutLabel) {
        CallRpcGasPumpUpdate(id, literLabel, payoutLabel);
    }
    [ClientRpc(channel = 2)]
    void RpcGasPumpUpdate(NetworkInstanceId id, string literLabel, string payoutLabel) {
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            // The two strings are passed unchanged to the GasPump's UpdateLabel.
            obj.GetComponent<GasPump>().UpdateLabel(literLabel, payoutLabel);
        }
    }

    public void GasPumpUpdate(NetworkInstanceId id, string literLabel, string payoutLabel) {
        CallCmdGasPumpUpdate(id, literLabel, payoutLabel);
    }

    public void DoFire(int index, bool state) {
        // Passes the index and state to CallCmdDoFire.
        CallCmdDoFire(index, state);
    }

    #endregion
}

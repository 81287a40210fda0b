/*
 * Keeps shared station state in step between the server and its clients for this player object:
 * vehicles, purchases, upgrades, cash, reputation, fuel, discount, animations, interactions and
 * moved objects. Most features use a relay of three steps. A public method on the client calls a
 * [Command] that runs on the server, and that command calls a [ClientRpc] which applies the change
 * on each client, finding the target by its NetworkInstanceId. The CmdRequest... commands let a
 * client ask the server to replay state that already exists. Cash, reputation and fuel are changed
 * and saved on the server first, then broadcast as absolute totals. Update drives the local player
 * every frame; a remote copy only shows its name label and model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.Networking;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Steamworks;
using BayatGames.SaveGameFree;


public partial class NetworkPlayer : NetworkBehaviour {

    #region Vehicle...
    /// <summary>
    /// Checks once per frame until VehicleSpawner.instance is set, then gives the local vehicle its
    /// gas pump (looked up by name), its flags and its pose; if the id has no local object, nothing
    /// is applied.
    /// </summary>
    IEnumerator AsyncVehicleInfo(NetworkInstanceId id, Vector3 pos, Quaternion rot, string gasPumpName) {
        while (!VehicleSpawner.instance) {
            yield return null;
        }
        GameObject target = ClientScene.FindLocalObject(id);
        if (target) {
            target.GetComponent<Vehicle>().gasPump = GetGasPumpWithName(gasPumpName);
            target.GetComponent<Vehicle>().setted = true;
            target.GetComponent<Outline>().enabled = true;
            target.GetComponent<Vehicle>().canInteractable = true;
            target.transform.position = pos;
            target.transform.rotation = rot;
        }
    }

    [Command]
    private void CmdRequestModification() {
        // Runs on the server and calls LoadModification on each Modification found in the scene at
        // that moment.
        foreach (Modification mod in FindObjectsOfType<Modification>()) {
            if (mod) {
                mod.LoadModification();
            }
        }
    }

    [Command]
    private void CmdVehicleEnterStateSync() {
        // Broadcasts only vehicles that have a driver, so clients only ever receive true; a
        // vehicle with no driver keeps whatever value the client already had.
        foreach (VehicleEnter ve in FindObjectsOfType<VehicleEnter>()) {
            if (ve.haveDriver) {
                CallRpcVehicleEnterStateSync(ve.netId);
            }
        }
    }

    [ClientRpc]
    private void RpcVehicleEnterStateSync(NetworkInstanceId id) {
        GameObject target = ClientScene.FindLocalObject(id);
        if(target) {
            target.GetComponent<VehicleEnter>().haveDriver = true;
        }
    }
    #endregion

    #region Buy...
    [Command]
    private void CmdRequestBuyInfo() {
        foreach (Buy_Object obj in FindObjectsOfType<Buy_Object>()) {
            if (obj && obj.isBuyed) {
                CallRpcRequestBuyInfoForBuy_Object(obj.netId);
            }
        }
        foreach (BuyVehicle bv in FindObjectsOfType<BuyVehicle>()) {
            if (bv && !bv.canInteractable) {
                CallRpcRequestBuyInfoForVehicle(bv.netId);
            }
        }
    }

    [Command]
    private void CmdRequestGasCost() {
        // Calls SendGasAreaCost on the server, which relays the server's static cost through
        // CmdSendGasAreaCost to RpcSendGasAreaCost on every client.
        SendGasAreaCost(Buy_GasArea.staticCost);
    }

    [Command]
    private void CmdRequestUpgrades() {
        // Every unlocked upgrade is sent again through OnUpgradeFromClient, so each client runs
        // UpgradeManager.OnUnlock(type, false) for it.
        for(int i = 0; i < UpgradeManager.instance.upgrades.Length; i++) {
            Upgrade upgrade = UpgradeManager.instance.upgrades[i];
            UpgradeType type = upgrade.upgradeType;
            if (upgrade.isUnlocked) {
                OnUpgradeFromClient(type);
            }
        }
    }

    [ClientRpc]
    private void RpcRequestBuyInfoForVehicle(NetworkInstanceId id) {
        GameObject target = ClientScene.FindLocalObject(id);
        if (target && target.GetComponent<BuyVehicle>()) {
            target.GetComponent<BuyVehicle>().OnBuy();
        }
    }

    public void OnBuyObject(NetworkInstanceId id) {
        // Relays a purchase so that RpcRequestBuyInfoForBuy_Object runs OnBuy(false) on every
        // client.
        CallCmdRequestBuyInfoForBuy_Object(id);
    }

    [Command]
    private void CmdRequestBuyInfoForBuy_Object(NetworkInstanceId id) {
        CallRpcRequestBuyInfoForBuy_Object(id);
    }

    [ClientRpc]
    private void RpcRequestBuyInfoForBuy_Object(NetworkInstanceId id) {
        GameObject target = ClientScene.FindLocalObject(id);
        if (target) {
            target.GetComponent<Buy_Object>().OnBuy(false);
        }
    }
    #endregion

    [Command]
    private void CmdRequestCustomization() {
        CallRpcRequestCustomization();
    }

    [ClientRpc]
    private void RpcRequestCustomization() {
        // Acts on GameManager.instance.networkPlayer rather than on this object, so on each client
        // that player's CustomizableCharacter calls Send.
        GameManager.instance.networkPlayer.GetComponent<CustomizableCharacter>().Send();
    }

    public void SendGasAreaCost(int newCost) {
        CallCmdSendGasAreaCost(newCost);
    }
    [Command]
    private void CmdSendGasAreaCost(int newCost) {
        CallRpcSendGasAreaCost(newCost);
    }
    [ClientRpc]
    private void RpcSendGasAreaCost(int newCost) {
        // staticCost is static, so one value is shared by all Buy_GasArea users in the process.
        Buy_GasArea.staticCost = newCost;
    }

    #region CCC
    [Command]
    private void CmdRequestControllingInfo() {
        // Sends one Rpc per controllable character with its control flag and purchase flag.
        for(int i = 0; i < GameManager.instance.controllableCharacters.Count; i++) {
            CallRpcRequestControllingInfo(GameManager.instance.controllableCharacters[i].netId, GameManager.instance.controllableCharacters[i].isControlling, GameManager.instance.controllableCharacters[i].isBuyed);
        }
    }
    [ClientRpc]
    private void RpcRequestControllingInfo(NetworkInstanceId id, bool controlState, bool buyState) {
        // The host skips this because its objects already hold the server values that were just
        // sent.
        if (isServer) {
            return;
        }
        GameObject target = ClientScene.FindLocalObject(id);
        if(target) {
            target.GetComponent<ControllableCharacter>().isControlling = controlState;
            target.GetComponent<ControllableCharacter>().NetworkisBuyed = buyState;
        }
    }
    #endregion

    #region Station
    [Command]
    private void CmdRequestStationInfo() {
        // Sends one snapshot of station name, discount, reputation and cash from the server.
        CallRpcRequestStationInfo(GameManager.instance.stationName, DiscountManager.curDiscount, GameManager.instance.reputation, GameManager.instance.cashAmount);
    }

    [ClientRpc]
    private void RpcRequestStationInfo(string stationName, int discount, int reputation, float cash) {
        // The host already holds these values, so only remote clients apply them.
        if (isServer) {
            return;
        }
        if (FindObjectOfType<StationNamePanel>()) {
            FindObjectOfType<StationNamePanel>().OnChangeText(stationName);
        }
        // The discount goes in as text, so 15 is passed as "15".
        DiscountManager.instance.OnDiscountChangedWithoutSend(discount.ToString());
        GameManager.instance.reputation = reputation;
        GameManager.instance.cashAmount = cash;
        UIManager.instance.totalReputationProgressBar.currentPercent = reputation;
        UIManager.instance.totalReputationProgressBar.UpdateUI();
        // Cash is shown with one decimal, e.g. 12.34 becomes "12.3".
        UIManager.instance.totalCashText.text = cash.ToString("F1");
    }
    #endregion


    /// <summary>
    /// Releases control locally and tells the server. It ends invisibility at the current position
    /// and turns off the camera, movement and pick-up. If the character was never bought,
    /// RpcRestartToBasePosition deactivates this player object on all clients.
    /// </summary>
    public void OnDisconnect() {
        Debug.LogError("On Disconnected " + transform.name + " " + isServer);
        controllableCharacter.isControlling = false;
        CallCmdTellEveryoneIsControllingState(false);
        if (controllableCharacter.isInvisible) {
            controllableCharacter.InvisibleState(false, transform.position);
        }
        myCamera.gameObject.SetActive(false);
        controllableCharacter.isDoingTask = false;
        GetComponent<FirstPersonController>().enabled = false;
        GetComponent<RigidbodyPickUp>().enabled = false;

        if (!controllableCharacter.isBuyed) {
            CallRpcRestartToBasePosition();
        }
    }

    [ClientRpc]
    private void RpcRestartToBasePosition() {
        // Only deactivates this object; the position is not changed.
        gameObject.SetActive(false);
    }

    #region Cash...
    public void OnAddCash(float amount) {
        // Changes the station-wide cash through the server, unlike OnAddCashToMe, which changes
        // this player's own cash.
        CallCmdOnAddCash(amount);
    }
    [Command]
    private void CmdOnAddCash(float amount) {
        // The server adds the amount, saves the total under "Cash" and broadcasts both the amount
        // and the new total, so clients overwrite their value instead of adding to it.
        GameManager.instance.cashAmount += amount;
        SaveGame.Save("Cash", GameManager.instance.cashAmount);
        CallRpcOnAddCash(amount, GameManager.instance.cashAmount);
    }

    [ClientRpc]
    private void RpcOnAddCash(float amount, float totalAmount) {
        SoundManager.instance.PlaySound(SoundType.Cash_Add, CashRegister.instance.transform.position);
        GameManager.instance.cashAmount = totalAmount;
        UIManager.instance.OnCashAdded(amount, totalAmount);
        // Moves the "Earn Money" quest once per whole unit; the cast truncates, so 2.9 gives 2
        // updates and a negative amount gives none.
        for(int i = 0; i < (int)amount; i++) {
            QuestManager.instance.UpdateQuest("Earn Money");
        }
    }

    public void OnAddCashToMe(float amount) {
        // Personal cash is updated locally first. The server then saves the new total, not the
        // amount, under characterName + "_Cash".
        float newCash = GameManager.instance.myCash + amount;
        UIManager.instance.OnCashAddedToMe(amount, newCash);
        GameManager.instance.myCash = newCash;
        SoundManager.instance.PlaySound(SoundType.Cash_Add, transform.position);
        // Counts quest progress the same way as RpcOnAddCash, once per whole unit.
        for(int i = 0; i < (int)amount; i++) {
            QuestManager.instance.UpdateQuest("Earn Money");
        }
        UIManager.instance.UpdateCashText();

        CallCmdOnAddCashToMe(GameManager.instance.myCash);
    }

    [Command]
    private void CmdOnAddCashToMe(float amount) {
        SaveGame.Save(characterName + "_Cash", amount);
    }

    #endregion

    #region Reputation...
    public void OnReputationAdd(int amount) {
        CallCmdOnReputationAdd(amount);
    }

    [Command]
    private void CmdOnReputationAdd(int amount) {
        // Clamps reputation to 0..100, e.g. 95 + 10 becomes 100 and 3 - 5 becomes 0, before saving
        // and broadcasting the clamped total.
        GameManager.instance.reputation += amount;
        if(GameManager.instance.reputation > 100) {
            GameManager.instance.reputation = 100;
        } else if(GameManager.instance.reputation < 0) {
            GameManager.instance.reputation = 0;
        }
        SaveGame.Save("Reputation", GameManager.instance.reputation);
        CallRpcOnReputationAdd(amount, GameManager.instance.reputation);
    }

    [ClientRpc]
    private void RpcOnReputationAdd(int amount, int totalAmount) {
        GameManager.instance.reputation = totalAmount;
        UIManager.instance.OnReputationAdded(amount, totalAmount);

        // Adds an achievement stat each time a broadcast total is at a bound, so repeated gains at
        // 100 add the stat again.
        if(GameManager.instance.reputation >= 100) {
            AchievementManager.instance.AddStat("stat_reputationMax");
        } else if(GameManager.instance.reputation <= 0) {
            AchievementManager.instance.AddStat("stat_reputationZero");
        }
    }
    #endregion

    #region Fuel...
    public void OnFuelAdd(float amount) {
        CallCmdOnFuelAdd(amount);
    }

    [Command]
    private void CmdOnFuelAdd(float amount) {
        // Clamps fuel to the range 0..maximumFuel, then saves it and broadcasts the new total.
        GameManager.instance.totalFuel += amount;
        if (GameManager.instance.totalFuel > GameManager.instance.maximumFuel) {
            GameManager.instance.totalFuel = GameManager.instance.maximumFuel;
        } else if(GameManager.instance.totalFuel < 0f) {
            GameManager.instance.totalFuel = 0f;
        }
        SaveGame.Save("Fuel", GameManager.instance.totalFuel);
        CallRpcOnFuelAdd(GameManager.instance.totalFuel);
    }

    [ClientRpc]
    private void RpcOnFuelAdd(float newAmount) {
        GameManager.instance.totalFuel = newAmount;
        // The low-fuel alert fires once when fuel is 30 or less and is re-armed only when fuel
        // reaches 90 or more. For example, 25 alerts, a later 50 does nothing, and 95 re-arms it.
        // The flag is a field of each NetworkPlayer instance.
        if(newAmount <= 30f && !fuelNotificationSended) {
            fuelNotificationSended = true;
            NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Alert"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_FuelLow"));
        } else if(newAmount >= 90f && fuelNotificationSended) {
            fuelNotificationSended = false;
        }
    }
    #endregion

    #region Upgrade...
    public void OnUpgradeFromClient(UpgradeType type) {
        // Relays an upgrade unlock so that every client calls OnUnlock(type, false).
        CallCmdOnUpgradeFromClient(type);
    }
    [Command]
    private void CmdOnUpgradeFromClient(UpgradeType type) {
        CallRpcOnUpgradeFromClient(type);
    }
    [ClientRpc]
    private void RpcOnUpgradeFromClient(UpgradeType type) {
        UpgradeManager.instance.OnUnlock(type, false);
    }
    #endregion

    #region Controllable Character...
    public void TellEveryoneIsControllingState(bool newState) {
        // The server sets the control flag on its copy of this player's character and then on
        // every client.
        CallCmdTellEveryoneIsControllingState(newState);
    }
    [Command]
    private void CmdTellEveryoneIsControllingState(bool newState) {
        controllableCharacter.isControlling = newState;
        CallRpcTellEveryoneIsControllingState(newState);
    }
    [ClientRpc]
    private void RpcTellEveryoneIsControllingState(bool newState) {
        controllableCharacter.isControlling = newState;
    }
    #endregion



    /// <summary>
    /// Finds the nearest other character that is being controlled, at a distance greater than 1 and
    /// less than 3. The starting value of 3 acts as the upper limit. With characters at 2.5 and
    /// 1.5, the one at 1.5 wins; one at 0.8 is skipped. Returns null if none qualifies.
    /// </summary>
    private NetworkPlayer GetNearestNetworkPlayer() {
        float nearestDistance = 3;
        NetworkPlayer np = null;
        foreach (ControllableCharacter c in GameManager.instance.controllableCharacters) {
            if (c.transform != transform) {
                if (c.isControlling) {
                    float dis = Vector3.Distance(c.transform.position, transform.position);
                    if (dis < nearestDistance && dis > 1f) {
                        nearestDistance = dis;
                        np = c.GetComponent<NetworkPlayer>();
                    }
                }
            }
        }
        return np;
    }

    void Update() {
        if (isLocalPlayer) {
            // 클라이언트 네트워크 오류 감지
            if (!NetworkClient.active) {
                UIManager.instance.networkErrorHud.SetActive(true);
            } else {
                if (UIManager.instance.networkErrorHud.activeSelf) {
                    UIManager.instance.networkErrorHud.SetActive(false);
                }



                #region 핑 체크
                // Runs the ping check once more than five seconds have passed since pingCheckTime.
                if (Time.time > pingCheckTime + 5) {
                    LocalCheckPingViaCmdRpc();
                }
                #endregion
            }


            // Running is allowed only while both thirst and hunger are above 10.
            firstPerson.canRun = GameManager.instance.thirsty > 10 && GameManager.instance.hunger > 10;
            // The crouch flag is sent only when it changes, so holding the key does not resend it
            // every frame.
            bool wasCrouching = firstPerson.crouching;
            firstPerson.crouching = Input.GetKey(InputManager.instance.GetKey("Crouch", false));
            if(wasCrouching != firstPerson.crouching) {
                AnimationUpdate("Crouch", firstPerson.crouching);
            }
        }
        if (isLocalPlayer) {
            // The local player hides its own name label and its model.
            label.text = "";
            if (animator.gameObject.activeSelf) {
                animator.gameObject.SetActive(false);
            }
            // With more than one player, sends a look target 2 units ahead of the head along the
            // camera's forward direction.
            if (GameManager.instance.networkPlayers.Count > 1) {
                SendViewDirection(animator.GetBoneTransform(HumanBodyBones.Head).position + myCamera.transform.forward * 2f);
            }

            // Casts a ray from the screen centre, up to 3 units, against the interactable layer.
            if (Physics.Raycast(myCamera.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2))
                , out RaycastHit hit, 3, GameManager.instance.interactableLayer)) {
                Interactable ir = hit.transform.GetComponent<Interactable>();
                if (!ir) {
                    ir = hit.transform.GetComponentInParent<Interactable>();
                }
                // If the first Interactable cannot be used, the last usable one on the same
                // transform is taken instead; RpcInteract repeats this same choice on each client.
                if (ir && !ir.canInteractable) {
                    Transform h = ir.transform;
                    ir = null;
                    Interactable[] irs = h.GetComponents<Interactable>();
                    foreach (Interactable i in irs) {
                        if (i.canInteractable) {
                            ir = i;
                        }
                    }
                }
                if (ir) {
                    ir.OutlineUpdate();
                } else {
                    if (hit.transform.GetComponent<Interactable_NonNetwork>()) {
                        hit.transform.GetComponent<Interactable_NonNetwork>().OutlineUpdate();
                    }
                }
                // Interaction is limited to one every 0.5 seconds. Networked interactables go
                // through the server with the toggled state; an Interactable_NonNetwork is toggled
                // only locally.
                if (Input.GetKeyDown(InputManager.instance.GetKey("Interact", false)) && Time.time > lastInteractionTime + 0.5f) {
                    lastInteractionTime = Time.time;
                    if (ir) {
                        CallCmdTryInteract(ir.netId, !ir.state, netId);
                    } else {
                        if (hit.transform.GetComponent<Interactable_NonNetwork>()) {
                            bool state = hit.transform.GetComponent<Interactable_NonNetwork>().state;
                            hit.transform.GetComponent<Interactable_NonNetwork>().OnInteract(!state);
                        }
                    }
                }
            }

            // Walking is judged from horizontal velocity only, so falling or jumping straight up
            // does not count. The value goes through AnimationUpdate every frame.
            AnimationUpdate("Walk", (firstPerson.m_CharacterController.velocity.x != 0 || firstPerson.m_CharacterController.velocity.z != 0));
            if (firstPerson.m_Jump) {
                AnimationUpdateTrigger("Jump");
            }

            // Falling below y = -5 moves the player to the hospital spawn; the CharacterController
            // is switched off around the move so it cannot override the new position.
            if (transform.position.y < -5) {
                GetComponent<CharacterController>().enabled = false;
                transform.position = GameManager.instance.hospitalSpawnPositionTransform.position;
                GetComponent<CharacterController>().enabled = true;
            }
        } else {
            // A remote copy shows the Steam persona name for its steamId, shows its model, and
            // keeps its CharacterController off.
            label.text = SteamFriends.GetFriendPersonaName(new CSteamID(steamId));
            if (!animator.gameObject.activeSelf) {
                animator.gameObject.SetActive(true);
            }
            GetComponent<CharacterController>().enabled = false;
        }
    }

    public void AnimationUpdate(string name, bool value) {
        // With more than one player the bool goes through the server, so every client, this one
        // included, sets it; alone, it is set directly on the animator.
        if (GameManager.instance.networkPlayers.Count > 1) {
            CallCmdAnimationUpdate(name, value);
        } else {
            animator.SetBool(name, value);
        }
    }

    #region Sync...

    [Command]
    private void CmdAnimationUpdate(string name, bool value) {
        CallRpcAnimationUpdate(name, value);
    }

    [ClientRpc]
    private void RpcAnimationUpdate(string name, bool value) {
        animator.SetBool(name, value);
    }

    public void AnimationUpdateTrigger(string name) {
        // Triggers always go through the server, even with a single player.
        CallCmdAnimationUpdateTrigger(name);
    }
    [Command]
    private void CmdAnimationUpdateTrigger(string name) {
        CallRpcAnimationUpdateTrigger(name);
    }
    [ClientRpc]
    private void RpcAnimationUpdateTrigger(string name) {
        animator.SetTrigger(name);
    }

    public void AnimationUpdateTriggerForCustomer(NetworkInstanceId id, string name) {
        CallCmdAnimationUpdateTriggerForCustomer(id, name);
    }
    [Command]
    private void CmdAnimationUpdateTriggerForCustomer(NetworkInstanceId id, string name) {
        CallRpcAnimationUpdateTriggerForCustomer(id, name);
    }
    [ClientRpc]
    private void RpcAnimationUpdateTriggerForCustomer(NetworkInstanceId id, string name) {
        GameObject target = ClientScene.FindLocalObject(id);
        if(target) {
            // Root motion is switched on for the customer's animator before the trigger fires.
            target.GetComponent<Customer>().animator.applyRootMotion = true;
            target.GetComponent<Customer>().animator.SetTrigger(name);
        }
    }

    public void PumpVehicle(NetworkInstanceId id) {
        CallCmdPumpVehicle(id);
    }
    [Command]
    private void CmdPumpVehicle(NetworkInstanceId id) {
        // Runs on the server only and sets partRepaired on the server's copy; no Rpc follows.
        GameObject target = ClientScene.FindLocalObject(id);
        if(target) {
            target.GetComponent<Vehicle>().partRepaired = true;
        }
    }

    public void AnimationUpdateBoolForCustomer(NetworkInstanceId id, string name, bool newState) {
        CallCmdAnimationUpdateBoolForCustomer(id, name, newState);
    }
    [Command]
    private void CmdAnimationUpdateBoolForCustomer(NetworkInstanceId id, string name, bool newState) {
        CallRpcAnimationUpdateBoolForCustomer(id, name, newState);
    }
    [ClientRpc]
    private void RpcAnimationUpdateBoolForCustomer(NetworkInstanceId id, string name, bool newState) {
        // The animator is taken from the target's children, not from the target itself.
        ClientScene.FindLocalObject(id).GetComponentInChildren<Animator>().SetBool(name, newState);
    }

    public void OnPreGetFoodForCustomer_WantFood(NetworkInstanceId id) {
        // Relays to every client, where the target Customer_WantFood runs OnPreGetFood.
        CallCmdOnPreGetFoodForCustomer_WantFood(id);
    }
    [Command]
    private void CmdOnPreGetFoodForCustomer_WantFood(NetworkInstanceId id) {
        CallRpcOnPreGetFoodForCustomer_WantFood(id);
    }
    [ClientRpc]
    private void RpcOnPreGetFoodForCustomer_WantFood(NetworkInstanceId id) {
        GameObject target = ClientScene.FindLocalObject(id);
        if(target) {
            target.GetComponent<Customer_WantFood>().OnPreGetFood();
        }
    }

    public void OnAfterGetFoodForCustomer_WantFood(NetworkInstanceId id) {
        // Relays to every client, where the target Customer_WantFood runs OnAfterGetFood.
        CallCmdOnAfterGetFoodForCustomer_WantFood(id);
    }
    [Command]
    private void CmdOnAfterGetFoodForCustomer_WantFood(NetworkInstanceId id) {
        CallRpcOnAfterGetFoodForCustomer_WantFood(id);
    }
    [ClientRpc]
    private void RpcOnAfterGetFoodForCustomer_WantFood(NetworkInstanceId id) {
        GameObject target = ClientScene.FindLocalObject(id);
        if(target) {
            target.GetComponent<Customer_WantFood>().OnAfterGetFood();
        }
    }


    public void RequestRestaurantInfo() {
        CallCmdRequestRestaurantInfo();
    }
    [Command]
    private void CmdRequestRestaurantInfo() {
        // Runs RestaurantManager.LoadWorkers on the server.
        RestaurantManager.instance.LoadWorkers();
    }


    public void AnimationUpdateBoolForAnimator(NetworkInstanceId id, string name, bool newState) {
        CallCmdAnimationUpdateBoolForAnimator(id, name, newState);
    }
    [Command]
    private void CmdAnimationUpdateBoolForAnimator(NetworkInstanceId id, string name, bool newState) {
        CallRpcAnimationUpdateBoolForAnimator(id, name, newState);
    }
    [ClientRpc]
    private void RpcAnimationUpdateBoolForAnimator(NetworkInstanceId id, string name, bool newState) {
        ClientScene.FindLocalObject(id).GetComponent<Animator>().SetBool(name, newState);
    }

    public void AnimationUpdateTriggerForAnimator(NetworkInstanceId id, string name) {
        CallCmdAnimationUpdateTriggerForAnimator(id, name);
    }
    [Command]
    private void CmdAnimationUpdateTriggerForAnimator(NetworkInstanceId id, string name) {
        CallRpcAnimationUpdateTriggerForAnimator(id, name);
    }
    [ClientRpc]
    private void RpcAnimationUpdateTriggerForAnimator(NetworkInstanceId id, string name) {
        ClientScene.FindLocalObject(id).GetComponent<Animator>().SetTrigger(name);
    }


    public void AnimationUpdateBoolForNPC(NetworkInstanceId id, string name, bool newState) {
        CallCmdAnimationUpdateBoolForNPC(id, name, newState);
    }
    [Command]
    private void CmdAnimationUpdateBoolForNPC(NetworkInstanceId id, string name, bool newState) {
        CallRpcAnimationUpdateBoolForNPC(id, name, newState);
    }
    [ClientRpc]
    private void RpcAnimationUpdateBoolForNPC(NetworkInstanceId id, string name, bool newState) {
        // Reaches the animator through the target's ControllableCharacter and then its children.
        ClientScene.FindLocalObject(id).GetComponent<ControllableCharacter>().GetComponentInChildren<Animator>().SetBool(name, newState);
    }
    #endregion

    void SendViewDirection(Vector3 pos) {
        CallCmdSendViewDirection(pos);
    }

    [Command]
    private void CmdSendViewDirection(Vector3 pos) {
        CallRpcSendViewDirection(pos);
    }

    [ClientRpc]
    private void RpcSendViewDirection(Vector3 pos) {
        // Sets the IK look position on this player's model on each client, if that model has a
        // CharacterAnimatorIK.
        if (GetComponentInChildren<CharacterAnimatorIK>()) {
            GetComponentInChildren<CharacterAnimatorIK>().viewPosition = pos;
        }
    }

    #region Interaction...
    [Command]
    public void CmdTryInteract(NetworkInstanceId netId, bool newState, NetworkInstanceId playerId) {
        CallRpcInteract(netId, newState, playerId);
    }

    [ClientRpc]
    public void RpcInteract(NetworkInstanceId netId, bool newState, NetworkInstanceId playerId) {
        // On each client, only the component whose netId matches and that equals the sender's
        // choice receives OnInteract. If the first component is not usable and no other one is,
        // the choice falls back to the first component. An empty array calls nothing.
        GameObject target = ClientScene.FindLocalObject(netId);
        if (target) {
            Interactable[] irs = target.GetComponents<Interactable>();
            // The sender's pick: the first interactable, or else the last one that can be used.
            Interactable chosen = irs.Length > 0 && !irs[0].canInteractable ? System.Array.FindLast(irs, i => i.canInteractable) : null;
            foreach (Interactable i in irs) {
                if (i.netId == netId && i == (chosen ?? irs[0])) {
                    i.OnInteract(newState, playerId);
                }
            }
        }
    }
    #endregion

    #region Vehicle...
    public void VehicleExit(NetworkInstanceId id) {
        CallCmdVehicleExit(id);
    }
    [Command]
    private void CmdVehicleExit(NetworkInstanceId id) {
        CallRpcVehicleExit(id);
    }
    [ClientRpc]
    private void RpcVehicleExit(NetworkInstanceId id) {
        // Marks the vehicle as no longer in use on every client.
        ClientScene.FindLocalObject(id).GetComponent<VehicleFree>().isUsing = false;
    }
    #endregion

    public void DiscountChange(int newDiscount) {
        CallCmdDiscountChange(newDiscount);
    }
    [Command]
    private void CmdDiscountChange(int newDiscount) {
        CallRpcDiscountChange(newDiscount);
    }
    [ClientRpc]
    private void RpcDiscountChange(int newDiscount) {
        // Applies the new discount on every client as text.
        DiscountManager.instance.OnDiscountChangedWithoutSend(newDiscount.ToString());
    }


    public void DestroyGameObject(GameObject obj) {
        // Calls NetworkServer.Destroy directly, with no Command.
        NetworkServer.Destroy(obj);
    }
    
    public void DestroyNetworkObject(NetworkInstanceId id) {
        CallCmdDestroyNetworkObject(id);
    }
    [Command]
    private void CmdDestroyNetworkObject(NetworkInstanceId id) {
        // The server finds the object and destroys it through NetworkServer.Destroy.
        GameObject target = ClientScene.FindLocalObject(id);
        if(target) {
            NetworkServer.Destroy(target);
        }
    }

    #region Object...
    public void MoveObject(NetworkInstanceId id, Vector3 pos, bool rotate) {
        CallCmdMoveObject(id, pos, rotate);
    }
    [Command]
    private void CmdMoveObject(NetworkInstanceId id, Vector3 pos, bool rotate) {
        CallRpcMoveObject(id, pos, rotate);
    }
    [ClientRpc]
    private void RpcMoveObject(NetworkInstanceId id, Vector3 pos, bool rotate) {
        GameObject target = ClientScene.FindLocalObject(id);
        if (target) {
            target.transform.position = pos;
            if (rotate) {
                // When rotate is set, the rotation is reset to identity.
                target.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        }
    }

    public void MoveObjectWithSender(NetworkInstanceId id, Vector3 pos, NetworkInstanceId sender) {
        CallCmdMoveObjectWithSender(id, pos, sender);
    }
    [Command]
    private void CmdMoveObjectWithSender(NetworkInstanceId id, Vector3 pos, NetworkInstanceId sender) {
        CallRpcMoveObjectWithSender(id, pos, sender);
    }
    [ClientRpc]
    private void RpcMoveObjectWithSender(NetworkInstanceId id, Vector3 pos, NetworkInstanceId sender) {
        // The position is applied only when this player object's netId differs from sender.
        if (netId != sender) {
            GameObject target = ClientScene.FindLocalObject(id);
            if (target) {
                target.transform.position = pos;
            }
        }
    }

    public void SetCarriableCost(NetworkInstanceId id, float newCost) {
        CallCmdSetCarriableCost(id, newCost);
    }
    [Command]
    private void CmdSetCarriableCost(NetworkInstanceId id, float newCost) {
        CallRpcSetCarriableCost(id, newCost);
    }
    [ClientRpc]
    private void RpcSetCarriableCost(NetworkInstanceId id, float newCost) {
        GameObject target = ClientScene.FindLocalObject(id);
        if(target) {
            // Sets the Carriable's cost on every client where the object exists.
            target.GetComponent<Carriable>().cost = newCost;
        }
    }
    #endregion



}

/*
 * Manages one player's networked state in a Unity UNET game that uses Steam for identity and
 * SaveGameFree for persistence. When the local player starts, WaitForStart hides the lobby, turns
 * on the camera and controls, and then branches. The host loads the saved world through Load. A
 * client asks the server for each subsystem's state through commands. Both then send their Steam
 * ID and persona name and ask for a saved position. Most state goes through the GameManager and
 * UIManager singletons, and the persona name is the key prefix for the per-player save entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityStandardAssets.Characters.FirstPerson;
using BayatGames.SaveGameFree;
using DigitalRuby.RainMaker;

    [NetworkSettings(channel = 1)]
    public partial class NetworkPlayer : NetworkBehaviour
    {

        public Text label;

        /// <summary>
        /// Synced Steam ID. WaitForStart sets it locally, and RpcSendSteamID sets it on every
        /// client.
        /// </summary>
        [SyncVar] public ulong steamId;

        [HideInInspector] public Animator animator;

        private NetworkPlayer target;

        [HideInInspector] public ControllableCharacter controllableCharacter;
        private FirstPersonController firstPerson;

        public Camera myCamera;

        public GameObject myMapVisualObject;

        public Smartphone smartphone;

        /// <summary>
        /// Game time of the last "SaveDate" write. SaveGame_OnSaved uses it to limit those writes
        /// to one per second.
        /// </summary>
        private float lastSaveTime;

        [HideInInspector] public bool loaded;

        private bool fuelNotificationSended = false;

        private float lastDirUpdateTime = 0;
        private float lastInteractionTime = 0;


        /// <summary>
        /// Synced Steam persona name. It is the prefix of the "_Cash" and "Position_" save keys.
        /// </summary>
        [SyncVar] public string characterName;

        private float rtt;
        private float pingCheckTime;

        private float rttTime;

        /// <summary>
        /// Caches components here so they are ready before Start. Start reads animator at once, and
        /// animator is taken from the children, not from this object.
        /// </summary>
        public void Awake()
        {
            firstPerson = GetComponent<FirstPersonController>();
            controllableCharacter = GetComponent<ControllableCharacter>();
            animator = GetComponentInChildren<Animator>();
        }

        void Start()
        {
            animator.SetBool("NotDriver", true);

            // Every instance registers itself, remote players included.
            GameManager.instance.networkPlayers.Add(this);
        }

        /// <summary>
        /// Runs on the server. It loads cash under the name-based key, and 100 is returned when the
        /// key is missing. For example, chrname "P1" reads "P1_Cash". It then broadcasts the ID,
        /// the name and the cash together.
        /// </summary>
        [Command]
        void CmdSendSteamID(ulong id, string chrname)
        {
            NetworkcharacterName = chrname;
            CallRpcSendSteamID(id , chrname, SaveGame.Load(chrname + "_Cash", 100f));
        }

        [ClientRpc]
        void RpcSendSteamID(ulong id , string chrname, float cash)
        {
            NetworksteamId = id;

            if (isLocalPlayer && characterName == chrname)
            {
                GameManager.instance.myCash = cash;
                UIManager.instance.totalCashTextToMe.text = cash.ToString("F1");
            }

            NetworkcharacterName = chrname;
        }

        [Command]
        void CmdSendAllSteamIDs()
        {
            CallRpcSendAllSteamIDs();
        }

        /// <summary>
        /// The call goes through GameManager.instance.networkPlayer, not this object. So each
        /// client makes its own local player resend its ID and name, and players who joined earlier
        /// become known to later ones.
        /// </summary>
        [ClientRpc]
        void RpcSendAllSteamIDs()
        {
            GameManager.instance.networkPlayer.CallCmdSendSteamID(SteamUser.GetSteamID().m_SteamID,
                SteamFriends.GetFriendPersonaName(SteamUser.GetSteamID()));
        }

        public override void OnStartClient()
        {
            base.OnStartClient();
        }

        public override void OnStartServer()
        {
            base.OnStartServer();
            StartCoroutine(OnStartServerCoroutine());
        }

        /// <summary>
        /// Polls once per frame until all three buy-area singletons exist. Only then is buy info
        /// requested, because the request needs them.
        /// </summary>
        IEnumerator OnStartServerCoroutine()
        {
            while (!Buy_Market.instance || !Buy_WashArea.instance || !Buy_LiftArea.instance)
                yield return null;

            CallCmdRequestBuyInfo();
        }

        /// <summary>
        /// The key uses the server-side characterName. WaitForStart sends CmdSendSteamID just
        /// before this command, so that name is set when the key is built. Without a saved entry
        /// the player goes to the spawn point.
        /// </summary>
        [Command]
        void CmdSendPosition()
        {
            if (SaveGame.Exists("Position_"+characterName))
                CallRpcSetPosition(SaveGame.Load<Vector3>("Position_"+characterName));
            else
                CallRpcSetPosition(GameManager.instance.playerSpawnPosition.transform.position);
        }

        [ClientRpc]
        void RpcSetPosition(Vector3 pos)
        {
            // An enabled CharacterController can override a direct change to transform.position,
            // so it is switched off around the teleport. The rotation is also reset to identity.
            GetComponent<CharacterController>().enabled = false;
            transform.position = pos;
            transform.rotation = Quaternion.Euler(0, 0, 0);
            GetComponent<CharacterController>().enabled = true;
        }

        public override void OnStartLocalPlayer()
        {
            base.OnStartLocalPlayer();

            // Stores the local player before the coroutine starts. Other methods, such as
            // RpcSendAllSteamIDs, reach the player through this reference.
            GameManager.instance.networkPlayer = this;

            // The coroutine runs on GameManager, not on this behaviour.
            GameManager.instance.StartCoroutine(WaitForStart());
        }

        /// <summary>
        /// Strips "(Clone)" so that saved instance names match prefab names; for example,
        /// "Crate(Clone)" becomes "Crate". It searches the network prefab list in order and returns
        /// null when nothing matches. Callers skip null results.
        /// </summary>
        GameObject GetSpawnableObject(string n)
        {
            n = n.Replace("(Clone)", "");

            foreach (GameObject go in SteamNetworkManager.Instance.networkPrefabs)
            {
                if (go.name == n)
                    return go;
            }

            return null;
        }

        /// <summary>
        /// Called only from the host branch of WaitForStart. Each entry is read only if it exists,
        /// so a missing key keeps the current value. The whole body shares one try block. An
        /// exception logs the error and skips every later step, including the save callback
        /// subscription.
        /// </summary>
        void Load()
        {
            try
            {
                if (SaveGame.Exists("Reputation"))
                    GameManager.instance.reputation = SaveGame.Load<int>("Reputation");

                if (SaveGame.Exists("Cash"))
                    GameManager.instance.cashAmount = SaveGame.Load<float>("Cash");

                if (SaveGame.Exists("Fuel"))
                    GameManager.instance.totalFuel = SaveGame.Load<float>("Fuel");

                if (SaveGame.Exists("StationName"))
                    StationManager.instance.OnNameChanged(SaveGame.Load<string>("StationName"));

                UIManager.instance.totalCashText.text = GameManager.instance.cashAmount.ToString("F1");

                UIManager.instance.totalReputationProgressBar.currentPercent = GameManager.instance.reputation;
                UIManager.instance.totalReputationProgressBar.UpdateUI();

                UIManager.instance.totalFuelSlider.currentPercent = GameManager.instance.totalFuel;
                UIManager.instance.totalFuelSlider.UpdateUI();

                if (PlayerPrefs.HasKey("InvertY"))
                {
                    bool inv = PlayerPrefs.GetInt("InvertY") == 1;
                    GameManager.instance.lastInvertYSetTime = Time.time;
                    GetComponent<FirstPersonController>().m_MouseLook.invert = inv;
                    UIManager.instance.invertYToggle.isOn = inv;
                }

                if (SaveGame.Exists("Hunger"))
                    GameManager.instance.hunger = SaveGame.Load<float>("Hunger");

                if (SaveGame.Exists("Thirsty"))
                    GameManager.instance.thirsty = SaveGame.Load<float>("Thirsty");

                if (SaveGame.Exists("GasAreaCost"))
                    Buy_GasArea.staticCost = SaveGame.Load<int>("GasAreaCost");

                if (SaveGame.Exists("NpcData"))
                {
                    List<string> npcData = SaveGame.Load<List<string>>("NpcData");

                    for (int i = 0; i < npcData.Count; i++)
                    {
                        // Each NPC entry is split on "=" and needs at least eight fields. For
                        // example, "a=b=c" gives three fields and is skipped.
                        string[] data = npcData[i].Split(new string[] { "=" }, System.StringSplitOptions.None);
                        if (data.Length > 7)
                            BuyNPC(data[0], data[1], data[2], data[3], data[4], data[5], data[6], data[7]);
                    }
                }

                // A saved hire state is restored only while some purchase is still open.
                if (SaveGame.Exists("HireState") && !GameManager.instance.IsAllBuyed())
                {
                    if (SaveGame.Load<bool>("HireState"))
                    {
                        OnHiredStateChanged(false);
                        BuyNPC(true);
                    }
                }

                Buy_Object[] objects = GameObject.FindObjectsOfType<Buy_Object>();

                foreach (Buy_Object obj in objects)
                {
                    // Ownership keys are built from world positions. An object counts as bought if
                    // its key exists or it is already flagged as bought.
                    if (SaveGame.Exists("Object_" + GameManager.Vector3ToString(obj.transform.position)) || obj.isBuyed)
                        obj.OnBuy(true);
                }

                BuyVehicle[] vehicles = GameObject.FindObjectsOfType<BuyVehicle>();

                foreach (BuyVehicle veh in vehicles)
                {
                    if (SaveGame.Exists("Vehicle_" + GameManager.Vector3ToString(veh.transform.position)))
                    {
                        veh.OnBuy();
                        // A vehicle with a home transform is moved there. VehicleEnter also gets
                        // the pose as its target, so that its own position updates agree.
                        if (veh.homePositionTransform)
                        {
                            veh.transform.position = veh.homePositionTransform.position;
                            veh.transform.rotation = veh.homePositionTransform.rotation;
                            if (veh.GetComponent<VehicleEnter>())
                                veh.GetComponent<VehicleEnter>().TargetPosRotUpdate(veh.homePositionTransform.position, veh.homePositionTransform.rotation);
                        }
                    }
                }

                MarketStall[] stalls = GameObject.FindObjectsOfType<MarketStall>();

                foreach (MarketStall stall in stalls)
                {
                    // Saved stall items are spawned on the server and attached to the stall.
                    // AfterLoadingControl then runs for every stall, including stalls with nothing
                    // saved.
                    if (SaveGame.Exists("MarketStall_" + GameManager.Vector3ToString(stall.transform.position)))
                    {
                        List<string> data = SaveGame.Load<List<string>>("MarketStall_" + GameManager.Vector3ToString(stall.transform.position));
                        if (data != null)
                        {
                            foreach (string n in data)
                            {
                                GameObject prefab = GetSpawnableObject(n);
                                if (!prefab)
                                    continue;

                                var go = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
                                NetworkServer.Spawn(go);
                                stall.collisions.Add(go.transform);
                            }
                        }
                    }

                    stall.AfterLoadingControl();
                }

                if (SaveGame.Exists("FuelTruck"))
                {
                    float amount = SaveGame.Load<float>("FuelTruck");
                    if (amount > 0)
                    {
                        TankerSpawner.instance.OnTankerOrdered(amount);
                    }
                    // The entry is deleted after reading, so a pending tanker is ordered at most
                    // once per load. An amount of zero or less is only deleted.
                    SaveGame.Delete("FuelTruck");
                }

                foreach (Crypto crypto in UIManager.instance.computerPanelComponent.cryptos)
                {
                    if (SaveGame.Exists("Crypto_" + crypto.name))
                    {
                        crypto.haveAmount = SaveGame.Load("Crypto_" + crypto.name, 0f);
                        // Each restored balance is broadcast so that clients show the same amount.
                        CallRpcOnCryptoChanged(crypto.name, crypto.haveAmount);
                    }
                }

                UIManager.instance.computerPanelComponent.LoadCryptos();

                Modification[] modifications = GameObject.FindObjectsOfType<Modification>();

                foreach (Modification modification in modifications)
                {
                    if (modification)
                        modification.LoadModification();
                }

                MarketStall.quitData = SaveGame.Load("ItemQuitData", new List<string>());

                // Each pending item goes to the stall returned by MarketStall.Get(). If that
                // returns null, the item is dropped.
                foreach (string n in MarketStall.quitData)
                {
                    var s = MarketStall.Get();
                    if (s)
                    {
                        GameObject prefab = GetSpawnableObject(n);
                        if (prefab)
                        {
                            GameObject go = Instantiate(prefab,
                                Vector3.zero,
                                Quaternion.identity);
                            NetworkServer.Spawn(go);

                            s.collisions.Add(go.transform);
                        }
                    }
                }

                // The list is then cleared and saved empty, so the same items are not spawned
                // again on the next load.
                MarketStall.quitData = new List<string>();
                SaveGame.Save("ItemQuitData", MarketStall.quitData);

                // Subscribed last, after all loading succeeds. OnDestroy removes it again.
                SaveGame.SaveCallback += SaveGame_OnSaved;
            }
            catch(Exception e)
            {
                Debug.LogError(e.Message + " - " + e.StackTrace);
            }
        }
        private void SaveGame_OnSaved(object obj, string identifier, bool encode, string password, BayatGames.SaveGameFree.Serializers.ISaveGameSerializer serializer, BayatGames.SaveGameFree.Encoders.ISaveGameEncoder encoder, System.Text.Encoding encoding, SaveGamePath path)
        {
            // Runs after each save. The "SaveDate" write is itself a save. If it raises the
            // callback again, lastSaveTime has already been updated, so the check fails and there
            // is no recursion.
            if (Time.time > lastSaveTime + 1)
            {
                lastSaveTime = Time.time;
                SaveGame.Save("SaveDate", DateTime.Now.ToLongDateString());
            }
        }

        void OnDestroy()
        {
            // Runs for every NetworkPlayer on this machine, not only the local one. It writes the
            // position under that player's name.
            SaveGame.Save("Position_" + characterName, transform.position);
            SaveGame.Save("SaveDate", DateTime.Now.ToLongDateString());

            SaveGame.SaveCallback -= SaveGame_OnSaved;
        }

        public VehicleEnter curVehicle;

        /// <summary>
        /// The sequence is: hide the lobby and scene, fade, wait one second, enable the camera and
        /// controls, wait one more second, then branch on host or client.
        /// </summary>
        IEnumerator WaitForStart()
        {
            GameManager.instance.lobbyObjectsParent.SetActive(false);
            GameManager.instance.sceneObjectsParent.SetActive(false);

            UIManager.instance.OnGameStarted();
            ScreenFader.instance.Fade(4);

            yield return new WaitForSeconds(1);

            RainScript.instance.Camera = GetComponent<FirstPersonController>().m_Camera;
            myCamera.gameObject.SetActive(true);

            GetComponent<CharacterController>().enabled = true;
            GetComponent<FirstPersonController>().enabled = true;
            GetComponent<RigidbodyPickUp>().enabled = true;
            GameManager.instance.OnCursorState(true);

            yield return new WaitForSeconds(1f);

            // A client activates the scene objects, spawns them, and waits one second. It then
            // requests each subsystem's state from the server.
            if (!isServer)
            {
                GameManager.instance.sceneObjectsParent.SetActive(true);
                Debug.Log("Spawn Interactables " + NetworkServer.SpawnObjects());
                yield return new WaitForSeconds(1f);
                CallCmdRequestStationInfo();
                CallCmdRequestBuyInfo();
                CallCmdRequestControllingInfo();
                CallCmdVehicleInfo();
                CallCmdVehicleEnterStateSync();
                CallCmdRequestCustomization();
                CallCmdRequestGasCost();
                CallCmdRequestUpgrades();
                CallCmdRequestModification();
            }
            else
            {
                GameManager.instance.sceneObjectsParent.SetActive(true);                
                Debug.Log("Spawn Interactables " + NetworkServer.SpawnObjects());
                // Load searches for Buy_Object instances, so the host waits until at least one
                // exists.
                yield return new WaitUntil(() => FindObjectOfType<Buy_Object>());
                Load();
                yield return new WaitForSeconds(0.5f);

                DayAndNightControl.instance.UpdateNewspaper();
            }

            GameManager.instance.trafficCars = FindObjectsOfType<TrafficCar>();

            // Set locally before sending, so the characterName check in RpcSendSteamID matches on
            // this client.
            NetworksteamId = SteamUser.GetSteamID().m_SteamID;
            NetworkcharacterName = SteamFriends.GetFriendPersonaName(SteamUser.GetSteamID());
            loaded = true;

            // Name before position: CmdSendPosition builds its save key from the name that
            // CmdSendSteamID sets.
            CallCmdSendSteamID(steamId, characterName);
            CallCmdSendPosition();
            CallCmdSendAllSteamIDs();

            AnimationUpdateTrigger("Jump");
        }
        /// <summary>
        /// Reports only vehicles that are enabled and setted. The pump is sent by name, and each
        /// client turns it back into a pump with GetGasPumpWithName.
        /// </summary>
        [Command]
        void CmdVehicleInfo()
        {
            Vehicle[] vehicles = GameObject.FindObjectsOfType<Vehicle>();

            foreach (Vehicle veh in vehicles)
            {
                if (veh.enabled && veh.setted)
                {
                    CallRpcVehicleInfo(veh.netId, veh.transform.position, veh.transform.rotation, veh.gasPump.name);
                }
            }
        }
        /// <summary>
        /// Looks up the gas point by name through VehicleSpawner and returns its pump.
        /// </summary>
        GasPump GetGasPumpWithName(string name)
        {
            return VehicleSpawner.instance.GetGasPointWithName(name).gasPump;
        }
        [ClientRpc]
        void RpcVehicleInfo(NetworkInstanceId id, Vector3 pos, Quaternion rot, string gasPumpName)
        {
            // The host already has the vehicle state, so only pure clients apply it, through
            // AsyncVehicleInfo on GameManager.
            if (isServer)
                return;

            GameManager.instance.StartCoroutine(AsyncVehicleInfo(id, pos, rot, gasPumpName));
        }

        private float lastHitTime;
        private float lastTrafficResetTime;
    }

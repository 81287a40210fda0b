/*
 * Holds the station's shared game state as a scene-wide singleton. This covers cash, fuel, price
 * multipliers, hunger and thirst, NPC and customer objects, and UI hooks that other scripts reach
 * through instance. Start restores saved prices, colour and the auto-order flag, then schedules
 * periodic reassignment of idle NPC wait spots. While a local networkPlayer is assigned, Update
 * handles the escape menu, map key, fuel checks and crypto UI. FixedUpdate drains hunger and
 * thirst, raises warnings or a hospital teleport, and steps traffic cars (server only) and
 * carriables. Static math helpers and array/list extensions follow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BayatGames.SaveGameFree;
using EdyCommonTools;
using Michsky.UI.ModernUIPack;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Random = UnityEngine.Random;

/// <summary>
/// The negative order runs Awake before scripts at the default order, so instance is set before
/// they read it.
/// </summary>
[DefaultExecutionOrder(-10)]
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Overwritten by each Awake, so the most recently woken GameManager is the one everyone sees.
    /// </summary>
    public static GameManager instance;
    public List<ControllableCharacter> controllableCharacters = new List<ControllableCharacter>();
    public List<NetworkPlayer> networkPlayers = new List<NetworkPlayer>();
    [HideInInspector]
    public NetworkPlayer networkPlayer;
    /// <summary>
    /// Checked by OnSpinButtonClick. The auto fuel order checks cashAmount instead.
    /// </summary>
    public float myCash = 100;
    public float totalFuel = 100;
    public float maximumFuel = 100;
    /// <summary>
    /// Static, so it keeps the last value set by OnCursorState across instances.
    /// </summary>
    public static bool cursorLock;
    public string stationName = "Station";
    public GameObject piUiObject;
    public LayerMask interactableLayer;
    public LayerMask windowLayer;
    [HideInInspector]
    public float fuelPriceMultiplier = 1;
    [HideInInspector]
    public float sodaPriceMultiplier = 1;
    [HideInInspector]
    public float iceCreamPriceMultiplier = 1;
    [HideInInspector]
    public float snackPriceMultiplier = 1;
    [HideInInspector]
    public float carWashPriceMultiplier = 1;
    [HideInInspector]
    public float wheelPumpPriceMultiplier = 1;
    [HideInInspector]
    public float cigarettePriceMultiplier = 1;
    [HideInInspector]
    public float beerPriceMultiplier = 1;
    [HideInInspector]
    public float sardinePriceMultiplier = 1;
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    private float lastDelaySendTime;
    public GameObject lobbyObjectsParent, sceneObjectsParent;
    public float cashAmount;
    public GameObject[] soilObjects;
    public Transform toiletPositionTransform;
    public GameObject[] customerObjects;
    public GameObject policeCustomerObject;
    public GameObject advertisementPlaneObject;
    public GameObject advertisementWorkerObject;
    public Spline planeSpline;
    public LayerMask vehicleHitLayers;
    /// <summary>
    /// Starts at 50. This class neither reads nor changes it.
    /// </summary>
    public int reputation = 50;
    public Transform hospitalSpawnPositionTransform;
    /// <summary>
    /// Both start at 100 and are drained in FixedUpdate. The hospital check fires at zero or below.
    /// </summary>
    public float hunger = 100, thirsty = 100;
    public Toilet[] toilets;
    public Transform[] patrolPositionTransforms;
    // Profit
    [HideInInspector] public int totelOrderAmount;
    [HideInInspector] public int totalSellAmount;
    [HideInInspector] public float totalEarnAmount;
    [HideInInspector] public float totalProfitAmount;
    [HideInInspector] public int inMarketSnackCount;
    [HideInInspector] public int inMarketSodaCount;
    [HideInInspector] public int inMarketIceCreamCount;
    [HideInInspector] public int inMarketBeerCount;
    [HideInInspector] public int inMarketCigaretteCount;
    [HideInInspector] public int inMarketSardineCount;
    // Jobs
    [HideInInspector]
    public bool currentNewspaperEmployeeCanFuel = true;
    [HideInInspector]
    public bool currentNewspaperEmployeeCanMarket = true;
    [HideInInspector]
    public bool currentNewspaperEmployeeCanWash;
    [HideInInspector]
    public bool currentNewspaperEmployeeCanRepair;

    [HideInInspector]
    public int payoutPerDay = 5;
    [HideInInspector]
    public int payoutForEmployee = 100;
    /// <summary>
    /// IsAllBuyed compares the number of controllable characters against this.
    /// </summary>
    [HideInInspector]
    public int buyableAiCount = 2;
    public GameObject playerSpawnPosition, aiSpawnPosition, girlSleepPosition;
    [HideInInspector]
    public bool hired;
    public GameObject airPumpObject;
    public Material buyMaterial;
    public TrafficCar[] trafficCars;
    public GameObject marketBodyguardObject;
    public GameObject marketCleanerObject;
    public GameObject throwedCupObject;
    public TextMesh fuelPriceText;
    public Material stationColorMat;
    public List<Carriable> carriables = new List<Carriable>();
    public Color[] vehicleColors;

    public Transform marketWaitPos, repairWaitPos;
    /// <summary>
    /// Reset at the start of each SetAIWaitPositions pass, so each spot gets at most one waiter per
    /// pass.
    /// </summary>
    private bool marketHasWaiter, repairHasWaiter;
    [HideInInspector]
    public bool atmMailAccepted;
    [HideInInspector]
    public bool playerHasBed;
    [HideInInspector]
    public bool autoFuelOrder;
    /// <summary>
    /// Latches after an automatic order so no second order is placed until fuel climbs above 60.
    /// </summary>
    private bool fuelOrdered;
    /// <summary>
    /// Each flag makes its warning fire once per drop below 30. It is cleared again only when the
    /// value rises above 30.
    /// </summary>
    private bool hungerNotificationSended;
    private bool thirstyNotificationSended;
    private float lastNoFuelNotificationSendTime;
    [HideInInspector]
    public float lastInvertYSetTime;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Compares doingWhat by exact string equality. Returns false for an empty list.
    /// </summary>
    public bool IsAnyNpcDoingThisTask(string taskName)
    {
        for (int i = 0; i < controllableCharacters.Count; i++)
        {
            if (controllableCharacters[i].doingWhat == taskName)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the first dirty toilet in array order, or null when none is dirty.
    /// </summary>
    public Toilet IsAnyToiletDirty()
    {
        foreach (var item in toilets)
        {
            if (item.isDirty)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// Runs every 20 seconds via InvokeRepeating in Start. Characters the player is controlling are
    /// skipped. The first free canMarket character takes the market spot and the first remaining
    /// canLift character takes the repair spot. Everyone else gets a random patrol point, so
    /// patrolPositionTransforms must not be empty. The integer Random.Range excludes its upper
    /// bound, so every index stays valid.
    /// </summary>
    private void SetAIWaitPositions()
    {
        marketHasWaiter = repairHasWaiter = false;
        foreach (ControllableCharacter item in controllableCharacters)
        {
            if (!item.isControlling)
            {
                // A character with both flags fills the market spot first. Only a later canLift
                // character can then take the repair spot.
                if (!marketHasWaiter && item.canMarket)
                {
                    marketHasWaiter = true;
                    item.basePos = marketWaitPos.position;
                }
                else if (!repairHasWaiter && item.canLift)
                {
                    repairHasWaiter = true;
                    item.basePos = repairWaitPos.position;
                }
                else
                {
                    item.basePos = patrolPositionTransforms[Random.Range(0, patrolPositionTransforms.Length)].position;
                }
            }
        }
    }
    private void Start()
    {
        piUiObject.SetActive(true);
        foreach (var item in soilObjects)
        {
            item.SetActive(false);
        }
        // Each multiplier keeps its inspector default of 1 unless a saved value exists.
        if (SaveGame.Exists("fuelPriceMultiplier"))
        {
            fuelPriceMultiplier = SaveGame.Load<float>("fuelPriceMultiplier");
            // The base fuel price is 0.75. For example, a saved multiplier of 1.2 shows "0.90$".
            // Without a save, the text is left unchanged.
            fuelPriceText.text = (0.75f * fuelPriceMultiplier).ToString("F2") + "$";
        }
        if (SaveGame.Exists("sodaPriceMultiplier"))
        {
            sodaPriceMultiplier = SaveGame.Load<float>("sodaPriceMultiplier");
        }
        if (SaveGame.Exists("iceCreamPriceMultiplier"))
        {
            iceCreamPriceMultiplier = SaveGame.Load<float>("iceCreamPriceMultiplier");
        }
        if (SaveGame.Exists("snackPriceMultiplier"))
        {
            snackPriceMultiplier = SaveGame.Load<float>("snackPriceMultiplier");
        }
        if (SaveGame.Exists("carWashPriceMultiplier"))
        {
            carWashPriceMultiplier = SaveGame.Load<float>("carWashPriceMultiplier");
        }
        if (SaveGame.Exists("wheelPumpPriceMultiplier"))
        {
            wheelPumpPriceMultiplier = SaveGame.Load<float>("wheelPumpPriceMultiplier");
        }
        if (SaveGame.Exists("cigarettePriceMultiplier"))
        {
            cigarettePriceMultiplier = SaveGame.Load<float>("cigarettePriceMultiplier");
        }
        if (SaveGame.Exists("beerPriceMultiplier"))
        {
            beerPriceMultiplier = SaveGame.Load<float>("beerPriceMultiplier");
        }
        if (SaveGame.Exists("sardinePriceMultiplier"))
        {
            sardinePriceMultiplier = SaveGame.Load<float>("sardinePriceMultiplier");
        }
        if (SaveGame.Exists("StationColor"))
        {
            Color stationColor = SaveGame.Load<Color>("StationColor");
            stationColorMat.color = stationColor;
            // UIManager.instance must already exist by Start for the saved colour to be applied.
            UIManager.instance.curStationColorImage.color = stationColor;
        }
        if (SaveGame.Exists("AutoFuelOrder"))
        {
            autoFuelOrder = SaveGame.Load<bool>("AutoFuelOrder");
        }
        // First call after 20 seconds, then every 20 seconds.
        InvokeRepeating("SetAIWaitPositions", 20, 20);
        // Creates a temporary air pump copy that is destroyed two seconds later.
        Destroy(Instantiate(airPumpObject), 2f);
    }

    public void PlayAgain()
    {
        SteamNetworkManager.Instance.Disconnect();
    }

    public void CloseEscapeMenu()
    {
        OnCursorState(true);
        UIManager.instance.escapeMenu.GetComponent<ModalWindowManager>().CloseWindow();
    }    

    void Update()
    {
        // All input, fuel and crypto updates wait until a local network player has been assigned.
        if (networkPlayer)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (UIManager.instance.escapeMenu.GetComponent<ModalWindowManager>().isOn)
                {
                    CloseEscapeMenu();
                }
                else
                {
                    // Opening the menu unlocks and shows the cursor. Only the host refreshes the
                    // kick list. Three other panels are hidden so they don't stay open behind the
                    // menu.
                    OnCursorState(false);
                    if (networkPlayer.isServer)
                    {
                        KickManager.instance.Refresh();
                    }
                    UIManager.instance.escapeMenu.GetComponent<ModalWindowManager>().OpenWindow();
                    UIManager.instance.discountPanel.SetActive(false);
                    UIManager.instance.stationNamePanel.SetActive(false);
                    UIManager.instance.selectableCryptoPanel.SetActive(false);
                }
            }
            else if (Input.GetKeyDown(InputManager.instance.GetKey("Map")))
            {
                // The map only toggles while the cursor is hidden, that is, while OnCursorState
                // has it locked.
                if (!Cursor.visible)
                {
                    UIManager.instance.mapUIObject.SetActive(!UIManager.instance.mapUIObject.activeSelf);
                }
            }
            UpdateFuel();
            if (UIManager.instance && UIManager.instance.computerPanelComponent)
            {
                UIManager.instance.computerPanelComponent.UpdateCrypto();
            }
        }
    }

    public bool IsAllBuyed()
    {
        // True once the number of controllable characters reaches the purchasable limit (2 by
        // default).
        if (controllableCharacters.Count >= buyableAiCount)
        {
            return true;
        }
        return false;
    }

    private void OnDisable()
    {
        // Saved on disable so the survival stats can be restored later under these keys.
        SaveGame.Save("Hunger", hunger);
        SaveGame.Save("Thirsty", thirsty);
    }

    private void FixedUpdate()
    {
        if (networkPlayer)
        {
            // Hunger drops 1 point every 25 seconds and thirst 1 point every 10 seconds. From 100,
            // thirst reaches the 30 warning after 700 seconds and hunger after 1750 seconds.
            hunger -= Time.fixedDeltaTime / 25;
            thirsty -= Time.fixedDeltaTime / 10;
            if (hunger < 30)
            {
                if (!hungerNotificationSended)
                {
                    hungerNotificationSended = true;
                    NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Condition"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouAreHungry"));
                }
            }
            if (thirsty < 30)
            {
                if (!thirstyNotificationSended)
                {
                    thirstyNotificationSended = true;
                    NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Condition"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouAreThirsty"));
                }
            }
            // Checked every physics step. Inside a vehicle, SendToHospital only pins both values
            // to 0, so this keeps firing until the player leaves it.
            if (hunger <= 0 || thirsty <= 0)
            {
                SendToHospital();
            }
            // A value of exactly 30 neither warns nor resets the flag. After the hospital raises
            // stats to 30, a new warning needs a rise above 30 first.
            if (hunger > 30)
            {
                if (hungerNotificationSended)
                {
                    hungerNotificationSended = false;
                }
            }
            if (thirsty > 30)
            {
                if (thirstyNotificationSended)
                {
                    thirstyNotificationSended = false;
                }
            }
            UIManager.instance.hungerProgressBar.currentPercent = hunger;
            UIManager.instance.thirstyProgressBar.currentPercent = thirsty;
            UIManager.instance.hungerProgressBar.UpdateUI();
            UIManager.instance.thirstyProgressBar.UpdateUI();
            // Traffic cars are stepped only on the host. Carriables are stepped on every peer with
            // a local player.
            if (networkPlayer.isServer && trafficCars != null)
            {
                for (int i = 0; i < trafficCars.Length; i++)
                {
                    trafficCars[i].FixedUpdateMe();
                }
            }
            for (int i = 0; i < carriables.Count; i++)
            {
                // Destroyed Unity objects test false, so removed carriables left in the list are
                // skipped rather than called.
                if (carriables[i])
                {
                    carriables[i].FixedUpdateMe();
                }
            }
        }
    }

    /// <summary>
    /// Outside a vehicle, the stats are raised to at least 30 so the zero check does not fire again
    /// right away. The player is then teleported to the hospital spawn point.
    /// </summary>
    public void SendToHospital()
    {
        if (networkPlayer.curVehicle)
        {
            hunger = 0;
            thirsty = 0;
            return;
        }
        if (hunger < 30)
        {
            hunger = 30;
        }
        if (thirsty < 30)
        {
            thirsty = 30;
        }
        ScreenFader.instance.Fade(2f);
        // The CharacterController is disabled during the move so the teleport is not overridden by
        // the controller. It is re-enabled afterwards.
        networkPlayer.GetComponent<CharacterController>().enabled = false;
        networkPlayer.transform.position = hospitalSpawnPositionTransform.position;
        networkPlayer.GetComponent<CharacterController>().enabled = true;
    }
    
    /// <summary>
    /// Same teleport to the hospital spawn point as SendToHospital, but with a shorter fade and no
    /// change to hunger or thirst.
    /// </summary>
    public void ResetPosition()
    {
        if (networkPlayer.curVehicle)
        {
            return;
        }
        ScreenFader.instance.Fade(1f);
        networkPlayer.GetComponent<CharacterController>().enabled = false;
        networkPlayer.transform.position = hospitalSpawnPositionTransform.position;
        networkPlayer.GetComponent<CharacterController>().enabled = true;
    }

    /// <summary>
    /// Called from Update every frame.
    /// </summary>
    public void UpdateFuel()
    {
        if (autoFuelOrder)
        {
            if (!fuelOrdered)
            {
                if (totalFuel <= 20)
                {
                    // No automatic order during the first 100 seconds after the level loads.
                    if (Time.timeSinceLevelLoad > 100)
                    {
                        float missingFuel = maximumFuel - totalFuel;
                        // Costs 4.5 per missing unit with a floor of 20. For example, max 100 and
                        // fuel 15 gives 85 missing, costing 382.5. With 4 missing, 18 is raised to
                        // 20.
                        float totalPrice = Mathf.Max(missingFuel * 4.5f, 20);
                        // Skipped while any FuelTruck exists in the scene, or when cashAmount
                        // can't cover the price. In both cases the check repeats next frame.
                        if (!FindObjectOfType<FuelTruck>())
                        {
                            if (cashAmount >= totalPrice)
                            {
                                fuelOrdered = true;
                                NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_OrderCompleteHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_FuelOrderComplete"));
                                networkPlayer.OnAddCash(-totalPrice);
                                TankerSpawner.instance.OnTankerOrdered(missingFuel);
                            }
                        }
                    }
                }
            }
        }
        if (totalFuel <= 1)
        {
            // Repeats the empty-tank notification at most once every 15 seconds while fuel is at
            // or below 1.
            if (Time.time > lastNoFuelNotificationSendTime + 15)
            {
                lastNoFuelNotificationSendTime = Time.time;
                NotificationController.instance.SendNotification("No Fuel", LocalizationManager.instance.GetLocalizedTextWithKey("NoFuelLeft"));
            }
        }
        if (fuelOrdered)
        {
            // Clearing the latch only above 60 keeps a delivery in progress from triggering a
            // second order.
            if (totalFuel > 60)
            {
                fuelOrdered = false;
            }
        }
        // The fuel amount is shown directly as the slider percentage.
        UIManager.instance.totalFuelSlider.currentPercent = totalFuel;
        UIManager.instance.totalFuelSlider.UpdateUI();
    }

    public void OnEquip(int index)
    {
        networkPlayer.GetComponent<Equipment>().OnEquip(index);
    }
    
    public void AddMail(string keyToHeader, string keyToMessage)
    {
        List<string> mailData = new List<string>();
        if (SaveGame.Exists("MailData"))
        {
            mailData = SaveGame.Load<List<string>>("MailData");
        }
        // Each mail is stored as "header=message=No" and appended to the saved "MailData" list,
        // which is created on first use.
        string curMail = keyToHeader + "=" + keyToMessage + "=No";
        mailData.Add(curMail);
        SaveGame.Save<List<string>>("MailData", mailData);
    }
    
    public void SetInvertY()
    {
        // Calls within half a second of the last accepted toggle are ignored.
        if (Time.time < lastInvertYSetTime + .5f)
        {
            return;
        }
        lastInvertYSetTime = Time.time;
        bool isInvert = networkPlayer.GetComponent<FirstPersonController>().m_MouseLook.invert;
        isInvert = !isInvert;
        networkPlayer.GetComponent<FirstPersonController>().m_MouseLook.invert = isInvert;
        // Persisted as 1 or 0 in PlayerPrefs, and the settings toggle is synced to the new state.
        PlayerPrefs.SetInt("InvertY", isInvert ? 1 : 0);
        UIManager.instance.invertYToggle.isOn = isInvert;
    }

    public void CloseSpinPanel()
    {
        // Disables the last-used slot machine and clears the reference, so spin and bet calls do
        // nothing until another machine is set.
        if (SlotMachine.last)
        {
            SlotMachine.last.enabled = false;
        }
        SlotMachine.last = null;
    }

    public void OnSpinButtonClick()
    {
        if (SlotMachine.last)
        {
            // The bet is deducted from the local player before the machine spins. With too little
            // cash, a localized notice states the bet amount instead.
            if (myCash >= SlotMachine.last._playerBet)
            {
                networkPlayer.OnAddCashToMe((-SlotMachine.last._playerBet));
                SlotMachine.last.OnSpinButtonClick();
            }
            else
            {
                NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThisHeader"), string.Format(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThis"), SlotMachine.last._playerBet + "$"));
            }
        }        
    }

    public void Bet(int amount)
    {
        if (SlotMachine.last)
        {
            SlotMachine.last.Bet(amount);
        }
    }

    public void OnCursorState(bool newState)
    {
        // true locks and hides the cursor; false frees and shows it.
        cursorLock = newState;
        Cursor.lockState = cursorLock ? CursorLockMode.Locked : CursorLockMode.None;
        Cursor.visible = !cursorLock;
    }

    public void OnClickClose()
    {
        Application.Quit();
    }

    public void OnClickDisconnect()
    {
        SteamNetworkManager.Instance.Disconnect();
    }

    public static string Vector3ToString(Vector3 data)
    {
        // Rounds each component to the nearest integer. For example, (1.6, -2.4, 3.2) becomes
        // "2--2-3", because a negative value adds its own minus sign after the separator.
        float x = Mathf.RoundToInt(data.x);
        float y = Mathf.RoundToInt(data.y);
        float z = Mathf.RoundToInt(data.z);
        return (x + "-" + y + "-" + z);
    }

    /// <summary>
    /// Squared length without a square root, for cheap distance comparisons.
    /// </summary>
    public static float SqrMagnitude(Vector3 a)
    {
        return a.x * a.x + a.y * a.y + a.z * a.z;
    }

    public static float Distance(Vector3 a, Vector3 b)
    {
        // Euclidean distance written out by hand. It gives the same result as the length of a - b.
        Vector3 vector = new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        return Mathf.Sqrt(vector.x * vector.x + vector.y * vector.y + vector.z * vector.z);
    }
}
/// <summary>
/// Extension helpers for shuffling lists and cutting arrays into fixed-size pieces.
/// </summary>
public static class IListExtensions
{
    /// <summary>
    /// Fisher-Yates shuffle in place. Each position i swaps with a random index from i to count -
    /// 1, because the integer Random.Range excludes its maximum. Lists of zero or one element are
    /// left as they are.
    /// </summary>
    public static void Shuffle<T> (this IList<T> ts) {
        var count = ts.Count;
        var last = count - 1;
        for (var i = 0; i < last; ++i) {
            var r = UnityEngine.Random.Range(i, count);
            var tmp = ts[i];
            ts[i] = ts[r];
            ts[r] = tmp;
        }
     }
     /// <summary>
     /// Copies length elements starting at index. If that runs past the end, only the remaining
     /// elements are copied. With padToLength, the result still has length slots and the tail holds
     /// default values. For example, 5 elements with index 3 and length 4 copy 2 elements. index
     /// must not exceed source.Length, or the element count goes negative and the copy throws.
     /// </summary>
     public static T[] CopySlice<T>(this T[] source, int index, int length, bool padToLength = false)
     {
         int numElementsInSlice = length;
         T[] output = null;
         if (source.Length < (index + length))
         {
             numElementsInSlice = (source.Length - index);
             if (padToLength == true)
             {
                 output = new T[length];  // Automatically Padded with Empty Elements
             }
         }

         if (output == null)
         {
             output = new T[numElementsInSlice];
         }

         Array.Copy(source, index, output, 0, numElementsInSlice);

         return output;
     }

     /// <summary>
     /// Yields consecutive chunks of count elements. For example, 5 elements with count 2 give
     /// [0,1], [2,3], [4], and the last chunk becomes two slots when padded. count must be
     /// positive, or the index never advances.
     /// </summary>
     public static IEnumerable<T[]> Slices<T>(this T[] source, int count,
                                    bool padToLength = false)
    {
        for (var i = 0; i < source.Length;)
        {   //Return the slice AND Increment
            yield return source.CopySlice(i, count, padToLength);
            i += count;
        }
    }
}
/// <summary>
/// Serializable so Unity can show and store it in the inspector. It pairs a named action with a
/// keyboard key, a joystick key and a UI text label.
/// </summary>
[Serializable]
public class GameKey
{
    public string keyName = "Default";
    public KeyCode key;
    public KeyCode joystickKey;
    public Text text;
}

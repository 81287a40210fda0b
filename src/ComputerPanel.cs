/*
 * Drives the computer screen, which has a shop, a fuel order and a crypto market. Each of the six
 * item counts stays between 0 and 20. Every count or slider change goes through UpdateTotalCost,
 * which prices the cart and the fuel and colours both totals by whether cashAmount covers them.
 * Order and OrderTanker share a half-second throttle, charge the total, set the static ordered
 * flag on Truck or FuelTruck and pass the request on for delivery. Crypto prices random-walk only
 * on the server in UpdateCrypto, which saves and syncs them. Holdings are read here but changed
 * only through network player commands.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;

/// <summary>
/// One coin. amount is its current price and lastAmount the price before the last tick, which
/// decides the list colour. haveAmount is the number of units held, and min and max bound each
/// tick's random price step.
/// </summary>
[System.Serializable]
public class Crypto
{
    public string name;
    public float amount;
    [HideInInspector]
    public float lastAmount;
    [HideInInspector]
    public float haveAmount;
    public float min = -0.5f;
    public float max = 0.5f;
}

public class ComputerPanel : MonoBehaviour
{
    /// <summary>
    /// Inspector prices; Start overrides the soda, ice cream and snack prices at runtime.
    /// </summary>
    public float sodaPrice = 1.0f;
    public float iceCreamPrice = 1.0f;
    public float snackPrice = 1.0f;
    public float sardinePrice = 1.0f;
    public float beerPrice = 1.0f;
    public float cigarettePrice = 1.0f;

    /// <summary>
    /// Cart counts, each between 0 and 20, reset to zero whenever the panel is enabled.
    /// </summary>
    [HideInInspector]
    public int iceCreamCount;
    [HideInInspector]
    public int sodaCount;
    [HideInInspector]
    public int snackCount;
    [HideInInspector]
    public int sardineCount;
    [HideInInspector]
    public int beerCount;
    [HideInInspector]
    public int cigaretteCount;
    public Text sodaCountText;
    public Text iceCreamCountText;
    public Text snackCountText;
    public Text sardineCountText;
    public Text beerCountText;
    public Text cigaretteCountText;
    public Text totalCostText;
    public Text totalCostTextOnFurniturePanel;
    public Text totalCostTextOnFuelPanel;
    public Slider fuelSlider;
    public GameObject[] panels;

    /// <summary>
    /// Shared by Order and OrderTanker, so any accepted order attempt blocks both for 0.5 seconds.
    /// </summary>
    float lastOrderTime;

    float totalAmount;
    float totalAmountOnFurnitureMarket;
    float totalAmountOnFuelPanel;
    float fillFuelAmount;

    void Start()
    {
        sodaPrice = 1.0f;
        iceCreamPrice = 4.0f;
        snackPrice = 2.0f;
    }

    private void Update()
    {
        GameManager.instance.OnCursorState(false);
    }

    void OnEnable()
    {
        sodaCount = 0;
        iceCreamCount = 0;
        snackCount = 0;
        sardineCount = 0;
        beerCount = 0;
        cigaretteCount = 0;

        sodaCountText.text = sodaCount.ToString();
        iceCreamCountText.text = iceCreamCount.ToString();
        snackCountText.text = snackCount.ToString();
        sardineCountText.text = sardineCount.ToString();
        beerCountText.text = beerCount.ToString();
        cigaretteCountText.text = cigaretteCount.ToString();

        // The cart total starts from a fixed 30 even with nothing selected; UpdateTotalCost below
        // recomputes it.
        totalAmount = 30.0f;
        fillFuelAmount = 0;

        // The slider starts at the current fuel level, so the initial fill amount is zero.
        fuelSlider.value = GameManager.instance.totalFuel;
        fuelSlider.maxValue = GameManager.instance.maximumFuel;

        UpdateFuelAmount();
        UpdateTotalCost();

        if (HaveUnreadedMail())
        {
            haveMailObject.SetActive(true);
        }
        else
        {
            haveMailObject.SetActive(false);
        }
    }

    /// <summary>
    /// Children are gathered into a list first, so destroying them does not disturb iteration over
    /// the child indices.
    /// </summary>
    void Clear(Transform target)
    {
        List<GameObject> temp = new List<GameObject>();
        for (int i = 0; i < target.childCount; i++)
        {
            temp.Add(target.GetChild(i).gameObject);
        }

        foreach (var item in temp)
        {
            Destroy(item);
        }
    }

    /// <summary>
    /// Also hides every sub-panel, so the next open starts with none of them showing.
    /// </summary>
    public void OnCloseClicked()
    {
        UIManager.instance.computerPanel.SetActive(false);
        GameManager.instance.OnCursorState(true);

        foreach (var item in panels)
        {
            item.SetActive(false);
        }
    }

    public void UpdateSodaCount(bool toUp)
    {
        if (toUp)
            sodaCount++;
        else
            sodaCount--;

        // The clamp keeps repeated clicks inside 0–20, and every change re-prices the cart.
        if (sodaCount < 0)
            sodaCount = 0;
        else if (sodaCount > 20)
            sodaCount = 20;

        sodaCountText.text = sodaCount.ToString();
        UpdateTotalCost();
    }

    /// <summary>
    /// Toggles between full and empty by going through UpdateSodaCount. From 7, the count is set to
    /// 20, then incremented to 21 and clamped back to 20. From 20, it is set to 0, then decremented
    /// to -1 and clamped back to 0. The other Max methods follow the same pattern.
    /// </summary>
    public void MaxSoda()
    {
        if(sodaCount < 20)
        {
            sodaCount = 20;
        }
        else
        {
            sodaCount = 0;
        }

        UpdateSodaCount(sodaCount == 20);
    }

    public void UpdateIceCreamCount(bool toUp)
    {
        if (toUp)
            iceCreamCount++;
        else
            iceCreamCount--;

        if (iceCreamCount < 0)
            iceCreamCount = 0;
        else if (iceCreamCount > 20)
            iceCreamCount = 20;

        iceCreamCountText.text = iceCreamCount.ToString();
        UpdateTotalCost();
    }

    public void MaxIceCream()
    {
        if (iceCreamCount < 20)
        {
            iceCreamCount = 20;
        }
        else
        {
            iceCreamCount = 0;
        }

        UpdateIceCreamCount(iceCreamCount == 20);
    }

    public void UpdateSnackCount(bool toUp)
    {
        if (toUp)
            snackCount++;
        else
            snackCount--;

        if (snackCount < 0)
            snackCount = 0;
        else if (snackCount > 20)
            snackCount = 20;

        snackCountText.text = snackCount.ToString();
        UpdateTotalCost();
    }

    public void MaxSnack()
    {
        if (snackCount < 20)
        {
            snackCount = 20;
        }
        else
        {
            snackCount = 0;
        }

        UpdateSnackCount(snackCount == 20);
    }

    public void UpdateSardineCount(bool toUp)
    {
        if (toUp)
            sardineCount++;
        else
            sardineCount--;

        if (sardineCount < 0)
            sardineCount = 0;
        else if (sardineCount > 20)
            sardineCount = 20;

        sardineCountText.text = sardineCount.ToString();
        UpdateTotalCost();
    }

    public void MaxSardine()
    {
        if (sardineCount < 20)
        {
            sardineCount = 20;
        }
        else
        {
            sardineCount = 0;
        }

        UpdateSardineCount(sardineCount == 20);
    }

    public void UpdateBeerCount(bool toUp)
    {
        if (toUp)
            beerCount++;
        else
            beerCount--;

        if (beerCount < 0)
            beerCount = 0;
        else if (beerCount > 20)
            beerCount = 20;

        beerCountText.text = beerCount.ToString();
        UpdateTotalCost();
    }

    public void MaxBeer()
    {
        if (beerCount < 20)
        {
            beerCount = 20;
        }
        else
        {
            beerCount = 0;
        }

        UpdateBeerCount(beerCount == 20);
    }

    public void UpdateCigaretteCount(bool toUp)
    {
        if (toUp)
            cigaretteCount++;
        else
            cigaretteCount--;

        if (cigaretteCount < 0)
            cigaretteCount = 0;
        else if (cigaretteCount > 20)
            cigaretteCount = 20;

        cigaretteCountText.text = cigaretteCount.ToString();
        UpdateTotalCost();
    }

    public void MaxCigarette()
    {
        if (cigaretteCount < 20)
        {
            cigaretteCount = 20;
        }
        else
        {
            cigaretteCount = 0;
        }

        UpdateCigaretteCount(cigaretteCount == 20);
    }

    /// <summary>
    /// Clamps the slider between the current fuel and the maximum, so the fill amount can never be
    /// negative.
    /// </summary>
    public void UpdateFuelAmount()
    {
        fuelSlider.value = Mathf.Clamp(fuelSlider.value, GameManager.instance.totalFuel, GameManager.instance.maximumFuel);
        UpdateTotalCost();
    }

    void UpdateTotalCost()
    {
        // Example: 3 sodas at 1 and 2 ice creams at 4 give 30 + 3 + 8 = 41.
        totalAmount = 30.0f + (sodaCount * sodaPrice) + (iceCreamCount * iceCreamPrice) + (snackCount * snackPrice) +
        (sardineCount * sardinePrice) + (beerCount * beerPrice) + (cigaretteCount * cigarettePrice);

        totalCostText.text = "Total " + totalAmount + "$";

        totalCostText.color = GameManager.instance.cashAmount >= totalAmount ? Color.green : Color.red;

        fillFuelAmount = fuelSlider.value - GameManager.instance.totalFuel;
        // Fuel costs 4.5 per unit with a minimum charge of 20. Filling 10 units costs 45, while
        // filling 2 units (which would be 9) costs 20.
        totalAmountOnFuelPanel = Mathf.Max(fillFuelAmount * 4.5f, 20);

        totalCostTextOnFuelPanel.text = "Total " + totalAmountOnFuelPanel.ToString("F2") + "$";
        totalCostTextOnFuelPanel.color = GameManager.instance.cashAmount >= totalAmountOnFuelPanel ? Color.green : Color.red;
    }

    public void Order()
    {
        if(Time.time < lastOrderTime + 0.5f)
        {
            return;
        }

        // The throttle starts before the cart, cash and truck checks, so a rejected attempt also
        // blocks retries for half a second.
        lastOrderTime = Time.time;

        if(sodaCount > 0 || iceCreamCount > 0 || snackCount > 0 || sardineCount > 0 || beerCount > 0 || cigaretteCount > 0)
        {
            if (GameManager.instance.cashAmount >= totalAmount)
            {
                // Only one delivery at a time: this returns while a Truck exists or one is already
                // flagged as ordered.
                if (FindObjectOfType<Truck>() || Truck.ordered)
                {
                    return;
                }

                // The flag is raised before charging and spawning, so a second click cannot queue
                // another truck.
                Truck.ordered = true; 

                QuestManager.instance.UpdateQuest("Order Items with Computer");

                NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_OrderCompleteHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_ItemOrderComplete"));

                // The full cart total, including the base 30, is charged, then the six counts are
                // passed to the truck spawn.
                GameManager.instance.networkPlayer.OnAddCash(-totalAmount);
                GameManager.instance.networkPlayer.SpawnDeliveryTruck(sodaCount, iceCreamCount, snackCount, sardineCount, beerCount, cigaretteCount);

                OnCloseClicked();
            }
        }
    }

    public void OrderFurniture()
    {
    }

    public void OrderTanker()
    {
        if (Time.time < lastOrderTime + 0.5f)
        {
            return;
        }

        // A tank within 1 unit of full, or a fill of 1 unit or less, is rejected with a red total.
        // This check runs before the throttle is set, so it does not start the half-second wait.
        if(GameManager.instance.totalFuel >= GameManager.instance.maximumFuel - 1.0f || fillFuelAmount <= 1)
        {
            totalCostTextOnFuelPanel.color = Color.red;
            return;
        }

        lastOrderTime = Time.time;

        // Only one tanker at a time, and only when the shown fuel total is affordable.
        if (!FindObjectOfType<FuelTruck>() && !FuelTruck.ordered)
        {
            if (GameManager.instance.cashAmount >= totalAmountOnFuelPanel)
            {
                FuelTruck.ordered = true;

                QuestManager.instance.UpdateQuest("Order Gas with Computer");

                NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_OrderCompleteHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_FuelOrderComplete"));

                GameManager.instance.networkPlayer.OnAddCash(-totalAmountOnFuelPanel);
                // Charges the fuel total and passes the fill amount (the slider value minus the
                // current fuel) to the tanker spawner.
                TankerSpawner.instance.OnTankerOrdered(fillFuelAmount);

                OnCloseClicked();
            }
        }
    }

    public void ChangeStationColor(Image image)
    {
        // Recolours the shared station material and the UI swatch, and saves the colour under the
        // StationColor key.
        GameManager.instance.stationColorMat.color = image.color;
        UIManager.instance.curStationColorImage.color = image.color;

        SaveGame.Save<Color>("StationColor", image.color);
    }

    public void AutomaticallyFuelOrderStateChange(bool newState)
    {
        // Stores the auto-order setting on GameManager and saves it under the AutoFuelOrder key.
        GameManager.instance.autoFuelOrder = newState;
        SaveGame.Save<bool>("AutoFuelOrder", newState);
    }

    /// <summary>
    /// Seconds until the next price tick; after each tick it is re-rolled between 0.9 and 3.3.
    /// </summary>
    float cryptoUpdateRate = 0.9f;
    public Crypto[] cryptos;
    float lastCryptoUpdateTime;

    public GameObject haveMailObject;
    bool HaveUnreadedMail()
    {
        List<string> datas = new List<string>();

        if (SaveGame.Exists("MailData"))
        {
            datas = SaveGame.Load<List<string>>("MailData");
        }

        for (int i = 0; i < datas.Count; i++)
        {
            string[] splited = datas[i].Split('=');
            if (splited.Length > 2)
            {
                if (splited[2] != "Yes")
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void UpdateCrypto()
    {
        if (!GameManager.instance.networkPlayer)
        {
            return;
        }

        // Nothing happens until a local network player exists and has finished loading.
        if (!GameManager.instance.networkPlayer.loaded)
        {
            return;
        }

        if(Time.time > lastCryptoUpdateTime + cryptoUpdateRate)
        {
            lastCryptoUpdateTime = Time.time;
            cryptoUpdateRate = Random.Range(0.9f, 3.3f);

            // The list is rebuilt before the server changes prices below, so on the server it
            // shows the prices from before this tick.
            if (isActiveAndEnabled)
            {
                UpdateCryptoVisuals();
            }

            // Clients stop here; only the server moves, saves and syncs prices.
            if (!GameManager.instance.networkPlayer.isServer)
            {
                return;
            }

            for (int i = 0; i < cryptos.Length; i++)
            {
                cryptos[i].lastAmount = cryptos[i].amount;
                // Each step is uniform between min and max; for example, a price of 2 with the
                // default ±0.5 lands between 1.5 and 2.5. The price never drops below 0.01.
                cryptos[i].amount += Random.Range(cryptos[i].min, cryptos[i].max);

                if(cryptos[i].amount <= 0.01f)
                {
                    cryptos[i].amount = 0.01f;
                }
            }

            SaveCryptos();
            SyncCryptos();
        }
    }

    /// <summary>
    /// A coin with no saved CryptoGlobal_ value keeps its current amount.
    /// </summary>
    public void LoadCryptos()
    {
        for (int i = 0; i < cryptos.Length; i++)
        {
            cryptos[i].amount = SaveGame.Load<float>("CryptoGlobal_" + cryptos[i].name, cryptos[i].amount);
        }
    }

    public void SaveCryptos()
    {
        for (int i = 0; i < cryptos.Length; i++)
        {
            SaveGame.Save<float>("CryptoGlobal_" + cryptos[i].name, cryptos[i].amount);
        }
    }

    void SyncCryptos()
    {
        for (int i = 0; i < cryptos.Length; i++)
        {
            // Sends one command per coin, identified by its array index, so every peer must list
            // the coins in the same order.
            GameManager.instance.networkPlayer.CallCmdSyncCryptos(i, cryptos[i].amount);
        }
    }

    public Transform cryptosContent;
    public GameObject cryptosUIObject;

    public void UpdateCryptoVisuals()
    {
        // Destroys the previous rows and builds one row per coin, wiring each row's click events
        // to buying and selling.
        Clear(cryptosContent);

        foreach (var item in cryptos)
        {
            GameObject newT = Instantiate(cryptosUIObject, cryptosContent);

            // The label shows the holdings in brackets, and the price uses float's default
            // formatting, not fixed decimals.
            newT.GetComponent<UIContent>().nameText.text = item.name + " (" + item.haveAmount + ")";
            newT.GetComponent<UIContent>().descriptionText.text = "$" + item.amount;

            // Green only for a rise; an unchanged price shows red.
            if (item.amount > item.lastAmount)
            {
                newT.GetComponent<UIContent>().descriptionText.color = Color.green;
            }
            else
            {
                newT.GetComponent<UIContent>().descriptionText.color = Color.red;
            }

            // Single and double primary clicks buy 1 or 10 units at the current price; single and
            // double secondary clicks sell 1 unit or all units held.
            newT.GetComponent<UIContent>().onClickEvent.AddListener(() => BuyCrypto(item, false, true));
            newT.GetComponent<UIContent>().onClickDoubleEvent.AddListener(() => BuyCrypto(item, true, true));

            newT.GetComponent<UIContent>().onSecondClickEvent.AddListener(() => SellCrypto(item, false));
            newT.GetComponent<UIContent>().onSecondClickDoubleEvent.AddListener(() => SellCrypto(item, true));
        }
    }

    /// <summary>
    /// With pay false, the cash check and the charge are skipped and the units are still granted.
    /// Example for x10: a price of 3.2 needs and charges 32.
    /// </summary>
    public void BuyCrypto(Crypto crypto, bool x10, bool pay)
    {
        if (x10)
        {
            if (GameManager.instance.cashAmount >= crypto.amount * 10.0f || !pay)
            {
                if (pay)
                {
                    GameManager.instance.networkPlayer.OnAddCash(-(crypto.amount * 10.0f));
                }

                GameManager.instance.networkPlayer.CallCmdOnCryptoChanged(crypto.name, 10.0f);
                AchievementManager.instance.AddStat("stat_coin", 10);
            }
        }
        else
        {
            if (GameManager.instance.cashAmount >= crypto.amount || !pay)
            {
                if (pay)
                {
                    GameManager.instance.networkPlayer.OnAddCash(-crypto.amount);
                }

                GameManager.instance.networkPlayer.CallCmdOnCryptoChanged(crypto.name, 1.0f);
                AchievementManager.instance.AddStat("stat_coin", 1);
            }
        }
    }

    /// <summary>
    /// Does nothing when no units are held. Selling all pays haveAmount times the current price;
    /// for example, 4 units at 2.5 pay 10, and the holding is then reset. Selling one pays a single
    /// price and removes one unit.
    /// </summary>
    void SellCrypto(Crypto crypto, bool all)
    {
        if (crypto.haveAmount > 0)
        {
            if (all)
            {
                float earnings = crypto.haveAmount * crypto.amount;
                GameManager.instance.networkPlayer.OnAddCash(earnings);
                GameManager.instance.networkPlayer.CallCmdOnCryptoResetted(crypto.name);
            }
            else
            {
                float earnings = 1.0f * crypto.amount;
                GameManager.instance.networkPlayer.OnAddCash(earnings);
                GameManager.instance.networkPlayer.CallCmdOnCryptoChanged(crypto.name, -1.0f);
            }
        }
    }
}

// Money and buying (E1-E13) in a hosted game, driven as the player drives them: looks, Interact, the
// panels' buttons, sliders and input fields. A restart is the program started again on the same save.
using System;
using System.Collections.Generic;
using BayatGames.SaveGameFree;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ShopTests : GameTest
{
    // The station's till and the player's own purse, as a saved game holds them.
    static void Save(float station, float own)
    {
        // The till goes to the SaveGame key Cash; the purse is written by the harness's SavePurse.
        SaveGame.Save("Cash", station);
        SavePurse(own);
    }

    /// <summary>
    /// Collects component T from each child of content, skipping the template child the panel
    /// clones rows from; with no template every child is taken. A child without T adds a null
    /// entry, because GetComponent returns null.
    /// </summary>
    static List<T> Rows<T>(Transform content, GameObject template = null) where T : Component
    {
        var rows = new List<T>();
        for (int i = 0; i < content.childCount; i++)
            if (content.GetChild(i).gameObject != template) rows.Add(content.GetChild(i).GetComponent<T>());
        return rows;
    }

    /// <summary>
    /// The ten purchasable objects, each later found by exact GetType, so a subclass would not
    /// match.
    /// </summary>
    static readonly Type[] ForSale = { typeof(Buy_ATM), typeof(Buy_Bed), typeof(Buy_Chair), typeof(Buy_CoffeeMachine), typeof(Buy_Microwave),
        typeof(Buy_SecurityCamera), typeof(Buy_TV), typeof(Buy_TrashBin), typeof(Buy_WaterDispenser), typeof(Buy_RestaurantChair) };

    [Fact]
    public void InteractBuysEachObjectFromTheTillOrThePlayersPurseAndTheyComeBackBoughtAfterARestart()
    {
        // With 3000 in the till and 1000 in the purse, each item's cost comes off whichever side
        // payFromCashRegister selects, and both totals must match after every Interact.
        Save(3000, 1000);
        HostGame();
        float station = 3000, own = 1000;
        Buy_Object[] all = Object.FindObjectsOfType<Buy_Object>();
        foreach (Type type in ForSale)
        {
            // If a type is absent from the scene, Array.Find returns null and the test fails at
            // isBuyed.
            Buy_Object item = Array.Find(all, o => o.GetType() == type);
            Assert.False(item.isBuyed);
            Interact(item);
            Assert.True(item.isBuyed, type.Name);
            if (item.payFromCashRegister) station -= item.cost; else own -= item.cost;
            Assert.Equal(station, Game.cashAmount);
            Assert.Equal(own, Game.myCash);
        }
        // Purchases apply side effects: the bed sets playerHasBed and its prompt becomes
        // Interact_Use, the camera is enabled, the trash bin gets a TrashBin and a trigger
        // collider, and the restaurant chair joins the static list.
        Assert.True(Game.playerHasBed);
        Assert.True(Find<Buy_SecurityCamera>().cam.enabled);
        Assert.True(Find<Buy_TrashBin>().GetComponent<TrashBin>() && Find<Buy_TrashBin>().GetComponent<Collider>().isTrigger);
        Assert.Contains(Find<Buy_RestaurantChair>(), Buy_RestaurantChair._RestaurantChairs);
        Assert.Equal("Interact_Use", Find<Buy_Bed>().interactInfo);

        // After a restart every object loads as bought with the same money, and the restaurant
        // chair list holds one entry, so restoring does not register the chair twice.
        Restart();
        all = Object.FindObjectsOfType<Buy_Object>();
        foreach (Type type in ForSale)
            Assert.True(Array.Find(all, o => o.GetType() == type).isBuyed, type.Name);
        Assert.Equal(station, Game.cashAmount);
        Assert.Equal(own, Game.myCash);
        Assert.True(Game.playerHasBed && Find<Buy_SecurityCamera>().cam.enabled);
        Assert.Single(Buy_RestaurantChair._RestaurantChairs);
        AssertNoExceptions();
    }

    [Fact]
    public void AShortfallInTheTillOrThePurseRefusesThePurchase()
    {
        // Both sides are short: the ATM needs 150 and the bed 200, as the refusal notices state,
        // and nothing is bought or charged.
        Save(100, 30);
        NetworkPlayer player = HostGame();
        WaitForNotices();
        Buy_ATM atm = Find<Buy_ATM>();
        Buy_Bed bed = Find<Buy_Bed>();
        Interact(atm);
        Interact(bed);
        Assert.False(atm.isBuyed || bed.isBuyed);
        Assert.Equal(100, Game.cashAmount);
        Assert.Equal(30, Game.myCash);
        List<string> notices = Notices();
        Assert.Contains(notices, n => n.EndsWith(": You need 150$ to do this."));
        Assert.Contains(notices, n => n.EndsWith(": You need 200$ to do this."));

        // Adding 50 brings the till to exactly 150, so after the RPC step the ATM is bought, the
        // till reaches 0 and the purse stays 30.
        player.OnAddCash(50);
        Host.Step();
        Interact(atm);
        Assert.True(atm.isBuyed);
        Assert.Equal(0, Game.cashAmount);
        Assert.Equal(30, Game.myCash);
        AssertNoExceptions();
    }

    [Fact]
    public void BuyingAreasUnlocksThemTheGasAreaCostRisesAndAllStayBoughtAfterARestart()
    {
        Save(5000, 1000);
        HostGame();
        Buy_GasArea gas = Find<Buy_GasArea>();
        // After one step the gas area costs 1000, and station path 1 still exists.
        Host.Step();
        Assert.Equal(1000, gas.cost);
        Assert.True(VehicleToStationTrigger.instance.stationPaths[1].exists);
        Buy_Object[] areas = { gas, Find<Buy_Home>(), Find<Buy_Market>(), Find<Buy_WashArea>(), Find<Buy_LiftArea>(), Find<Buy_Restaurant>() };
        float station = 5000, own = 1000;
        foreach (Buy_Object area in areas)
        {
            // Cost is subtracted before Interact, because buying the gas area raises
            // Buy_GasArea.staticCost from 1000 to 2000.
            if (area.payFromCashRegister) station -= area.cost; else own -= area.cost;
            Interact(area);
            Assert.True(area.isBuyed, area.name);
            // A bought area can no longer be interacted with and hides its mesh renderer and
            // collider.
            Assert.False(area.canInteractable || area.GetComponent<MeshRenderer>().enabled || area.GetComponent<MeshCollider>().enabled);
        }
        Assert.Equal(station, Game.cashAmount);
        Assert.Equal(own, Game.myCash);
        Assert.Equal(2000, Buy_GasArea.staticCost);
        // Buying the gas area removes station path 1 and hides disableObject; the other areas
        // leave the register, wash machine, lift and restaurant unlocked.
        Assert.False(VehicleToStationTrigger.instance.stationPaths[1].exists);
        Assert.False(gas.disableObject.activeSelf);
        Assert.True(CashRegister.instance.isUnlocked && CarWashMachine.instance.isUnlocked && VehicleLift.instance.isUnlocked && RestaurantManager.isUnlocked);

        // The raised gas cost, the removed path, the unlocks and the till are all restored from
        // the save.
        Restart();
        foreach (Type type in new[] { typeof(Buy_GasArea), typeof(Buy_Home), typeof(Buy_Market), typeof(Buy_WashArea), typeof(Buy_LiftArea), typeof(Buy_Restaurant) })
            Assert.True(Array.Find(Object.FindObjectsOfType<Buy_Object>(), o => o.GetType() == type).isBuyed, type.Name);
        Assert.Equal(2000, Buy_GasArea.staticCost);
        Assert.False(VehicleToStationTrigger.instance.stationPaths[1].exists);
        Assert.True(CashRegister.instance.isUnlocked && CarWashMachine.instance.isUnlocked && VehicleLift.instance.isUnlocked && RestaurantManager.isUnlocked);
        Assert.Equal(station, Game.cashAmount);
        AssertNoExceptions();
    }

    [Fact]
    public void TheAtmMovesCashBetweenThePurseAndTheTillWithinWhatEachHolds()
    {
        // Till 500 and purse 100; the first Interact buys the ATM for 150 from the till, leaving
        // 350, and the second opens its panel.
        Save(500, 100);
        HostGame();
        Buy_ATM atm = Find<Buy_ATM>();
        Interact(atm);
        Interact(atm);
        GameObject hud = UIManager.instance.atmHudObject;
        Assert.True(hud.activeSelf);
        ATM_Panel panel = hud.GetComponent<ATM_Panel>();
        Assert.Equal("0", panel.inputField.text);

        // Deposit moves purse to till: 100 − 60 = 40 and 350 + 60 = 410; withdrawing 25 gives 65
        // and 385.
        panel.inputField.text = "60";
        Click(panel, "Deposit");
        Assert.Equal(40, Game.myCash);
        Assert.Equal(410, Game.cashAmount);
        panel.inputField.text = "25";
        Click(panel, "Withdraw");
        Assert.Equal(65, Game.myCash);
        Assert.Equal(385, Game.cashAmount);
        Assert.Equal("385$", panel.bankMoneyText.text);
        Assert.Equal("65$", panel.myMoneyText.text);

        // Each attempt is refused: 66 exceeds the purse of 65, 386 exceeds the till of 385, one
        // amount is negative and one is not a number, so both totals stay put.
        foreach (var (text, button) in new[] { ("66", "Deposit"), ("386", "Withdraw"), ("-5", "Withdraw"), ("ten", "Deposit") })
        {
            panel.inputField.text = text;
            Click(panel, button);
        }
        Assert.Equal(65, Game.myCash);
        Assert.Equal(385, Game.cashAmount);
        // The open panel shows the cursor; Close hides the panel and locks the cursor again.
        Assert.True(Cursor.visible);
        Click(panel, "Close");
        Assert.False(hud.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Restart();
        Assert.Equal(65, Game.myCash);
        Assert.Equal(385, Game.cashAmount);
        AssertNoExceptions();
    }

    [Fact]
    public void ThePricingSlidersSetTheNineMultipliersThePricesFollowAndTheyAreSaved()
    {
        HostGame();
        // Sliders are set to 0.6, 0.7 … 1.4 in the listed order, and after two steps each matching
        // Game multiplier must hold its value.
        OpenComputer("Pricing");
        Pricing_Panel pricing = Pricing_Panel.instance;
        Assert.Equal(1, pricing.fuelMultiplierSlider.value);
        Slider[] sliders = { pricing.fuelMultiplierSlider, pricing.sodaMultiplierSlider, pricing.iceCreamMultiplierSlider, pricing.snackMultiplierSlider,
            pricing.carWashMultiplierSlider, pricing.wheelPumpMultiplierSlider, pricing.cigaretteMultiplierSlider, pricing.beerMultiplierSlider, pricing.sardineMultiplierSlider };
        for (int i = 0; i < sliders.Length; i++) sliders[i].value = 0.6f + 0.1f * i;
        Host.Step(2);
        float[] multipliers = { Game.fuelPriceMultiplier, Game.sodaPriceMultiplier, Game.iceCreamPriceMultiplier, Game.snackPriceMultiplier,
            Game.carWashPriceMultiplier, Game.wheelPumpPriceMultiplier, Game.cigarettePriceMultiplier, Game.beerPriceMultiplier, Game.sardinePriceMultiplier };
        for (int i = 0; i < sliders.Length; i++) Assert.Equal(0.6f + 0.1f * i, multipliers[i], 4);
        // Prices are a base times the multiplier, shown with two decimals: fuel 0.45 at 0.6 means
        // a base of 0.75, soda 1.05 at 0.7 a base of 1.5, and sardine 14.00 at 1.4 a base of 10.
        Assert.Equal("0.45$", Game.fuelPriceText.text);
        Assert.Equal("0.45$", pricing.fuelCashText.text);
        Assert.Equal("x0.70", pricing.sodaMultiplierText.text);
        Assert.Equal("1.05$", pricing.sodaCashText.text);
        Assert.Equal("14.00$", pricing.sardineCashText.text);

        // After a restart the multipliers, the fuel price text and the slider positions come back.
        Restart();
        Assert.Equal(0.6f, Game.fuelPriceMultiplier, 4);
        Assert.Equal(1.4f, Game.sardinePriceMultiplier, 4);
        Assert.Equal("0.45$", Game.fuelPriceText.text);
        OpenComputer("Pricing");
        Assert.Equal(1.4f, Pricing_Panel.instance.sardineMultiplierSlider.value, 4);
        AssertNoExceptions();
    }

    [Fact]
    public void TheDiscountIsSetShownOnTheSignSavedAndRestoredAndAnEmptyOneClearsIt()
    {
        HostGame();
        WaitForNotices();
        DiscountPanel sign = Find<DiscountPanel>();
        GameObject panel = UIManager.instance.discountPanel;
        // Interacting with the sign opens the panel; typing 20 applies the discount, writes it on
        // the sign, closes the panel, saves Discount and posts the notice exactly once.
        Interact(sign);
        Assert.True(panel.activeSelf);
        Type(panel, "Discount", "20");
        Assert.Equal(20, DiscountManager.curDiscount);
        Assert.Equal("Discount \n <size=70>%20</size>", sign.textMesh.text);
        Assert.False(panel.activeSelf);
        Assert.Equal(20, SaveGame.Load<int>("Discount"));
        Assert.Equal(1, Noticed("The discount is now 20%."));

        Restart();
        // After 1.5 s the restored discount is back on the sign; an empty entry then sets it to 0.
        Host.Run(1.5f);
        Assert.Equal(20, DiscountManager.curDiscount);
        Assert.Equal("Discount \n <size=70>%20</size>", Find<DiscountPanel>().textMesh.text);
        Interact(Find<DiscountPanel>());
        Type(UIManager.instance.discountPanel, "Discount", "");
        Assert.Equal(0, DiscountManager.curDiscount);
        Assert.Equal("Discount \n <size=70>%0</size>", Find<DiscountPanel>().textMesh.text);

        SteamNetworkManager.Instance.Disconnect();
        Host.Step(2);
        // After DeleteSave the new game starts with no discount.
        Click(Find<Button>("DeleteSave"));
        HostGame();
        Host.Run(1.5f);
        Assert.Equal(0, DiscountManager.curDiscount);
        AssertNoExceptions();
    }

    [Fact]
    public void RenamingTheStationChangesTheSignAndIsSavedAndTheStatsPanelShowsTheTotals()
    {
        HostGame();
        StationNamePanel sign = Find<StationNamePanel>();
        Interact(sign);
        GameObject panel = UIManager.instance.stationNamePanel;
        Assert.True(panel.activeSelf);
        // The sign splits a name over two lines: at the space in "Sunny Fuel", and after seven
        // characters in the single word "Superstation".
        Type(panel, "Name", "Sunny Fuel");
        Assert.Equal("Sunny\nFuel", sign.textMeshes[0].text);
        Assert.Equal("Sunny\nFuel", Game.stationName);
        Assert.False(panel.activeSelf);
        Interact(sign);
        Type(panel, "Name", "Superstation");
        Assert.Equal("Superst\nation", sign.textMeshes[0].text);

        Restart();
        Assert.Equal("Superst\nation", Find<StationNamePanel>().textMeshes[0].text);

        // The counters are set directly, so the stats panel must read them when opened: 12
        // ordered, 7 sold, 31.5 earned and a "Soda x3" row, template excluded.
        Game.totelOrderAmount = 12;
        Game.totalSellAmount = 7;
        Game.totalEarnAmount = 31.5f;
        Game.inMarketSodaCount = 3;
        ComputerPanel pc = OpenComputer("Stats");
        StationInventoryPanel stats = pc.GetComponentInChildren<StationInventoryPanel>();
        Assert.Equal("12", stats.totalOrderedItemsText.text);
        Assert.Equal("7", stats.totalSelledItemsText.text);
        Assert.Equal("31.5$", stats.totalEarnText.text);
        Assert.Contains(Rows<Transform>(stats.content, stats.itemObject), row => row.GetComponentInChildren<Text>().text == "Soda x3");
        AssertNoExceptions();
    }

    [Fact]
    public void UpgradesCost500FromTheTillUnlockTheNextOneApplyTheirEffectsAndAreReloaded()
    {
        // A till of 499 is one short of the 500 price, so Fuel_1 is refused and Fuel_2, locked
        // behind it, cannot be bought; white marks available, black locked, green bought.
        Save(499, 100);
        NetworkPlayer player = HostGame();
        ComputerPanel pc = OpenComputer("Upgrades");
        Transform tab = pc.transform.Find("Upgrades");
        Click(tab, "Fuel_1");
        Click(tab, "Fuel_2");
        Assert.False(UpgradeManager.instance.IsUnlocked(UpgradeType.Fuel_1));
        Assert.Equal(100, Game.maximumFuel);
        Assert.Equal(Color.white, UpgradeManager.instance.upgrades[(int)UpgradeType.Fuel_1].image.color);
        Assert.Equal(Color.black, UpgradeManager.instance.upgrades[(int)UpgradeType.Fuel_2].image.color);

        // 501 more makes 1000: Fuel_1 takes 500, leaving 500, raises maximum fuel from 100 to 125,
        // turns green and makes Fuel_2 white.
        player.OnAddCash(501);
        Host.Step();
        Click(tab, "Fuel_1");
        Assert.Equal(125, Game.maximumFuel);
        Assert.Equal(500, Game.cashAmount);
        Assert.Equal(Color.green, UpgradeManager.instance.upgrades[(int)UpgradeType.Fuel_1].image.color);
        Assert.Equal(Color.white, UpgradeManager.instance.upgrades[(int)UpgradeType.Fuel_2].image.color);
        // 4000 more gives 4500, exactly nine upgrades at 500 each, clicked in an order where each
        // is already available, so the till ends at 0.
        player.OnAddCash(4000);
        Host.Step();
        foreach (string upgrade in new[] { "Fuel_2", "Fuel_3", "Market", "MarketGuard", "MarketCleaner", "MoveSpeed", "EmployeeCount_1", "EmployeeCount_2", "Employee" })
            Click(tab, upgrade);
        Assert.Equal(0, Game.cashAmount);
        Assert.All(UpgradeManager.instance.upgrades, u => Assert.True(u.isUnlocked));

        // After the restart and a step every upgrade is green again and their effects are
        // reapplied: fuel capacity, AI count, customer spawning, guard, cleaner and the employee
        // flag.
        Restart();
        Host.Step();
        Assert.All(UpgradeManager.instance.upgrades, u => Assert.True(u.isUnlocked && u.image.color == Color.green));
        Assert.Equal(200, Game.maximumFuel);
        Assert.Equal(6, Game.buyableAiCount);
        Assert.True(WalkerCustomerSpawner.instance.canSpawn);
        Assert.True(Game.marketBodyguardObject.activeSelf && Game.marketCleanerObject.activeSelf);
        Assert.True(DayAndNightControl.instance.employeeUpgrade);
        AssertNoExceptions();
    }

    [Fact]
    public void AdvertisingIsPaidFromTheTillRaisesReputationAndShowsTheText()
    {
        // Till 600: a Buy with empty text is refused with a notice, then each advertisement
        // deducts its cost and adds its reputation, and together they leave 50.
        Save(600, 100);
        HostGame();
        WaitForNotices();
        Advertisement_Panel ads = OpenComputer("Advertising").GetComponentInChildren<Advertisement_Panel>();
        List<Advertiser_UI> rows = Rows<Advertiser_UI>(ads.spawnParent, ads.spawnObj);
        Assert.Equal(new[] { "300<color=green>$</color>", "+15 Reputation" }, new[] { rows[1].priceText.text, rows[1].reputationText.text });

        Click(rows[0], "Buy");
        Assert.Equal(1, Noticed("Text can't be empty"));
        Host.Run(0.5f);
        ads.advertisementTextField.text = "Cheap fuel";
        for (int i = 0; i < rows.Count; i++)
        {
            float cash = Game.cashAmount;
            int reputation = Game.reputation;
            Click(rows[i], "Buy");
            Assert.Equal(cash - ads.advertisements[i].cost, Game.cashAmount);
            Assert.Equal(reputation + ads.advertisements[i].reputation, Game.reputation);
            Host.Run(0.5f);
        }
        Assert.Equal(50, Game.cashAmount);
        // Every billboard, the plane and the worker show the advertised text, and the worker
        // stands at workerSpawnPosition.
        Assert.All(Billboard.billboards, b => Assert.Equal("Cheap fuel", b.text.text));
        Assert.Equal("Cheap fuel", Find<BillboardPlane>().text.text);
        Assert.Equal("Cheap fuel", Find<BillboardWorker>().text.text);
        Assert.Equal(ads.workerSpawnPosition.position, Find<BillboardWorker>().transform.position);

        // With 50 left row 2 is refused for money; with 1000, row 1 is refused because a plane
        // already exists, so only one plane stays and no cash is taken.
        Click(rows[2], "Buy");
        Assert.Equal(1, Noticed("Not enough money"));
        Game.cashAmount = 1000;
        Host.Run(0.5f);
        Click(rows[1], "Buy");
        Assert.Equal(1, Noticed("You already have a Billboard Plane"));
        Assert.Single(Object.FindObjectsOfType<BillboardPlane>());
        Assert.Equal(1000, Game.cashAmount);
        AssertNoExceptions();
    }

    [Fact]
    public void TheAtmMailIsListedReadAndItsAcceptedOfferPaysTenADay()
    {
        Save(500, 100);
        HostGame();
        // Buying the ATM brings the ATM offer mail, listed unread with the new-mail indicator on.
        Interact(Find<Buy_ATM>());
        ComputerPanel pc = OpenComputer("Mail");
        Assert.True(pc.haveMailObject.activeSelf);
        Mail_Panel mail = Mail_Panel.instance;
        Mail_UI row = Rows<Mail_UI>(mail.content, mail.item)[0];
        Assert.Equal("ATM offer", row.text.text);
        Assert.False(row.readObj.activeSelf);

        // Opening marks the row read; Accept closes the panel and sets atmMailAccepted.
        Click(row, "Open");
        Assert.True(mail.readPanel.activeSelf);
        Assert.Equal("ATM offer", mail.headerText.text);
        Assert.StartsWith("Our bank would like", mail.messageText.text);
        Assert.True(Rows<Mail_UI>(mail.content, mail.item)[0].readObj.activeSelf);
        Click(mail.readPanel.transform, "Accept");
        Assert.False(mail.readPanel.activeSelf);
        Assert.True(Game.atmMailAccepted);

        float cash = Game.cashAmount;
        // At 200× speed day 1 arrives within 2 s; after slowing down and one step the till has
        // gained exactly 10.
        DayAndNightControl.instance.timeMultiplier = 200;
        Assert.True(Host.RunUntil(() => DayAndNightControl.instance.currentDay == 1, 2));
        DayAndNightControl.instance.timeMultiplier = 1;
        Host.Step();
        Assert.Equal(cash + 10, Game.cashAmount);

        // After a restart atmMailAccepted is false, and the mail stays as a single row with the
        // new-mail indicator off.
        Restart();
        Assert.False(Game.atmMailAccepted);
        ComputerPanel reopened = OpenComputer("Mail");
        Assert.False(reopened.haveMailObject.activeSelf);
        Assert.Single(Rows<Mail_UI>(Mail_Panel.instance.content, Mail_Panel.instance.item));
        AssertNoExceptions();
    }

    [Fact]
    public void TheComputerOrdersGoodsAndFuelFromTheTillOneOrderAtATime()
    {
        // Till 200 and fuel 40: the slider at 90 orders 50 units quoted at 225.00, i.e. 4.50 each,
        // which the till cannot pay, so no truck is ordered.
        Save(200, 100);
        SaveGame.Save("Fuel", 40f);
        HostGame();
        ComputerPanel pc = OpenComputer("Fuel");
        Assert.Equal(40, pc.fuelSlider.value);
        pc.fuelSlider.value = 90;
        Assert.Equal("Total 225.00$", pc.totalCostTextOnFuelPanel.text);
        Click(pc, "Fuel/Order");
        Assert.False(FuelTruck.ordered);
        Assert.Equal(200, Game.cashAmount);

        Click(pc, "TabGoods");
        Transform goods = pc.transform.Find("Goods");
        // Two sodas, one snack and a beer added then removed make three items for 34; ordering
        // leaves 166, counts three ordered items and closes the computer.
        foreach (string button in new[] { "SodaUp", "SodaUp", "SnackUp", "BeerUp", "BeerDown" })
            Click(goods, button);
        Assert.Equal("Total 34$", pc.totalCostText.text);
        Host.Run(0.5f);
        Click(goods, "Order");
        Assert.Equal(166, Game.cashAmount);
        Assert.True(Truck.ordered);
        Assert.Equal(3, Game.totelOrderAmount);
        Assert.False(pc.gameObject.activeSelf);

        OpenComputer("Goods");
        // SodaMax sets 20 sodas, but a second goods order is refused while the first stands, so
        // the till stays 166.
        Click(goods, "SodaMax");
        Assert.Equal("20", pc.sodaCountText.text);
        Click(goods, "Order");
        Assert.Equal(166, Game.cashAmount);

        Host.Run(0.5f);
        Click(pc, "TabFuel");
        // From 40 to 70 orders 30 units at 4.50, which is 135, leaving 31; the depot's fuelAmount
        // reads 30.
        pc.fuelSlider.value = 70;
        Click(pc, "Fuel/Order");
        Assert.Equal(31, Game.cashAmount);
        Assert.True(FuelTruck.ordered);
        Assert.Equal(30, FuelDepo.instance.fuelAmount);
        AssertNoExceptions();
    }

    [Fact]
    public void TheStationColourAndAutomaticFuelOrderingAreSavedAndRestored()
    {
        HostGame();
        ComputerPanel pc = OpenComputer("Colour");
        // The second child of the colour grid is green; it tints the station material and the HUD
        // swatch, and the AutoOrder toggle sets autoFuelOrder.
        Click(pc.transform.Find("Colour").GetChild(1));
        Assert.Equal(Color.green, Game.stationColorMat.color);
        Assert.Equal(Color.green, UIManager.instance.curStationColorImage.color);
        Click(pc, "TabFuel");
        pc.transform.Find("Fuel/AutoOrder").GetComponent<Toggle>().isOn = true;
        Assert.True(Game.autoFuelOrder);

        Restart();
        Assert.Equal(Color.green, Game.stationColorMat.color);
        Assert.Equal(Color.green, UIManager.instance.curStationColorImage.color);
        Assert.True(Game.autoFuelOrder);
        AssertNoExceptions();
    }

    [Fact]
    public void CryptoPricesMoveAndCoinsAreBoughtAndSoldWithTheTillsCash()
    {
        Save(100, 100);
        HostGame();
        ComputerPanel pc = OpenComputer("Crypto");
        Crypto puppy = pc.cryptos[0], moon = pc.cryptos[1];
        // Four seconds let prices move; Moon Coin's price has changed, and the value saved under
        // CryptoGlobal_Moon Coin matches it.
        Host.Run(4);
        Assert.NotEqual(40f, moon.amount);
        Assert.Equal(moon.amount, SaveGame.Load<float>("CryptoGlobal_Moon Coin"));
        List<UIContent> rows = Rows<UIContent>(pc.cryptosContent);
        Assert.Equal("Puppy Coin (0)", rows[0].nameText.text);
        Assert.Equal("$" + moon.lastAmount, rows[1].descriptionText.text);

        // The price is captured first: Buy10 then Sell leaves 9 coins at a cost of 9 × price.
        // Buy10 on Moon Coin buys nothing, SellAll empties Puppy Coin, and Buy leaves 1 coin with
        // the till at 100 − price.
        float price = puppy.amount;
        // Trade fetches the rows afresh for every click rather than reusing the list taken above.
        void Trade(int coin, string button) => Click(Rows<UIContent>(pc.cryptosContent)[coin], button);
        Trade(0, "Buy10");
        Trade(0, "Sell");
        Assert.Equal(9, puppy.haveAmount);
        Assert.Equal(100 - 9 * price, Game.cashAmount, 3);
        Trade(1, "Buy10");
        Assert.Equal(0, moon.haveAmount);
        Trade(0, "SellAll");
        Trade(0, "Buy");
        Assert.Equal(1, puppy.haveAmount);
        Assert.Equal(100 - price, Game.cashAmount, 3);

        Restart();
        Assert.Equal(1, UIManager.instance.computerPanelComponent.cryptos[0].haveAmount);
        // After the restart the holding of 1 and the price, to one decimal, come back.
        Assert.Equal(price, UIManager.instance.computerPanelComponent.cryptos[0].amount, 1);
        AssertNoExceptions();
    }

    [Fact]
    public void AMiningRigMinesItsChosenCoinKeepsTheChoiceAndIsSoldOffWhenItOverheats()
    {
        Save(1000, 100);
        HostGame();
        MiningSetup rig = Find<MiningSetup>();
        Crypto[] cryptos = UIManager.instance.computerPanelComponent.cryptos;
        // Buying the rig selects coin 0, adds the crypto machine entry to MailData, and mines one
        // coin within 4.5 s.
        Interact(rig);
        Assert.True(rig.isBuyed);
        Assert.Same(cryptos[0], rig.crypto);
        Assert.Contains("Mail_CryptoMachineHeader=Mail_CryptoMachine=No", SaveGame.Load<List<string>>("MailData"));
        Assert.True(Host.RunUntil(() => cryptos[0].haveAmount == 1, 4.5f));

        // A second interaction opens the coin picker with the current coin's image enabled; Buy on
        // Moon Coin selects it and closes the picker.
        Interact(rig);
        GameObject panel = UIManager.instance.selectableCryptoPanel;
        Assert.True(panel.activeSelf);
        List<UIContent> rows = Rows<UIContent>(UIManager.instance.selectableCryptoContent);
        Assert.True(rows[0].image.enabled);
        Assert.Equal("Moon Coin", rows[1].nameText.text);
        Assert.StartsWith("Time to mine: ", rows[1].secondDescriptionText.text);
        Click(rows[1], "Buy");
        Assert.False(panel.activeSelf);
        Assert.Same(cryptos[1], rig.crypto);

        Restart();
        rig = Find<MiningSetup>();
        Assert.True(rig.isBuyed);
        Assert.Equal("Moon Coin", rig.crypto.name);
        // After a restart the choice is kept; heat 100 sets the rig on fire, undoes the purchase
        // and makes it interactable and outlined again, which the next restart keeps.
        rig.Networkheat = 100;
        Host.Step();
        Assert.True(rig.smokeParticle.isPlaying && rig.fireParticle.isPlaying);
        Assert.False(rig.isBuyed);
        Assert.True(rig.canInteractable && rig.GetComponent<Outline>().enabled);

        Restart();
        Assert.False(Find<MiningSetup>().isBuyed);
        AssertNoExceptions();
    }

    [Fact]
    public void StatsAddUpInTheSteamUsersStats()
    {
        // Reputation 98 plus the first advertisement's 5 stops at 100 and sets stat_reputationMax
        // to 1; Buy and Buy10 make stat_coin 11.
        SaveGame.Save("Reputation", 98);
        Save(1000, 100);
        HostGame();
        ComputerPanel pc = OpenComputer("Crypto");
        // The coin rows appear only once the crypto list has filled.
        Assert.True(Host.RunUntil(() => pc.cryptosContent.childCount > 0, 4));
        Click(Rows<UIContent>(pc.cryptosContent)[0], "Buy");
        Click(Rows<UIContent>(pc.cryptosContent)[0], "Buy10");
        Assert.True(SteamUserStats.GetStat("stat_coin", out int coins));
        Assert.Equal(11, coins);

        Click(pc, "TabAdvertising");
        Advertisement_Panel ads = pc.GetComponentInChildren<Advertisement_Panel>();
        ads.advertisementTextField.text = "Open";
        Click(Rows<Advertiser_UI>(ads.spawnParent, ads.spawnObj)[0], "Buy");
        Assert.Equal(100, Game.reputation);
        Assert.True(SteamUserStats.GetStat("stat_reputationMax", out int max));
        Assert.Equal(1, max);
        AssertNoExceptions();
    }

    [Fact]
    public void FreeSkinsAreSelectableAndADlcSkinIsRefusedWhileNotOwned()
    {
        NetworkPlayer player = HostGame();
        PlayerSkin skin = player.GetComponent<PlayerSkin>();
        SkinManager skins = SkinManager.instance;
        // Skins 0 and 1 show buttons; skin 2's button is hidden while its DLC is not owned, and
        // clicking it leaves selection at 1 with skin 2 hidden.
        Assert.True(skins.buttons[0].button.gameObject.activeSelf && skins.buttons[1].button.gameObject.activeSelf);
        Assert.False(skins.buttons[2].button.gameObject.activeSelf);

        Click(skins.buttons[1].button);
        Assert.Equal(1, skin.selectedIndex);
        Assert.True(skin.skins[1].activeTransform.gameObject.activeSelf);
        Assert.False(skin.skins[0].activeTransform.gameObject.activeSelf);

        Click(skins.buttons[2].button);
        Assert.Equal(1, skin.selectedIndex);
        Assert.False(skin.skins[2].activeTransform.gameObject.activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void TheHudPopsUpCashAndReputationChangesAndShowsTheTotals()
    {
        Save(500, 100);
        HostGame();
        UIManager hud = UIManager.instance;
        Buy_ATM atm = Find<Buy_ATM>();
        // Buying the ATM, 150 from 500, pops "-150.0" in red with a total of 350.0, also shown by
        // Money_UI.
        Interact(atm);
        Assert.True(hud.cashAdditionGameobject.activeSelf);
        Assert.Equal("-150.0", hud.cashAdditionText.text);
        Assert.Equal(Color.red, hud.cashAdditionText.color);
        Assert.Equal("350.0", hud.totalCashText.text);
        Assert.Equal("350.0", Find<Money_UI>().GetComponent<Text>().text);

        Interact(atm);
        ATM_Panel panel = hud.atmHudObject.GetComponent<ATM_Panel>();
        panel.inputField.text = "40";
        // Depositing 40 pops two notes, purse −40.0 red with total 60.0 and till 40.0 green with
        // total 390.0; both hide within 1.2 s.
        Click(panel, "Deposit");
        Assert.True(hud.cashAdditionGameobjectToMe.activeSelf && hud.cashAdditionGameobject.activeSelf);
        Assert.Equal(("-40.0", Color.red, "60.0"), (hud.cashAdditionTextToMe.text, hud.cashAdditionTextToMe.color, hud.totalCashTextToMe.text));
        Assert.Equal(("40.0", Color.green, "390.0"), (hud.cashAdditionText.text, hud.cashAdditionText.color, hud.totalCashText.text));
        Host.Run(1.2f);
        Assert.False(hud.cashAdditionGameobjectToMe.activeSelf || hud.cashAdditionGameobject.activeSelf);
        Assert.Equal("390.0", Find<Money_UI>().GetComponent<Text>().text);

        Click(panel, "Close");
        ComputerPanel pc = OpenComputer("Advertising");
        Advertisement_Panel ads = pc.GetComponentInChildren<Advertisement_Panel>();
        ads.advertisementTextField.text = "Open";
        int reputation = Game.reputation;
        // The first advertisement pops 5 in green, raises the bar by 5 and hides within 1.6 s.
        Click(Rows<Advertiser_UI>(ads.spawnParent, ads.spawnObj)[0], "Buy");
        Assert.True(hud.reputationAdditionGameobject.activeSelf);
        Assert.Equal(("5", Color.green), (hud.reputationAdditionText.text, hud.reputationAdditionText.color));
        Assert.Equal(reputation + 5, hud.totalReputationProgressBar.currentPercent);
        Host.Run(1.6f);
        Assert.False(hud.reputationAdditionGameobject.activeSelf);
        AssertNoExceptions();
    }
}

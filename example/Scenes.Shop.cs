// The shop area (x = 200): objects and areas for sale, the ATM, the station's signs, billboards, the
// computer with its tabs (goods, fuel, colour, crypto, prices, stats, mail, advertising, upgrades), skins.
using System;
using EdyCommonTools;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Built in MakeShopPrefabs and given to the computer and the crypto selection UI in BuildShop,
    /// so the prefab step has to come first.
    /// </summary>
    static GameObject cryptoRowPrefab;

    static partial void MakeShopPrefabs()
    {
        // Two free skins and one sold as a DLC.
        Transform model = playerPrefab.transform.Find("Model");
        // Three skins, indices 0 to 2; only the third has a DLC id. BuildShop makes exactly three
        // skin buttons for these indices, so both counts have to change together.
        playerPrefab.GetComponent<PlayerSkin>().skins = new[]
        {
            new Skin { activeTransform = New("Skin0", model).transform }, new Skin { activeTransform = New("Skin1", model).transform },
            new Skin { activeTransform = New("SkinDlc", model).transform, skinDLCID = 1001 },
        };

        // A row of a crypto list: buy one, sell one, buy ten, sell all.
        cryptoRowPrefab = Host.MakePrefab(New("CryptoRow"));
        UIContent row = cryptoRowPrefab.AddComponent<UIContent>();
        // Fill runs before the image is touched, so row.image has to be set by it.
        Fill(row);
        row.image.enabled = false;
        New<Button>("Buy", row.transform).onClick.AddListener(row.OnClick);
        New<Button>("Sell", row.transform).onClick.AddListener(row.OnSecondClick);
        New<Button>("Buy10", row.transform).onClick.AddListener(row.OnClickDouble);
        New<Button>("SellAll", row.transform).onClick.AddListener(row.OnSecondClickDouble);
    }

    static partial void BuildShop()
    {
        // Objects for sale, paid from the player's own cash or from the station's till.
        Sale<Buy_ATM>("ATM", 200, 0, 150, true);
        // The bed is paid from the player's own cash (fromStation false).
        Sale<Buy_Bed>("Bed", 204, 0, 200, false);
        Sale<Buy_SecurityCamera>("SecurityCamera", 208, 0, 120, true).cam.enabled = false;
        Sale<Buy_TrashBin>("TrashBin", 212, 0, 40, true);
        Sale<MiningSetup>("MiningRig", 216, 0, 300, true);
        // The computer's 0 cost only counts if Computer is a Buy_Object; the station's cash text
        // hangs under it.
        New<Text>("StationCash", Sale<Computer>("Computer", 220, 0, 0, false).transform).gameObject.AddComponent<Money_UI>();

        // Areas for sale, each behind its barrier.
        Area(Sale<Buy_GasArea>("GasArea", 200, 20, 0, true)).index = 1;
        Area(Sale<Buy_Home>("Home", 206, 20, 500, false));
        Area(Sale<Buy_Restaurant>("RestaurantArea", 212, 20, 800, true));
        // These three are found in the scene, not created here; if one is missing, Area gets null
        // and throws.
        Area(UnityEngine.Object.FindObjectOfType<Buy_Market>());
        Area(UnityEngine.Object.FindObjectOfType<Buy_WashArea>());
        Area(UnityEngine.Object.FindObjectOfType<Buy_LiftArea>());

        // The station's signs and the panels they open.
        Sale<DiscountPanel>("DiscountSign", 224, 0, 0, false);
        StationNamePanel nameSign = Sale<StationNamePanel>("NameSign", 228, 0, 0, false);
        nameSign.textMeshes = new[] { New<TextMesh>("Name", nameSign.transform) };
        // Both panels start hidden; their input fields report to the managers once editing ends.
        ui.discountPanel.SetActive(false);
        New<TMP_InputField>("Discount", ui.discountPanel.transform).onEndEdit.AddListener(UnityEngine.Object.FindObjectOfType<DiscountManager>().OnDiscountChanged);
        New<Button>("Close", ui.discountPanel.transform).onClick.AddListener(ui.CloseDiscountPanel);
        ui.stationNamePanel.SetActive(false);
        New<TMP_InputField>("Name", ui.stationNamePanel.transform).onEndEdit.AddListener(UnityEngine.Object.FindObjectOfType<StationManager>().OnNameChanged);
        // Two billboards, at x = 200 and 206, five units up, with the text under the placed
        // transform.
        for (int i = 0; i < 2; i++)
        {
            Billboard billboard = New<Billboard>("Billboard" + i);
            billboard.text = New<Text>("Text", At(billboard.transform, 200 + 6 * i, 5, 40));
        }

        // The ATM panel lives on the HUD object that starts hidden; Close hides it again.
        ATM_Panel atm = ui.atmHudObject.AddComponent<ATM_Panel>();
        Fill(atm);
        New<Button>("Deposit", atm.transform).onClick.AddListener(atm.OnDepositClicked);
        New<Button>("Withdraw", atm.transform).onClick.AddListener(atm.OnWithdrawClicked);
        New<Button>("Close", atm.transform).onClick.AddListener(() => ui.atmHudObject.SetActive(false));
        ui.atmHudObject.SetActive(false);

        // The computer: a panel of tabs that its tab buttons open.
        ComputerPanel pc = ui.computerPanelComponent;
        // The old panel object is destroyed and ui.computerPanel is pointed at the component's own
        // object, so later code that opens the computer shows pc.
        UnityEngine.Object.Destroy(ui.computerPanel);
        ui.computerPanel = pc.gameObject;
        pc.gameObject.SetActive(false);
        New<Button>("Close", pc.transform).onClick.AddListener(pc.OnCloseClicked);

        Transform goods = Tab(pc, "Goods");
        // Each tuple gives one good three buttons, e.g. "SodaUp" calls UpdateSodaCount(true),
        // "SodaDown" calls it with false, and "SodaMax" calls MaxSoda. The deconstructed variables
        // are fresh each iteration, so each lambda keeps its own delegate.
        foreach (var (item, count, max) in new (string, Action<bool>, UnityAction)[] { ("Soda", pc.UpdateSodaCount, pc.MaxSoda), ("IceCream", pc.UpdateIceCreamCount, pc.MaxIceCream),
            ("Snack", pc.UpdateSnackCount, pc.MaxSnack), ("Sardine", pc.UpdateSardineCount, pc.MaxSardine), ("Beer", pc.UpdateBeerCount, pc.MaxBeer), ("Cigarette", pc.UpdateCigaretteCount, pc.MaxCigarette) })
        {
            New<Button>(item + "Up", goods).onClick.AddListener(() => count(true));
            New<Button>(item + "Down", goods).onClick.AddListener(() => count(false));
            New<Button>(item + "Max", goods).onClick.AddListener(max);
        }
        New<Button>("Order", goods).onClick.AddListener(pc.Order);

        Transform fuel = Tab(pc, "Fuel");
        // The minimum stays 0; the listener ignores the new value.
        pc.fuelSlider.maxValue = 100;
        pc.fuelSlider.onValueChanged.AddListener(_ => pc.UpdateFuelAmount());
        New<Button>("Order", fuel).onClick.AddListener(pc.OrderTanker);
        New<Toggle>("AutoOrder", fuel).onValueChanged.AddListener(pc.AutomaticallyFuelOrderStateChange);

        Transform colours = Tab(pc, "Colour");
        foreach (Color colour in new[] { Color.red, Color.green, Color.yellow })
        {
            Image image = New<Image>("Colour", colours);
            image.color = colour;
            // The lambda captures this iteration's image, so each swatch passes itself to
            // ChangeStationColor.
            image.gameObject.AddComponent<Button>().onClick.AddListener(() => pc.ChangeStationColor(image));
        }

        Tab(pc, "Crypto");
        pc.cryptosUIObject = ui.selectableCryptoUIObject = cryptoRowPrefab;
        pc.cryptos = new[] { new Crypto { name = "Puppy Coin", amount = 0.1f, min = -0.01f, max = 0.01f }, new Crypto { name = "Moon Coin", amount = 40, min = -2, max = 2 } };
        ui.selectableCryptoPanel.SetActive(false);

        Pricing_Panel pricing = Tab(pc, "Pricing").gameObject.AddComponent<Pricing_Panel>();
        Fill(pricing);
        // sliders and changes are parallel arrays: slider i reports to change i, e.g. index 4
        // pairs the car wash slider with OnChangeCarWashPrice. They must keep the same order and
        // length.
        Slider[] sliders = { pricing.fuelMultiplierSlider, pricing.sodaMultiplierSlider, pricing.iceCreamMultiplierSlider, pricing.snackMultiplierSlider,
            pricing.carWashMultiplierSlider, pricing.wheelPumpMultiplierSlider, pricing.cigaretteMultiplierSlider, pricing.beerMultiplierSlider, pricing.sardineMultiplierSlider };
        UnityAction<float>[] changes = { pricing.OnChangeFuelPrice, pricing.OnChangeSodaPrice, pricing.OnChangeIceCreamPrice, pricing.OnChangeSnackPrice,
            pricing.OnChangeCarWashPrice, pricing.OnChangeWheelPumpPrice, pricing.OnChangeCigarettePrice, pricing.OnChangeBeerPrice, pricing.OnChangeSardinePrice };
        for (int i = 0; i < sliders.Length; i++)
        {
            // Each multiplier runs from 0.5 to 2.
            sliders[i].maxValue = 2;
            sliders[i].minValue = 0.5f;
            sliders[i].onValueChanged.AddListener(changes[i]);
        }

        StationInventoryPanel stats = Tab(pc, "Stats").gameObject.AddComponent<StationInventoryPanel>();
        // ScrollView sets stats.content and stats.itemObject through out parameters before Fill
        // runs.
        ScrollView("Items", stats.transform, out stats.content, out stats.itemObject);
        Fill(stats);

        Mail_Panel mail = Tab(pc, "Mail").gameObject.AddComponent<Mail_Panel>();
        mail.content = New("Content", mail.transform).transform;
        // The mail row is built under the content, hidden, and kept as mail.item, the template for
        // the list.
        Mail_UI mailRow = New<Mail_UI>("Mail", mail.content);
        Fill(mailRow);
        mailRow.readObj.SetActive(false);
        New<Button>("Open", mailRow.transform).onClick.AddListener(mailRow.OnClick);
        mailRow.gameObject.SetActive(false);
        mail.item = mailRow.gameObject;
        // Runs after item and content are set and before readPanel is used.
        Fill(mail);
        mail.readPanel.SetActive(false);
        New<Button>("Accept", mail.readPanel.transform).onClick.AddListener(mail.Accept);
        New<Button>("Decline", mail.readPanel.transform).onClick.AddListener(mail.Decline);

        Advertisement_Panel ads = Tab(pc, "Advertising").gameObject.AddComponent<Advertisement_Panel>();
        ads.spawnParent = New("Content", ads.transform).transform;
        Advertiser_UI adRow = New<Advertiser_UI>("Advertisement", ads.spawnParent);
        Fill(adRow);
        New<Button>("Buy", adRow.transform).onClick.AddListener(adRow.OnClick);
        ads.spawnObj = adRow.gameObject;
        // Each type has its own cost and reputation, e.g. the plane costs 300 for 15 reputation.
        ads.advertisements = new[]
        {
            new Advertisement { type = AdvertisementType.Billboard, name = "Billboard", cost = 100, reputation = 5 },
            new Advertisement { type = AdvertisementType.Plane, name = "Plane", cost = 300, reputation = 15 },
            new Advertisement { type = AdvertisementType.Worker, name = "Worker", cost = 150, reputation = 10 },
        };
        // Runs after the advertisements are set; the two spawn positions are placed only
        // afterwards.
        Fill(ads);
        At(ads.planeSpawnPosition, 200, 30, 60);
        At(ads.workerSpawnPosition, 210, 0, 40);
        // The plane and the worker become network prefabs on the game manager; only the plane
        // follows a spline.
        game.advertisementPlaneObject = Advert<BillboardPlane>("AdvertisementPlane");
        game.advertisementPlaneObject.AddComponent<SplineFollower>();
        game.advertisementWorkerObject = Advert<BillboardWorker>("AdvertisementWorker");

        // Transform.Find returns null when there is no "Upgrades" child, and GetComponent on it
        // then throws.
        UpgradeManager upgrades = canvas.Find("Upgrades").GetComponent<UpgradeManager>();
        Transform upgradeTab = Tab(pc, "Upgrades");
        foreach (Upgrade upgrade in upgrades.upgrades)
        {
            // Copied to an int so each button's lambda keeps its own upgrade type.
            int type = (int)upgrade.upgradeType;
            // Only these four types can be unlocked; every upgrade still gets a button named after
            // its type.
            upgrade.canUnlock = upgrade.upgradeType is UpgradeType.Fuel_1 or UpgradeType.Market or UpgradeType.MoveSpeed or UpgradeType.Employee;
            New<Button>(upgrade.upgradeType.ToString(), upgradeTab).onClick.AddListener(() => upgrades.UnlockUpgrade(type));
        }

        SkinManager skins = canvas.Find("Skins").GetComponent<SkinManager>();
        skins.buttons = new SkinButton[3];
        for (int i = 0; i < 3; i++)
        {
            // A per-iteration copy, so button k activates skin k; the loop variable would give
            // every button 3.
            int index = i;
            Button button = New<Button>("Skin" + i, skins.transform);
            button.gameObject.AddComponent<Image>();
            button.onClick.AddListener(() => skins.ActivateSkin(index));
            skins.buttons[i] = new SkinButton { index = i, button = button };
        }
    }

    /// <summary>
    /// y is always 1. cost and fromStation apply only when T is a Buy_Object; for other types they
    /// are ignored.
    /// </summary>
    static T Sale<T>(string name, float x, float z, int cost, bool fromStation) where T : Interactable
    {
        T t = Net<T>(name);
        At(t.transform, x, 1, z);
        if (t is Buy_Object b)
        {
            b.cost = cost;
            b.payFromCashRegister = fromStation;
        }
        return t;
    }

    // An area's purchase marker: the mesh that its OnBuy hides.
    static T Area<T>(T area) where T : Buy_Object
    {
        // A mesh to see and a mesh collider to click.
        area.gameObject.AddComponent<MeshRenderer>();
        area.gameObject.AddComponent<MeshCollider>();
        return area;
    }

    static Transform Tab(ComputerPanel pc, string name)
    {
        // Each tab starts hidden; its button only shows it and hides no other tab.
        GameObject tab = Hidden(name, pc.transform);
        New<Button>("Tab" + name, pc.transform).onClick.AddListener(() => tab.SetActive(true));
        // A new array holding the old panels plus this tab; the tabs keep the order in which Tab
        // is called.
        pc.panels = [.. pc.panels, tab];
        return tab.transform;
    }

    static GameObject Advert<T>(string name) where T : NetworkBehaviour
    {
        // A network prefab holding T; Fill runs on the new component.
        GameObject advert = Host.MakePrefab(New(name));
        advert.AddComponent<NetworkIdentity>();
        Fill(advert.AddComponent<T>());
        return advert;
    }
}

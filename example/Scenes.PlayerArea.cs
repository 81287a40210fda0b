// The player's area (x = 100): held-item slots on the player, the escape menu's settings, map, taxi
// panel, quests, the start prompt, and the objects the player uses: needs, items, carriables, taxi
// stands, a shopping cart and a shower (the toilet is the market's).
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Set by MakePlayerAreaPrefabs and handed to ui.taxiUIObject in BuildPlayerArea, so the prefab
    /// step has to run before the build step or the taxi panel gets a null row template.
    /// </summary>
    public static GameObject taxiRowPrefab;

    // Equipment slots by the index the Item_* classes equip (2 and 3 are equipped by no code).
    public static readonly string[] EquipmentSlots = { "Broom", "FireExtinguisher", "Slot2", "Slot3", "Wheel", "Spray", "Wiper", "AirPump", "Hose" };

    /// <summary>
    /// Both slot arrays are built from EquipmentSlots in the same order, so index i of equipments
    /// (first-person, under the camera's Hands) and of networkedVisualEquipments (under the Model)
    /// is the same item; a new slot name adds an entry to both.
    /// </summary>
    static partial void MakePlayerAreaPrefabs()
    {
        Equipment equipment = playerPrefab.GetComponent<Equipment>();
        Transform hands = New("Hands", playerPrefab.GetComponent<NetworkPlayer>().myCamera.transform).transform;
        Transform model = playerPrefab.transform.Find("Model");
        equipment.equipments = Array.ConvertAll(EquipmentSlots, n => Hidden(n, hands));
        equipment.networkedVisualEquipments = Array.ConvertAll(EquipmentSlots, n => Hidden(n, model));
        // Index 1 of EquipmentSlots is "FireExtinguisher", so the smoke sits on the model's
        // extinguisher; reordering the array would move it to another item.
        equipment.fireExtinguisherParticle = New<ParticleSystem>("Smoke", equipment.networkedVisualEquipments[1].transform);

        UIContent row = MenuRow("TaxiRow");
        row.gameObject.AddComponent<Button>().onClick.AddListener(row.OnClick);
        taxiRowPrefab = row.gameObject;
    }

    static partial void BuildPlayerArea()
    {
        Transform menu = ui.escapeMenu.transform;
        New<Button>("ResetPosition", menu).onClick.AddListener(game.ResetPosition);
        New<Button>("Close", menu).onClick.AddListener(game.CloseEscapeMenu);
        // The scene must already hold an InputManager; otherwise input is null and the AddListener
        // calls below throw.
        InputManager input = UnityEngine.Object.FindObjectOfType<InputManager>();
        Slider sensitivity = New<Slider>("Sensitivity", menu);
        // Only the maximum is set, so the range is 0 to 10.
        sensitivity.maxValue = 10;
        sensitivity.onValueChanged.AddListener(input.SensitivityChange);
        // One rebind button per game key, named "Rebind" plus the key's keyName.
        for (int i = 0; i < input.gameKeys.Length; i++)
        {
            // The lambda captures this per-iteration copy; capturing i would give every button the
            // loop's final value (gameKeys.Length), so each one would call DetectNewKey with an
            // index past the end.
            int index = i;
            New<Button>("Rebind" + input.gameKeys[i].keyName, menu).onClick.AddListener(() => input.DetectNewKey(index));
        }
        ui.mapUIObject = Hidden("Map", canvas);
        ui.taxiPanel = Hidden("TaxiPanel", canvas);
        ui.taxiContent = New("Content", ui.taxiPanel.transform).transform;
        ui.taxiUIObject = taxiRowPrefab;
        New<Button>("Close", ui.taxiPanel.transform).onClick.AddListener(ui.CloseTaxiPanel);
        PressAnyToClose prompt = New<PressAnyToClose>("PressAnyKey", canvas);
        prompt.gameObject.AddComponent<CanvasGroup>();
        prompt.text = New<TextMeshProUGUI>("Text", prompt.transform);
        prompt.text.enabled = false;

        // Each quest names its follow-up by exact questName, so a renamed quest breaks the chain,
        // e.g. "Collect garbage" (1) leads to "- 2" (5), then to "- 3" (10). Only the food,
        // garbage and fuel quests start active.
        UnityEngine.Object.FindObjectOfType<QuestManager>().quests = new[]
        {
            Quest("Eat Food from HotDog Truck", 1, "Earn Money", true), Quest("Earn Money", 1000, "Transfer money from ATM"),
            Quest("Transfer money from ATM", 1, "Buy Home"), Quest("Buy Home", 1, "Open Restaurant"), Quest("Open Restaurant", 1),
            Quest("Order Gas with Computer", 1), Quest("Order Items with Computer", 1),
            Quest("Collect garbage", 1, "Collect garbage - 2", true), Quest("Collect garbage - 2", 5, "Collect garbage - 3"), Quest("Collect garbage - 3", 10),
            Quest("Repair Vehicles", 1, "Repair Vehicles - 2"), Quest("Repair Vehicles - 2", 5, "Repair Vehicles - 3"), Quest("Repair Vehicles - 3", 10),
            Quest("Fuel Vehicles", 1, "Fuel Vehicles - 2", true), Quest("Fuel Vehicles - 2", 10, "Fuel Vehicles - 3"), Quest("Fuel Vehicles - 3", 25),
        };

        At(Net<Buy_WaterDispenser>("WaterDispenser").transform, 100, 1, -12).GetComponent<Buy_WaterDispenser>().cost = 15;
        At(Local<HotDogTruck>("HotDogTruck").transform, 100, 1, -9);
        At(Local<Shower>("Shower").transform, 100, 1, -6);

        // Only this stand gets a destinationName; the station stand keeps whatever Taxi sets.
        At(Net<Taxi>("TaxiCity").transform, 100, 1, 3).GetComponent<Taxi>().destinationName = "City";
        At(Net<Taxi>("TaxiStation").transform, 100, 1, 6);
        // Runs over every active Taxi in the scene, so each stand's destination ends up 20 units
        // back and 1 below it.
        foreach (Taxi taxi in UnityEngine.Object.FindObjectsOfType<Taxi>())
            taxi.destinationTransform.localPosition = new Vector3(0, -1, -20);

        GameObject cart = New("ShoppingCart");
        cart.layer = Interactable;
        cart.AddComponent<NetworkIdentity>();
        cart.AddComponent<MeshCollider>();
        cart.AddComponent<Outline>();
        cart.AddComponent<ShoppingCart>();
        At(cart.transform, 100, 1, 9);

        // Seven item types, the order of EquipmentSlots without Slot2 and Slot3; placed at x = 106
        // with z = -9 + 3i, so from -9 (broom) to 9 (hose).
        Type[] items = { typeof(Item_Broom), typeof(Item_FireExtinguisher), typeof(Item_Wheel), typeof(Item_Spray), typeof(Item_WindshieldWiper), typeof(Item_AirPump), typeof(Item_Hose) };
        for (int i = 0; i < items.Length; i++)
            At(Local(items[i]).transform, 106, 1, -9 + 3 * i);

        // Soda only quenches thirst (thirsty 10, hungry 0); the snack keeps the values the
        // component starts with.
        Carriable soda = Carriable("Soda", 0, 1);
        soda.hungry = 0;
        soda.thirsty = 10;
        Carriable("Snack", 3, 0.3f);
        Carriable box = Carriable("Box", 6, 1.6f);
        // The box feeds neither need.
        box.hungry = box.thirsty = 0;
        GameObject inside = New("Inside", box.transform);
        // The "Box" tag has to exist in the project's tag list, or assigning it throws.
        inside.tag = "Box";
        inside.AddComponent<BoxCollider>().isTrigger = true;
    }

    /// <summary>
    /// next and active are optional.
    /// </summary>
    static Quest Quest(string name, int total, string next = "", bool active = false) =>
        new Quest { questName = name, totalCount = total, activeQuestName = next, isActive = active };

    // A local interactable of the scene (no network identity): a collider and an outline on the interactable layer.
    static Component Local(Type type)
    {
        // The object takes the type's name; Local<T> renames it afterwards.
        GameObject go = New(type.Name);
        go.layer = Interactable;
        go.AddComponent<BoxCollider>();
        go.AddComponent<Outline>();
        Component c = go.AddComponent(type);
        Fill(c);
        return c;
    }

    static T Local<T>(string name) where T : Interactable_NonNetwork
    {
        // The cast holds because Local adds a component of exactly typeof(T).
        T c = (T)Local(typeof(T));
        c.name = name;
        return c;
    }

    static Carriable Carriable(string name, float z, float size)
    {
        GameObject go = New(name);
        go.layer = Interactable;
        go.AddComponent<NetworkIdentity>();
        // A cube collider with edge length size, e.g. 1.6 for the box.
        go.AddComponent<BoxCollider>().size = Vector3.one * size;
        go.AddComponent<Rigidbody>();
        go.AddComponent<Outline>();
        // Every carriable stands at x = 110, y = 1; only z tells them apart.
        At(go.transform, 110, 1, z);
        Carriable c = go.AddComponent<Carriable>();
        c.itemName = name;
        return c;
    }
}

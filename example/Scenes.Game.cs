// The game scene and the prefabs the network manager hands on.
using System;
using System.Collections.Generic;
using System.Reflection;
using DigitalRuby.RainMaker;
using Michsky.UI.ModernUIPack;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public static partial class Scenes
{
    /// <summary>
    /// Prefabs that MakePrefabs builds; the job NPC becomes the only spawnable object of the one
    /// job set up in BuildGame.
    /// </summary>
    public static GameObject playerPrefab, lobbyRowPrefab, jobPrefab;
    /// <summary>
    /// Networked prefabs the area makers add to, in the order they are made; BuildGame looks up the
    /// tanker in it by its FuelTruck component.
    /// </summary>
    public static List<GameObject> spawnPrefabs = new List<GameObject>();
    /// <summary>
    /// Starts as an empty array rather than null.
    /// </summary>
    public static GameObject[] npcPrefabs = new GameObject[0];

    /// <summary>
    /// The player goes first because the fuel and market makers read playerPrefab's Equipment
    /// slots, and the area makers run last in a fixed order; any of them with no body is removed
    /// along with its call, as for any partial method.
    /// </summary>
    static void MakePrefabs()
    {
        // Emptied first so a second call doesn't keep the prefabs of the first run next to the new
        // ones.
        spawnPrefabs.Clear();
        playerPrefab = Host.MakePrefab(New("Player"));
        playerPrefab.AddComponent<NetworkIdentity>();
        playerPrefab.AddComponent<CharacterController>();
        playerPrefab.AddComponent<AudioSource>();
        NetworkPlayer player = playerPrefab.AddComponent<NetworkPlayer>();
        FirstPersonController fps = playerPrefab.AddComponent<FirstPersonController>();
        fps.enabled = false;
        playerPrefab.AddComponent<RigidbodyPickUp>().enabled = false;
        playerPrefab.AddComponent<Equipment>();
        playerPrefab.AddComponent<ControllableCharacter>();
        CustomizableCharacter look = playerPrefab.AddComponent<CustomizableCharacter>();
        look.randomizeOnStart = false;
        playerPrefab.AddComponent<PlayerSkin>();
        playerPrefab.AddComponent<VoiceChat>();
        Animator model = New<Animator>("Model", playerPrefab.transform);
        model.gameObject.AddComponent<CharacterAnimatorIK>();
        // The head bone is a fresh child of the model; the next line finds that same child by name
        // and puts it at 1.7 above the model's origin, just above the camera's 1.6.
        model.SetBoneTransform(HumanBodyBones.Head, New("Head", model.transform).transform);
        model.transform.Find("Head").localPosition = new Vector3(0, 1.7f, 0);
        Dress(look, model.transform);
        player.myCamera = New<Camera>("Camera", playerPrefab.transform);
        player.myCamera.transform.localPosition = new Vector3(0, 1.6f, 0);
        // The MainCamera tag lets Camera.main find this camera once its object is active, since
        // the prefab keeps it inactive.
        player.myCamera.tag = "MainCamera";
        player.myCamera.gameObject.AddComponent<AudioListener>();
        player.myCamera.gameObject.SetActive(false);
        player.label = New<Text>("Label", playerPrefab.transform);
        player.myMapVisualObject = New("MapVisual", playerPrefab.transform);
        // The phone hangs under the camera, so it follows the player's view.
        player.smartphone = Phone(player.myCamera.transform);

        // The job NPC is a networked root holding a minimap child and an inner interactable Npc
        // that has its own NetworkIdentity.
        jobPrefab = Host.MakePrefab(New("JobNpc"));
        jobPrefab.AddComponent<NetworkIdentity>();
        New("MinimapObject", jobPrefab.transform);
        GameObject npc = New("Npc", jobPrefab.transform);
        npc.layer = Interactable;
        npc.AddComponent<NetworkIdentity>();
        npc.AddComponent<Animator>();
        npc.AddComponent<CapsuleCollider>();
        npc.AddComponent<Outline>();
        npc.AddComponent<Job_Npc>();

        lobbyRowPrefab = Host.MakePrefab(New("LobbyRow"));
        SteamLobbyUI row = lobbyRowPrefab.AddComponent<SteamLobbyUI>();
        // Filled before the listener is added, so the row's references already hold placeholders
        // when its button is wired to OnJoinClicked.
        Fill(row);
        lobbyRowPrefab.AddComponent<Button>().onClick.AddListener(row.OnJoinClicked);
        MakePlayerAreaPrefabs();
        MakeShopPrefabs();
        MakeMarketPrefabs();
        MakeFuelPrefabs();
        MakeVehiclesPrefabs();
        MakeStaffPrefabs();
        MakeRestaurantPrefabs();
        MakeWorldPrefabs();
    }

    // A body's parts by index (hair, upper body, extra upper body, lower body, accessory), as the menu's characters have.
    public static void Dress(CustomizableCharacter look, Transform body) =>
        Body(body, out look.hairObjects, out look.upperBodyObjects, out look.extraUpperBodyObjects, out look.lowerBodyObjects, out look.accesoryObjects);

    /// <summary>
    /// Builds the canvas and the GameManager first, because the UI, the managers and the area
    /// builders parent to canvas or read game. The area builders run last because they look up
    /// managers made here, such as CashRegister, TankerSpawner and FireManager, with
    /// FindObjectOfType.
    /// </summary>
    static void BuildGame()
    {
        canvas = New("Canvas").transform;
        game = New<GameManager>("GameManager");
        // Layer index to mask: 1 << 8 gives 256.
        game.interactableLayer = 1 << Interactable;
        game.lobbyObjectsParent = New("LobbyObjects");
        game.sceneObjectsParent = New("SceneObjects");
        game.patrolPositionTransforms = new[] { New("Patrol").transform };
        // Fill only fills references that are still empty, so the fields set just above keep their
        // values.
        Fill(game);
        ui = New<UIManager>("UIManager", canvas);
        ui.escapeMenu = New<ModalWindowManager>("EscapeMenu", canvas).gameObject;
        ui.disconnectButton = New<Button>("Disconnect", ui.escapeMenu.transform).gameObject;
        ui.disconnectButton.GetComponent<Button>().onClick.AddListener(game.OnClickDisconnect);
        InviteFriendButton invite = New<InviteFriendButton>("InviteFriends", ui.escapeMenu.transform);
        invite.gameObject.AddComponent<Button>().onClick.AddListener(invite.OnClick);
        ui.inviteFriendButtonObject = invite.gameObject;
        Transform hover = New<CanvasGroup>("InteractInfo", canvas).transform;
        ui.interactInfoKey = New<Text>("Key", hover);
        ui.interactInfoText = New<Text>("Text", hover);
        ui.interactInfoCostText = New<Text>("Cost", hover);
        // Must come before the next line, whose invertYToggle exists only as the placeholder Fill
        // makes.
        Fill(ui);
        ui.invertYToggle.onValueChanged.AddListener(_ => game.SetInvertY());
        LocalizationManager localization = New<LocalizationManager>("LocalizationManager");
        localization.languageDropdown = New<Dropdown>("Language", canvas);
        // Options are added in the order of Languages, so the index the dropdown passes to
        // OnLanguageChanged is the language's position in that array.
        foreach (string language in Languages)
            localization.languageDropdown.options.Add(new Dropdown.OptionData(language));
        localization.languageDropdown.onValueChanged.AddListener(localization.OnLanguageChanged);
        New<Text>("ReputationLabel", canvas).gameObject.AddComponent<LocalizedText>().key = "Reputation";
        InputManager input = New<InputManager>("InputManager");
        input.gameKeys = new[] { Key("Interact", KeyCode.E), Key("Map", KeyCode.M), Key("Crouch", KeyCode.LeftControl), Key("Voice", KeyCode.V) };
        SoundManager sound = New<SoundManager>("SoundManager");
        // One Sound per SoundType value, each with a silent mono clip of 4410 samples at 44100 Hz
        // (0.1 s); only Crash and Swing are networked.
        sound.sounds = Array.ConvertAll((SoundType[])Enum.GetValues(typeof(SoundType)), t => new Sound { soundType = t, audioClip = AudioClip.Create(t.ToString(), 4410, 1, 44100, false), networked = t == SoundType.Crash || t == SoundType.Swing });
        // The four sliders and the mute toggle wired below are the placeholders this Fill creates.
        Fill(sound);
        sound.soundEffectsVolumeSlider.onValueChanged.AddListener(sound.SoundEffectVolumeChange);
        sound.mainSoundVolumeSlider.onValueChanged.AddListener(sound.MainVolumeChange);
        sound.musicVolumeSlider.onValueChanged.AddListener(sound.MusicVolumeChange);
        sound.muteToggle.onValueChanged.AddListener(sound.MuteVoice);
        DayAndNightControl day = New<DayAndNightControl>("DayAndNight");
        day.directionalLight = New<Light>("Sun");
        day.StarDome = New("StarDome");
        New<MeshRenderer>("Stars", day.StarDome.transform);
        day.StartDay = true;
        day.nightLights = new[] { New<Light>("Lamp") };
        Fill(day);
        VisualClockController clock = New<VisualClockController>("WallClock");
        clock.controller = day;
        Fill(clock);
        Fill(New<ScreenFader>("ScreenFader", canvas));
        NotificationController notifications = New<NotificationController>("Notifications", canvas);
        notifications.notificationObject = Host.MakePrefab(New("Notification"));
        notifications.notificationObject.AddComponent<NotificationManager>();
        Fill(notifications);
        New<StationManager>("StationManager");
        KickManager kick = New<KickManager>("KickManager", ui.escapeMenu.transform);
        kick.kickUiObject = Host.MakePrefab(New("KickRow"));
        New<Text>("Name", kick.kickUiObject.transform);
        // The KickUI is added inside the call, so the row's own button calls the OnClick of the
        // KickUI on that same row.
        kick.kickUiObject.AddComponent<Button>().onClick.AddListener(kick.kickUiObject.AddComponent<KickUI>().OnClick);
        Fill(kick);
        Fill(New<NetworkPingDisplay>("Ping", canvas));
        ChatManager chat = New<ChatManager>("Chat", canvas);
        chat.chatMessageObject = Host.MakePrefab(New("ChatMessage"));
        Fill(chat.chatMessageObject.AddComponent<ChatMessageUI>());
        Fill(chat);
        // chatObject is a placeholder from Fill and starts hidden.
        chat.chatObject.SetActive(false);
        Fill(New<SkinManager>("Skins", canvas));
        New<RainScript>("Rain");
        // Four interactables at z = -50, 10 apart on x; BuildMarket later moves the CashRegister
        // to (300, 1, 0).
        Net<Buy_Market>("MarketArea").transform.position = new Vector3(-10, 0, -50);
        Net<Buy_WashArea>("WashArea").transform.position = new Vector3(-20, 0, -50);
        Net<Buy_LiftArea>("LiftArea").transform.position = new Vector3(-30, 0, -50);
        Net<CashRegister>("CashRegister").transform.position = new Vector3(-40, 0, -50);
        New<AchievementManager>("Achievements");
        New<CustomerManager>("Customers");
        New<FireManager>("Fire");
        New<RandomEventManager>("RandomEvents");
        // A single Fuel job that spawns jobPrefab at (-50, 0, -50) and pays 20.
        New<JobsManager>("Jobs").jobs = new[] { new Job { jobType = JobType.Fuel, spawnableObjects = new[] { jobPrefab }, spawnablePositions = new[] { At(New("JobPosition").transform, -50, 0, -50) }, payment = 20 } };
        // Finds the tanker only because MakeFuelPrefabs has already filled spawnPrefabs; with no
        // match the field stays null.
        New<TankerSpawner>("Tankers").tankerObject = spawnPrefabs.Find(p => p.GetComponent<FuelTruck>());
        Fill(New<DeliveryTruckSpawner>("DeliveryTrucks"));
        Fill(New<DiscountManager>("Discount"));
        New<WalkerCustomerSpawner>("Walkers");
        EffectManager effects = New<EffectManager>("Effects");
        // One effect per EffectType, each a blank prefab named after its type.
        effects.effectDatas = Array.ConvertAll((EffectType[])Enum.GetValues(typeof(EffectType)), t => new EffectData { type = t, effectObject = Host.MakePrefab(New(t.ToString())) });
        UpgradeManager upgrades = New<UpgradeManager>("Upgrades", canvas);
        // One upgrade per UpgradeType, each with an Image on the canvas named after the type.
        upgrades.upgrades = Array.ConvertAll((UpgradeType[])Enum.GetValues(typeof(UpgradeType)), t => new Upgrade { upgradeType = t, image = New<Image>(t.ToString(), canvas) });
        RestaurantManager restaurant = New<RestaurantManager>("Restaurant");
        // A chef and a waiter, each with a daily cost of 20.
        restaurant.availableWorkers = new[] { Worker(RestaurantWorkerType.Chef), Worker(RestaurantWorkerType.Waiter) };
        Fill(restaurant);
        New<QuestManager>("Quests");
        BuildPlayerArea();
        BuildShop();
        BuildMarket();
        BuildFuel();
        BuildVehicles();
        BuildStaff();
        BuildRestaurant();
        BuildWorld();
    }

    // The game scene's root objects that the areas' builders add to.
    public static Transform canvas;
    /// <summary>
    /// Set by BuildGame before any area builder runs, so the builders can rely on all three being
    /// present.
    /// </summary>
    public static GameManager game;
    public static UIManager ui;

    // Each area of the station makes its prefabs and builds its objects in its own file (Scenes.<Area>.cs).
    static partial void MakePlayerAreaPrefabs();
    static partial void MakeShopPrefabs();
    static partial void MakeMarketPrefabs();
    static partial void MakeFuelPrefabs();
    static partial void MakeVehiclesPrefabs();
    static partial void MakeStaffPrefabs();
    static partial void MakeRestaurantPrefabs();
    static partial void MakeWorldPrefabs();
    static partial void BuildPlayerArea();
    static partial void BuildShop();
    static partial void BuildMarket();
    static partial void BuildFuel();
    static partial void BuildVehicles();
    static partial void BuildStaff();
    static partial void BuildRestaurant();
    static partial void BuildWorld();

    /// <summary>
    /// The worker's object is a blank one named after its type, such as Chef.
    /// </summary>
    static RestaurantWorker Worker(RestaurantWorkerType type) => new RestaurantWorker { restaurantWorkerType = type, dailyCost = 20, gameObject = New(type.ToString()) };

    /// <summary>
    /// Layer index of every clickable object; Net, the cars and the NPCs put their objects on it.
    /// </summary>
    public const int Interactable = 8;

    /// <summary>
    /// Sets the world position, not the local one, and returns the same transform so a call can be
    /// chained, as in At(...).rotation.
    /// </summary>
    public static Transform At(Transform t, float x, float y, float z)
    {
        t.position = new Vector3(x, y, z);
        return t;
    }

    // The phone in the player's hand: a quest list and a job list, each a scroll view whose rows copy a blank row,
    // and one panel that its button opens.
    static Smartphone Phone(Transform parent)
    {
        Smartphone phone = New<Smartphone>("Smartphone", parent);
        // Each list gets its own view, content and blank row through the out parameters.
        phone.scrollRect = ScrollView("Quests", phone.transform, out phone.content, out phone.spawnObj);
        phone.scrollRectForJobs = ScrollView("Jobs", phone.transform, out phone.contentForJobs, out phone.spawnObjForJobs);
        phone.panels = new[] { New("Panel", phone.transform).transform };
        phone.buttons = new[] { New("PanelButton", phone.transform).transform };
        foreach (Transform button in phone.buttons) New("Selected", button);
        phone.dateText = New<TMPro.TextMeshProUGUI>("Date", phone.transform);
        return phone;
    }

    /// <summary>
    /// The row's Image and Text start disabled, so the blank row doesn't show inside the list.
    /// </summary>
    public static ScrollRect ScrollView(string name, Transform parent, out Transform content, out GameObject row)
    {
        ScrollRect view = New<ScrollRect>(name, parent);
        view.verticalScrollbar = New<Scrollbar>("Scrollbar", view.transform);
        content = New("Content", view.transform).transform;
        row = New("Row", content);
        row.AddComponent<Image>().enabled = false;
        New<Text>("Text", row.transform).enabled = false;
        return view;
    }

    /// <summary>
    /// Each key's label Text is a root object named after the key.
    /// </summary>
    static GameKey Key(string name, KeyCode key) => new GameKey { keyName = name, key = key, text = New<Text>(name) };

    // An interactable object of the scene: a network identity, an outline and a collider on the interactable layer.
    public static T Net<T>(string name, Transform parent = null) where T : Interactable
    {
        GameObject go = New(name, parent);
        go.layer = Interactable;
        go.AddComponent<NetworkIdentity>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<Outline>();
        T interactable = go.AddComponent<T>();
        // Filled after AddComponent, so T's own empty references get placeholders.
        Fill(interactable);
        return interactable;
    }

    // Gives every empty inspector reference of a component (public, not [HideInInspector]) a blank
    // placeholder object under it, as the scene file would hold one: art and UI with no content.
    // Networked objects of the game (customers, staff, ...) are never made up: the scene holds them.
    public static void Fill(Component c, int depth = 0)
    {
        // Types from this assembly count as the game's own; every other component type comes from
        // Unity or a library.
        Assembly game = typeof(GameManager).Assembly;
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            // The second test uses Unity's bool conversion, so a destroyed object counts as empty
            // and gets replaced. Fields that hold no UnityEngine.Object, such as numbers, structs
            // or arrays, pass every branch below unchanged.
            if (f.IsDefined(typeof(HideInInspector)) || f.GetValue(c) is UnityEngine.Object o && o) continue;
            // A GameObject or Transform field gets a new child named after the field.
            if (t == typeof(GameObject)) f.SetValue(c, New(f.Name, c.transform));
            else if (t == typeof(Transform)) f.SetValue(c, New(f.Name, c.transform).transform);
            else if (t == typeof(Material)) f.SetValue(c, new Material());
            else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && (t.Assembly != game || depth < 1 && !typeof(NetworkBehaviour).IsAssignableFrom(t)))
            {
                Component added = New(f.Name, c.transform).AddComponent(t);
                f.SetValue(c, added);
                // The recursive call runs at depth 1, so a placeholder game component gets its
                // library references but no further game components, which keeps the recursion to
                // one level.
                if (t.Assembly == game) Fill(added, depth + 1);
            }
        }
    }
}

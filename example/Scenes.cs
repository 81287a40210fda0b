// The game's two scenes, built in code as the Unity player would load them from the scene files:
// only the objects and inspector references the scenes' code reads, with the inspector's event
// wiring. Art and sound are blank placeholders. Used by the start and by the tests.
using System.IO;
using EdgeWay.Unity.EZSplashScreen;
using Michsky.UI.ModernUIPack;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Ids under which Register hands the two builders to Host; Menu is 1 and Game is 2.
    /// </summary>
    public const int Menu = 1, Game = 2;

    // Registers the builders and makes the prefabs the scenes hand on (prefabs outlive scene loads).
    public static void Register()
    {
        Host.RegisterScene(Menu, BuildMenu);
        Host.RegisterScene(Game, BuildGame);
        // BuildMenu reads playerPrefab, spawnPrefabs, npcPrefabs and lobbyRowPrefab, so
        // MakePrefabs has to have run before a builder runs.
        MakePrefabs();
    }

    /// <summary>
    /// Parents with worldPositionStays false, so the child keeps its default local transform under
    /// the parent; a null parent leaves the object at the scene root.
    /// </summary>
    public static GameObject New(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Returns the added component, not the object; callers reach the object through its
    /// gameObject.
    /// </summary>
    public static T New<T>(string name, Transform parent = null) where T : Component => New(name, parent).AddComponent<T>();

    /// <summary>
    /// Panels start inactive and stay shut until code opens them with SetActive.
    /// </summary>
    static GameObject Hidden(string name, Transform parent)
    {
        GameObject go = New(name, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Names children by appending the index, so Parts("Hair", 3, body) makes Hair0, Hair1 and
    /// Hair2 under body; a count of zero returns an empty array.
    /// </summary>
    static GameObject[] Parts(string name, int count, Transform parent)
    {
        var parts = new GameObject[count];
        for (int i = 0; i < count; i++) parts[i] = New(name + i, parent);
        return parts;
    }

    static void BuildMenu()
    {
        Camera camera = New<Camera>("Main Camera");
        // The MainCamera tag is what Camera.main looks up.
        camera.tag = "MainCamera";
        camera.gameObject.AddComponent<CameraSwing>();
        New<EventSystem>("EventSystem");
        New<SteamManager>("SteamManager");
        // The network manager gets the player prefab, the spawnable prefabs and the NPC prefabs
        // made by MakePrefabs.
        SteamNetworkManager network = New<SteamNetworkManager>("NetworkManager");
        network.playerPrefab = playerPrefab;
        network.spawnPrefabs.AddRange(spawnPrefabs);
        network.npcPrefabs = npcPrefabs;

        Transform canvas = New("Canvas").transform;
        MenuManager menu = New<MenuManager>("MenuManager");
        menu.musicSource = New<AudioSource>("Music");
        menu.musicSource.volume = 0.8f;
        menu.soundEffectsVolumeSlider = New<Slider>("SoundEffectsVolume", canvas);
        menu.mainSoundVolumeSlider = New<Slider>("MainVolume", canvas);
        menu.musicVolumeSlider = New<Slider>("MusicVolume", canvas);
        // Each volume slider reports its new value to the matching MenuManager handler.
        menu.soundEffectsVolumeSlider.onValueChanged.AddListener(menu.SoundEffectVolumeChange);
        menu.mainSoundVolumeSlider.onValueChanged.AddListener(menu.MainVolumeChange);
        menu.musicVolumeSlider.onValueChanged.AddListener(menu.MusicVolumeChange);
        Slider sensitivity = New<Slider>("Sensitivity", canvas);
        // With the slider's default minimum of 0, the sensitivity range is 0 to 10.
        sensitivity.maxValue = 10;
        sensitivity.onValueChanged.AddListener(menu.SensitivityChange);
        menu.languageDropdown = New<Dropdown>("Language", canvas);
        // Options are added in Languages order, so dropdown value i names Languages[i]; PrintMenu
        // reads the text back through that index.
        foreach (string language in Languages)
            menu.languageDropdown.options.Add(new Dropdown.OptionData(language));
        menu.languageDropdown.onValueChanged.AddListener(menu.OnLanguageChanged);
        menu.invertYToggle = New<Toggle>("InvertY", canvas);
        // The toggle's new bool is dropped; SetInvertY is called with no argument.
        menu.invertYToggle.onValueChanged.AddListener(_ => menu.SetInvertY());
        menu.versionText = New<TextMeshProUGUI>("Version", canvas);
        New<Text>("Welcome", canvas).gameObject.AddComponent<LocalizedTextWithSteamLanguage>().key = "Info_StartHeader";
        menu.loadingObject = New("Loading", canvas);
        menu.saveObject = New("Save", canvas);
        menu.saveObject.AddComponent<Animator>();
        menu.saveDateText = New<TextMeshProUGUI>("SaveDate", menu.saveObject.transform);
        // These three panels start hidden.
        menu.steamIsNotInitializedPanel = Hidden("SteamIsNotInitialized", canvas);
        menu.wrongVersionPanel = Hidden("WrongVersion", canvas);
        menu.customizationHudObject = Hidden("CustomizationHud", canvas);
        menu.cameraMainReferenceTransform = New("CameraMain").transform;
        menu.cameraCustomizationReferenceTransform = New("CameraCustomization").transform;
        // The customization camera reference sits at height 1.5, one unit in front of the
        // characters, which stand at z 3.
        menu.cameraCustomizationReferenceTransform.position = new Vector3(0, 1.5f, 2);
        menu.genderSelector = New<HorizontalSelector>("Gender", canvas);
        menu.mapSelector = New<HorizontalSelector>("Map", canvas);
        // Both characters are placed at the same spot; index 0 is the man.
        menu.customizableCharacters = new[] { Character("Man"), Character("Woman") };
        // The customization HUD: the gender and a choice for each look part, and the way back.
        Transform hud = menu.customizationHudObject.transform;
        // Two gender options, one for each character in customizableCharacters.
        LookChoice("Gender", 2, hud, menu.ChangeGender);
        // Option counts come from the first character only; this holds because both characters are
        // built by the same Body call and so have equal part counts.
        CustomizableCharacterMenu shown = menu.customizableCharacters[0];
        LookChoice("Hair", shown.hairObjects.Length, hud, menu.ChangeCustomizationHair);
        LookChoice("UpperBody", shown.upperBodyObjects.Length, hud, menu.ChangeCustomizationShirt);
        LookChoice("ExtraUpperBody", shown.extraUpperBodyObjects.Length, hud, menu.ChangeCustomizationExtraUpperBody);
        LookChoice("LowerBody", shown.lowerBodyObjects.Length, hud, menu.ChangeCustomizationLowerBody);
        LookChoice("Accessory", shown.accesoryObjects.Length, hud, menu.ChangeCustomizationAccessory);
        New<Button>("Back", hud).onClick.AddListener(menu.DisableCustomization);
        menu.lobbySpawnParent = New("Lobbies", canvas).transform;
        menu.lobbyUIObject = lobbyRowPrefab;

        menu.playPanelObject = Hidden("PlayPanel", canvas);
        Button play = New<Button>("Play", canvas);
        play.onClick.AddListener(menu.OnClickPlay);
        New<Button>("DeleteSave", canvas).onClick.AddListener(menu.DeleteSave);
        New<Button>("Quit", canvas).onClick.AddListener(menu.OnClickClose);
        // Created under the hidden play panel, so the create-match button only shows once that
        // panel is opened.
        CreateMatchButton create = New<CreateMatchButton>("CreateMatch", menu.playPanelObject.transform);
        // CreateMatchButton gets its own Button on the same object, wired to its OnClick.
        create.gameObject.AddComponent<Button>().onClick.AddListener(create.OnClick);

        EZSplashScreen splash = New<EZSplashScreen>("Splash");
        CallFromScript caller = New<CallFromScript>("SplashCaller");
        caller.ezSplashScreen = splash;
        // One MockScene object serves both splash controllers; DoubleSplash is given the same
        // reference below.
        caller.mockScene = New("MockScene", canvas);
        // The CanvasGroup on the mock scene is the alpha that MockScene holds and PrintMenu
        // reports.
        caller.mockScene.AddComponent<MockScene>().cgAlpha = caller.mockScene.AddComponent<CanvasGroup>();
        DoubleSplash second = New<DoubleSplash>("SecondSplash");
        second.ezSplashScreen2 = New<EZSplashScreen>("Splash2");
        second.mockScene = caller.mockScene;
    }

    /// <summary>
    /// The order here fixes the language dropdown's indexes: 0 English, 1 Turkish, 2 Russian.
    /// </summary>
    public static readonly string[] Languages = { "English", "Turkish", "Russian" };

    /// <summary>
    /// Fills a dropdown with options named by part and index, e.g. "Hair" with count 3 gives "Hair
    /// 0", "Hair 1" and "Hair 2"; the handler receives the chosen index.
    /// </summary>
    static void LookChoice(string name, int count, Transform hud, UnityEngine.Events.UnityAction<int> change)
    {
        Dropdown choice = New<Dropdown>(name, hud);
        for (int i = 0; i < count; i++) choice.options.Add(new Dropdown.OptionData(name + " " + i));
        choice.onValueChanged.AddListener(change);
    }

    // A character in front of the menu camera; a click on its collider enters customization.
    static CustomizableCharacterMenu Character(string name)
    {
        CustomizableCharacterMenu c = New<CustomizableCharacterMenu>(name);
        // Three units ahead of the origin along z, facing the menu camera.
        At(c.transform, 0, 0, 3);
        // The collider is what a click on the character hits.
        c.gameObject.AddComponent<CapsuleCollider>();
        Body(c.transform, out c.hairObjects, out c.upperBodyObjects, out c.extraUpperBodyObjects, out c.lowerBodyObjects, out c.accesoryObjects);
        return c;
    }

    // A body's parts by index: hair, upper body, extra upper body, lower body, accessory.
    static void Body(Transform body, out GameObject[] hair, out GameObject[] upper, out GameObject[] extra, out GameObject[] lower, out GameObject[] accessory)
    {
        // Part counts per body: 3 hair, 3 upper body, 2 extra upper body, 3 lower body, 2
        // accessory; all parts start active.
        hair = Parts("Hair", 3, body);
        upper = Parts("UpperBody", 3, body);
        extra = Parts("ExtraUpperBody", 2, body);
        lower = Parts("LowerBody", 3, body);
        accessory = Parts("Accessory", 2, body);
    }

    // What the menu shows.
    public static void PrintMenu(TextWriter o)
    {
        MenuManager m = MenuManager.instance;
        // With no MenuManager instance, or a destroyed one, it prints "No menu." and stops.
        if (!m) { o.WriteLine("No menu."); return; }
        // The language is the option text at the dropdown's value; the volumes print in main,
        // effects, music order.
        o.WriteLine("Menu " + m.versionText.text + "  language " + m.languageDropdown.options[m.languageDropdown.value].text
            + "  volumes " + m.mainSoundVolumeSlider.value + "/" + m.soundEffectsVolumeSlider.value + "/" + m.musicVolumeSlider.value
            + "  invert Y " + m.invertYToggle.isOn);
        // Only characters whose own active flag is set are listed; the hair shown is the index of
        // the first active hair part, or -1 when none is active, so right after BuildMenu both
        // characters print with hair 0.
        foreach (CustomizableCharacterMenu c in m.customizableCharacters)
            if (c.gameObject.activeSelf) o.WriteLine("Character " + c.name + " hair " + System.Array.FindIndex(c.hairObjects, h => h.activeSelf));
        MockScene mock = Object.FindObjectOfType<MockScene>();
        // The alpha prints with two decimals, e.g. 0.5 as "0.50"; without any MockScene the line
        // says "hidden".
        o.WriteLine("Scene behind the splash " + (mock ? "alpha " + mock.cgAlpha.alpha.ToString("F2") : "hidden"));
        // The Steam notice is appended only while its panel is active.
        o.WriteLine("Play panel " + (m.playPanelObject.activeSelf ? "open" : "closed") + (m.steamIsNotInitializedPanel.activeSelf ? "  Steam is not initialized" : ""));
    }
}

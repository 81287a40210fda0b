/*
 * Runs the main menu. Awake restores the volume sliders and language from PlayerPrefs, and Start
 * restores the saved character look, visible gender and invert-Y toggle. Every frame, Update pins
 * the camera to either the main or the customization reference. A left click on a customizable
 * character switches to customization mode until DisableCustomization is called. UI callbacks
 * write settings to PlayerPrefs and appearance choices to SaveGame as soon as they change, and
 * Play checks Steam before opening the play panel.
 */
using BayatGames.SaveGameFree;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using Michsky.UI.ModernUIPack;

public class MenuManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the most recently awoken MenuManager is the one other code reaches.
    /// </summary>
    public static MenuManager instance;
    Transform target;

    public Michsky.UI.ModernUIPack.HorizontalSelector mapSelector;

    public Transform lobbySpawnParent;
    public GameObject lobbyUIObject;

    public Dropdown languageDropdown;

    public Slider soundEffectsVolumeSlider;
    public Slider mainSoundVolumeSlider;
    public Slider musicVolumeSlider;

    public AudioSource musicSource;
    /// <summary>
    /// Music volume as set on the source before any settings are applied; the music slider scales
    /// it, so a base of 0.8 with the slider at 0.5 gives 0.4.
    /// </summary>
    float baseMusicVolume;

    public GameObject loadingObject;
    public GameObject saveObject;
    public TextMeshProUGUI saveDateText;

    public Transform cameraMainReferenceTransform;
    public Transform cameraCustomizationReferenceTransform;

    public bool isInCustomization;
    public GameObject customizationHudObject;

    public CustomizableCharacterMenu[] customizableCharacters;
    public HorizontalSelector genderSelector;

    public GameObject playPanelObject;
    public GameObject wrongVersionPanel;
    public GameObject steamIsNotInitializedPanel;

    public Toggle invertYToggle;

    public TextMeshProUGUI versionText;

    void Awake() {
        instance = this;

        baseMusicVolume = musicSource.volume;

        // Missing keys default to 1, which means full volume on a first run.
        float effectsVolume = PlayerPrefs.GetFloat("SoundEffectsVolume", 1);
        soundEffectsVolumeSlider.value = effectsVolume;

        float mainVolume = PlayerPrefs.GetFloat("MainVolume", 1);
        mainSoundVolumeSlider.value = mainVolume;

        float musicVolume = PlayerPrefs.GetFloat("MusicVolume", 1);
        musicVolumeSlider.value = musicVolume;


        // Applies the loaded values straight to the listener and the music source so they take
        // effect before the player touches a slider.
        AudioListener.volume = mainVolume;
        musicSource.volume = baseMusicVolume * musicVolume;

        // Selects the dropdown entry whose text equals the stored name; if nothing matches, the
        // dropdown keeps its current value.
        string lastSavedLanguage = PlayerPrefs.GetString("Language", "English");
        for (int i = 0; i < languageDropdown.options.Count; i++) {
            if (languageDropdown.options[i].text == lastSavedLanguage) {
                languageDropdown.value = i;
            }
        }
        // Updates the dropdown caption to match the value chosen above.
        languageDropdown.RefreshShownValue();
    }

    void Update() {

        if (isInCustomization == false) {
            Camera.main.transform.position = cameraMainReferenceTransform.position;
            Camera.main.transform.rotation = cameraMainReferenceTransform.rotation;

            //tıklam için raycast 
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // True while the cursor is over UI, so clicks on menu widgets never select a character
            // behind them.
            bool isPointerOverGameObject = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();

            if (Input.GetKeyDown(KeyCode.Mouse0) && Physics.Raycast(ray, out hit) && !isPointerOverGameObject) {
                Transform objectHit = hit.transform;

                // A click enters customization only if the hit object or one of its children has a
                // CustomizableCharacterMenu; the hit transform becomes the target that right-drag
                // rotates.
                if (objectHit.GetComponentInChildren<CustomizableCharacterMenu>()) {
                    target = objectHit;
                    isInCustomization = true;

                    customizationHudObject.SetActive(true);
                    Camera.main.GetComponent<CameraSwing>().SetBase(cameraCustomizationReferenceTransform.position);
                }



            }
        }
        else {

            // Holding the right mouse button spins the target about Y by 4 degrees per unit of
            // Mouse X, with the sign flipped: Mouse X of 0.5 turns it -2 degrees that frame.
            if (Input.GetKey(KeyCode.Mouse1) && target) {
                target.Rotate(new Vector3(0.0f, 4.0f, 0.0f) * -Input.GetAxis("Mouse X"));
            }


            // The camera is re-pinned every frame, so anything else that moves it is overridden
            // while customizing.
            Camera.main.transform.position = cameraCustomizationReferenceTransform.position;
            Camera.main.transform.rotation = cameraCustomizationReferenceTransform.rotation;
        }
    }

    /// <summary>
    /// Leaves customization mode; target stays set, but Update only uses it while isInCustomization
    /// is true.
    /// </summary>
    public void DisableCustomization() {
        isInCustomization = false;

        customizationHudObject.SetActive(false);
        Camera.main.GetComponent<CameraSwing>().SetBase(cameraMainReferenceTransform.position);
    }

    /// <summary>
    /// Polls once per frame until saveObject is active in the hierarchy, then plays its In state.
    /// </summary>
    IEnumerator ActiveSave() {
        while (saveObject.activeInHierarchy == false) {
            yield return null;
        }

        saveObject.GetComponent<Animator>().Play("In");
    }

    /// <summary>
    /// Toggles the play panel. Without an initialized Steam client it instead shows a warning and
    /// reloads scene 1. The save entry animates in only when a SaveDate key exists.
    /// </summary>
    public void OnClickPlay() {
        if (SteamManager.Initialized == false) {
            StartCoroutine(SteamNotInitialized());
            return;
        }


        if (playPanelObject.activeSelf == true) {
            playPanelObject.SetActive(false);
        }
        else {
            playPanelObject.SetActive(true);

            if (SaveGame.Exists("SaveDate")) {
                saveObject.GetComponent<Animator>().Play("In");
            }
        }
    }

    /// <summary>
    /// Shows the Steam warning, hides the loading indicator, waits 5 seconds, then loads the scene
    /// at build index 1.
    /// </summary>
    IEnumerator SteamNotInitialized() {
        steamIsNotInitializedPanel.SetActive(true);
        loadingObject.SetActive(false);



        yield return new WaitForSeconds(5);
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Only stores the choice; Start reads it to decide which character is shown on the next load.
    /// </summary>
    public void ChangeGender(int index) {
        SaveGame.Save<int>("Gender", index);
    }

    /// <summary>
    /// Each customization change goes to every character so they stay in step, then is saved under
    /// a key that Start must read back with exactly the same spelling.
    /// </summary>
    public void ChangeCustomizationHair(int index) {
        foreach (var character in customizableCharacters) {
            character.ChangeHair(index);
        }

        SaveGame.Save<int>("hairIndex", index);
    }
    public void ChangeCustomizationShirt(int index) {
        foreach (var character in customizableCharacters) {
            character.ChangeShirt(index);
        }

        SaveGame.Save<int>("upperBodyIndex", index);
    }
    public void ChangeCustomizationLowerBody(int index) {
        foreach (var character in customizableCharacters) {
            character.ChangeLowerBody(index);
        }

        SaveGame.Save<int>("lowerBodyIndex", index);
    }
    public void ChangeCustomizationExtraUpperBody(int index) {
        foreach (var character in customizableCharacters) {
            character.ChangeExtraUpperBody(index);
        }

        SaveGame.Save<int>("extraUpperBodyIndex", index);
    }
    public void ChangeCustomizationAccessory(int index) {
        foreach (var character in customizableCharacters) {
            character.ChangeAccessory(index);
        }

        SaveGame.Save<int>("accesoryIndex", index);
    }

    /// <summary>
    /// Restores the saved appearance through the same Change methods, so each value is also written
    /// back to SaveGame.
    /// </summary>
    private void Start() {
        string lastSavedLanguage = PlayerPrefs.GetString("Language", "English");


        versionText.text = "v" + SteamNetworkManager.version;

        int lastGender = SaveGame.Load<int>("Gender");

        ChangeCustomizationHair(SaveGame.Load<int>("hairIndex"));
        ChangeCustomizationShirt(SaveGame.Load<int>("upperBodyIndex"));
        ChangeCustomizationLowerBody(SaveGame.Load<int>("lowerBodyIndex"));
        ChangeCustomizationExtraUpperBody(SaveGame.Load<int>("extraUpperBodyIndex"));
        ChangeCustomizationAccessory(SaveGame.Load<int>("accesoryIndex"));


        // The timestamp comes first: if the toggle's change callback leads to SetInvertY, its 0.5
        // s guard makes it return early, so loading never flips the stored value.
        if (PlayerPrefs.HasKey("InvertY")) {
            lastInvertYSetTime = Time.time;
            invertYToggle.isOn = PlayerPrefs.GetInt("InvertY") == 1 ? true : false;
        }


        // All characters are hidden first. Then only the one named Man (gender 0) or Woman (gender
        // 1) is shown, so any other gender value leaves none visible. Load still runs on every
        // character.
        foreach (var customizableCharacter in customizableCharacters) {
            customizableCharacter.gameObject.SetActive(false);
        }


        foreach (var customizableCharacter in customizableCharacters) {
            if (lastGender == 0 && customizableCharacter.name == "Man") {
                customizableCharacter.gameObject.SetActive(true);
            }
            else if (lastGender == 1 && customizableCharacter.name == "Woman") {
                customizableCharacter.gameObject.SetActive(true);
            }

            customizableCharacter.Load();
        }
    }

    #region SoundVolume

    /// <summary>
    /// Only stores the value; nothing in this class applies it to audio.
    /// </summary>
    public void SoundEffectVolumeChange(float newVolume) {
        PlayerPrefs.SetFloat("SoundEffectsVolume", newVolume);
    }
    public void MainVolumeChange(float newVolume) {
        PlayerPrefs.SetFloat("MainVolume", newVolume);

        AudioListener.volume = newVolume;
    }
    public void MusicVolumeChange(float newVolume) {
        PlayerPrefs.SetFloat("MusicVolume", newVolume);

        musicSource.volume = baseMusicVolume * newVolume;
    }

    #endregion

    #region Sensitivity

    /// <summary>
    /// Only stores the value for other code to read.
    /// </summary>
    public void SensitivityChange(float newValue) {
        PlayerPrefs.SetFloat("Sensitivity", newValue);
    }

    #endregion

    #region Language

    /// <summary>
    /// Stores the language by its display text and pushes it to every active LocalizedText in the
    /// scene.
    /// </summary>
    public void OnLanguageChanged(int index) {
        string newLanguageName = languageDropdown.options[index].text;

        PlayerPrefs.SetString("Language", newLanguageName);


        foreach (var localizationText in FindObjectsOfType<LocalizedText>()) {
            localizationText.DoControl(newLanguageName);
        }
    }

    #endregion

    /// <summary>
    /// Clears all SaveGame data, including appearance and SaveDate; PlayerPrefs settings are
    /// untouched.
    /// </summary>
    public void DeleteSave() {
        SaveGame.DeleteAll();
    }

    float lastInvertYSetTime;
    /// <summary>
    /// Flips the stored value rather than reading the toggle, and ignores calls within 0.5 s of the
    /// last one: calls at 10.0 s and 10.3 s give one flip. A missing key counts as off, so the
    /// first call stores 1.
    /// </summary>
    public void SetInvertY() {
        if (Time.time < lastInvertYSetTime + 0.5f) {
            return;
        }
        lastInvertYSetTime = Time.time;


        bool isOn = false;

        if (PlayerPrefs.HasKey("InvertY")) {
            isOn = PlayerPrefs.GetInt("InvertY") == 1 ? true : false;
        }

        isOn = !isOn;

        PlayerPrefs.SetInt("InvertY", isOn ? 1 : 0);
        // Keeps the toggle's display matching the stored value.
        invertYToggle.isOn = isOn;
    }

    public void OnClickClose() {
        // Has no effect when running inside the editor.
        Application.Quit();
    }
}

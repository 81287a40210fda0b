/*
 * Keeps a table of named bindings, each holding a keyboard key, a joystick key and a label, and
 * lets the player rebind one entry at a time. Awake restores saved keyboard keys from PlayerPrefs
 * and refreshes every label. DetectNewKey starts a capture for one index, and Update then polls
 * every KeyCode each frame until a key goes down. That key is saved under "Input_" plus the index
 * and shown on the label. Other scripts read bindings through the static instance and GetKey.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;


public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened InputManager is the one other scripts
    /// reach.
    /// </summary>
    public static InputManager instance;
    public GameKey[] gameKeys;
    /// <summary>
    /// While true, DetectNewKey ignores further requests, so only one entry can be waiting for a
    /// key at a time.
    /// </summary>
    bool isDetecting;
    int detectingIndex;

    public KeyCode GetKey(string keyName, bool joystick = false)
    {
        // The first entry whose name matches wins. An unknown name falls through to KeyCode.None,
        // which prints as "None" in prompts.
        foreach(GameKey key in gameKeys)
        {
            if(key.keyName == keyName)
            {
                if(joystick)
                {
                    return key.joystickKey;
                }
                else
                {
                    return key.key;
                }
            }
        }

        return 0;
    }

    void Awake()
    {
        instance = this;

        LoadKeys();

        foreach(GameKey key in gameKeys)
        {
            key.text.text = key.key.ToString();
        }
    }

    void LoadKeys()
    {
        // Saved entries are keyed by array position, not by keyName, so entry 2 always receives
        // "Input_2". Only the keyboard key is restored; joystickKey keeps its default.
        for (int i = 0;i<gameKeys.Length;i++)
        {
            if(PlayerPrefs.HasKey("Input_" + i))
            {
                string keyString = PlayerPrefs.GetString("Input_" + i);
                KeyCode key = GetKeyCodeFromString(keyString);
                // A stored string that matches no KeyCode name parses to None, and the default
                // binding stays in place.
                if(key != 0)
                {
                    gameKeys[i].key = key;
                    gameKeys[i].text.text = key.ToString();
                }
            }
        }
    }

    public void DetectNewKey(int index)
    {
        if (!isDetecting)
        {
            isDetecting = true;
            detectingIndex = index;
            gameKeys[index].text.text = "...";
        }
    }

    void Update()
    {
        if (isDetecting)
        {
            KeyCode pressedKey = DetectPressedKeyOrButton();
            // None means nothing was pressed this frame, so the capture carries on into the next
            // frame.
            if (pressedKey != 0)
            {
                PlayerPrefs.SetString("Input_" + detectingIndex, pressedKey.ToString());
                gameKeys[detectingIndex].key = pressedKey;
                gameKeys[detectingIndex].text.text = pressedKey.ToString();
                isDetecting = false;
            }
        }
    }

    KeyCode GetKeyCodeFromString(string data)
    {
        foreach (KeyCode keyCode in Enum.GetValues(typeof(KeyCode)))
        {
            if (keyCode.ToString() == data)
            {
                return keyCode;
            }
        }

        return KeyCode.None;
    }

    KeyCode DetectPressedKeyOrButton()
    {
        // Enum order decides the winner when several keys go down in the same frame. Mouse and
        // joystick buttons are KeyCodes too, so they can be captured.
        foreach (KeyCode kcode in Enum.GetValues(typeof(KeyCode)))
        {
            if (Input.GetKeyDown(kcode))
            {
                return kcode;
            }
        }
        return KeyCode.None;
    }

    public void SensitivityChange(float newValue)
    {
        PlayerPrefs.SetFloat("Sensitivity", newValue);
        GameManager.instance.networkPlayer.GetComponent<FirstPersonController>().SensitivityChange();
    }
}

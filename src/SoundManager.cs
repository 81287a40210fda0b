/*
 * Owns the game's volume settings and plays its named sound effects. Awake loads the three saved
 * volumes, creates one AudioSource per Sound on this object and applies the levels. Each change
 * handler saves the new level and pushes it to every source it covers. Effect volume is a
 * per-sound or fixed level times soundEffectVolumeMultiplier. Music is the scene's starting music
 * volume times the music multiplier, and the main level drives the global AudioListener. Sounds
 * are looked up by SoundType, and one marked networked is relayed to every player instead of
 * played here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using DigitalRuby.RainMaker;


[System.Serializable]
public class Sound
{
    public SoundType soundType;
    [HideInInspector]
    public bool isPlaying;
    public bool isLoop;
    public bool is3D;
    public bool networked;
    public AudioClip audioClip;
    [HideInInspector]
    public AudioSource audioSource;
    /// <summary>
    /// Per-sound level, multiplied by the effects multiplier each time it is applied: 0.5 at a
    /// multiplier of 0.8 plays at 0.4.
    /// </summary>
    public float volume = 1;
}

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public Sound[] sounds;

    public float soundEffectVolumeMultiplier = 1;
    public float mainVolumeMultiplier = 1;
    public float musicVolumeMultiplier = 1;

    public Slider soundEffectsVolumeSlider;
    public Slider mainSoundVolumeSlider;
    public Slider musicVolumeSlider;

    public AudioSource musicSource;
    public AudioSource ambientSource;

    public bool muteVoice;
    public Toggle muteToggle;
    public Image talkImage;

    /// <summary>
    /// Music source volume as set in the scene, read once in Awake so the multiplier never
    /// compounds. A base of 0.6 at multiplier 0.5 gives 0.3, and moving back to 1 restores 0.6.
    /// </summary>
    float musicBaseVolume;

    public void SoundEffectVolumeChange(float newVolume)
    {
        soundEffectVolumeMultiplier = newVolume;
        PlayerPrefs.SetFloat("SoundEffectsVolume", newVolume);

        foreach (Sound sound in sounds)
        {
            if (sound.audioSource)
            {
                sound.audioSource.volume = sound.volume * soundEffectVolumeMultiplier;
            }
        }

        if (GameManager.instance && GameManager.instance.networkPlayer && GameManager.instance.networkPlayer.GetComponent<FirstPersonController>() && GameManager.instance.networkPlayer.GetComponent<FirstPersonController>().m_AudioSource)
        {
            // The local player's controller source runs at a fixed quarter of the effects level,
            // so 0.25 × 0.8 gives 0.2. WaitForPlayer applies the same rule at start-up.
            GameManager.instance.networkPlayer.GetComponent<FirstPersonController>().m_AudioSource.volume = 0.25f * soundEffectVolumeMultiplier;
        }

        foreach (VehicleEnter vehicleEnter in FindObjectsOfType<VehicleEnter>())
        {
            if (vehicleEnter)
            {
                foreach (AudioSource audioSource in vehicleEnter.GetComponentsInChildren<AudioSource>())
                {
                    if (audioSource)
                    {
                        // Vehicle sources, rain sources and the ambient source take the multiplier
                        // as their full volume, with no per-source level.
                        audioSource.volume = soundEffectVolumeMultiplier;
                    }
                }

                if (vehicleEnter.GetComponent<BikeControl>())
                {
                    vehicleEnter.GetComponent<BikeControl>().soundMultiplier = soundEffectVolumeMultiplier;
                }
            }
        }

        if (RainScript.instance)
        {
            foreach (AudioSource audioSource in RainScript.instance.GetComponentsInChildren<AudioSource>(true))
            {
                if (audioSource)
                {
                    audioSource.volume = soundEffectVolumeMultiplier;
                }
            }
        }

        if (ambientSource)
        {
            ambientSource.volume = soundEffectVolumeMultiplier;
        }
    }

    public void MainVolumeChange(float newVolume)
    {
        mainVolumeMultiplier = newVolume;
        PlayerPrefs.SetFloat("MainVolume", newVolume);

        // Global for every source the listener hears, so it scales effects and music on top of
        // their own multipliers.
        AudioListener.volume = mainVolumeMultiplier;
    }

    public void MusicVolumeChange(float newVolume)
    {
        musicVolumeMultiplier = newVolume;
        PlayerPrefs.SetFloat("MusicVolume", newVolume);

        musicSource.volume = musicBaseVolume * musicVolumeMultiplier;
    }

    private void Awake()
    {
        instance = this;
        // Read before the sliders are set, so any handler that runs from a slider change already
        // has the base to scale.
        musicBaseVolume = musicSource.volume;

        soundEffectVolumeMultiplier = PlayerPrefs.GetFloat("SoundEffectsVolume", 1);
        soundEffectsVolumeSlider.value = soundEffectVolumeMultiplier;

        mainVolumeMultiplier = PlayerPrefs.GetFloat("MainVolume", 1);
        mainSoundVolumeSlider.value = mainVolumeMultiplier;

        musicVolumeMultiplier = PlayerPrefs.GetFloat("MusicVolume", 1);
        musicVolumeSlider.value = musicVolumeMultiplier;

        AudioListener.volume = mainVolumeMultiplier;
        musicSource.volume = musicBaseVolume * musicVolumeMultiplier;

        ambientSource.volume = soundEffectVolumeMultiplier;

        foreach (Sound sound in sounds)
        {
            // There is one source per Sound on this GameObject, so each Sound plays one clip at a
            // time and a new Play restarts it. 3D sources stay at this object's position.
            AudioSource newSource = gameObject.AddComponent<AudioSource>();
            newSource.playOnAwake = false;
            newSource.volume = sound.volume * soundEffectVolumeMultiplier;
            newSource.loop = sound.isLoop;

            if (sound.is3D)
            {
                newSource.spatialBlend = 1;
                newSource.minDistance = 0.2f;
                newSource.maxDistance = 100f;
            }

            sound.audioSource = newSource;
        }

        foreach (VehicleEnter vehicleEnter in FindObjectsOfType<VehicleEnter>())
        {
            foreach (AudioSource audioSource in vehicleEnter.GetComponentsInChildren<AudioSource>())
            {
                audioSource.volume = soundEffectVolumeMultiplier;
            }

            if (vehicleEnter.GetComponent<BikeControl>())
            {
                vehicleEnter.GetComponent<BikeControl>().soundMultiplier = soundEffectVolumeMultiplier;
            }
        }

        // The player object may not exist yet, so its source is set once the player appears.
        StartCoroutine(WaitForPlayer());

        // Stored as 1 for muted and 0 otherwise, and a missing key means unmuted.
        muteVoice = PlayerPrefs.GetInt("Mute", 0) == 1 ? true : false;
        if(muteToggle)
        {
            muteToggle.isOn = muteVoice;
        }
    }

    IEnumerator WaitForPlayer()
    {
        // Polls every frame until the game manager, its network player and that player's
        // controller source all exist.
        while (!GameManager.instance || !GameManager.instance.networkPlayer || !GameManager.instance.networkPlayer.GetComponent<FirstPersonController>().m_AudioSource)
        {
            yield return null;
        }

        GameManager.instance.networkPlayer.GetComponent<FirstPersonController>().m_AudioSource.volume = 0.25f * soundEffectVolumeMultiplier;
    }

    private Sound GetSound(SoundType type)
    {
        foreach (Sound sound in sounds)
        {
            if (sound.soundType == type)
            {
                return sound;
            }
        }

        return null;
    }

    bool CanPlay(Vector3 pos)
    {
        // The sound must be strictly under 15 units from the local player: 14.9 plays, 15 does
        // not.
        return Vector3.Distance(pos, GameManager.instance.networkPlayer.transform.position) < 15;
    }

    public void PlaySound(SoundType type, Vector3 pos)
    {
        Sound sound = GetSound(type);
        if (sound != null)
        {
            // Networked sounds are only relayed through the network player here and are never
            // played by this branch.
            if (sound.networked)
            {
                GameManager.instance.networkPlayer.PlaySoundOnEveryone(type, pos);
                return;
            }

            // A looping sound already flagged as playing is not restarted, while a one-shot sound
            // may restart at any time.
            if (!sound.isPlaying || !sound.isLoop)
            {
                if (sound.audioClip)
                {
                    if (sound.audioSource)
                    {
                        // pos only decides whether a 3D sound is close enough to play; the source
                        // itself is not moved there.
                        if (!sound.is3D || CanPlay(pos))
                        {
                            sound.isPlaying = true;
                            sound.audioSource.clip = sound.audioClip;
                            sound.audioSource.volume = sound.volume * soundEffectVolumeMultiplier;
                            sound.audioSource.Play();
                            return;
                        }
                    }
                    else
                    {
                        if (!sound.isLoop)
                        {
                            AudioSource.PlayClipAtPoint(sound.audioClip, pos, sound.volume * soundEffectVolumeMultiplier);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same as PlaySound without the networked relay, so calling it never sends the sound to the
    /// network.
    /// </summary>
    public void PlaySoundOnNetwork(SoundType type, Vector3 pos)
    {
        Sound sound = GetSound(type);
        if (sound != null)
        {
            if (!sound.isPlaying || !sound.isLoop)
            {
                if (sound.audioClip)
                {
                    if (sound.audioSource)
                    {
                        if (!sound.is3D || CanPlay(pos))
                        {
                            sound.isPlaying = true;
                            sound.audioSource.clip = sound.audioClip;
                            sound.audioSource.volume = sound.volume * soundEffectVolumeMultiplier;
                            sound.audioSource.Play();
                            return;
                        }
                    }
                    else
                    {
                        if (!sound.isLoop)
                        {
                            AudioSource.PlayClipAtPoint(sound.audioClip, pos, sound.volume * soundEffectVolumeMultiplier);
                        }
                    }
                }
            }
        }
    }

    public void StopSound(SoundType type)
    {
        Sound sound = GetSound(type);
        if (sound != null)
        {
            // Only sounds flagged as playing are stopped, so a clip that ended on its own stays
            // flagged until it is stopped here.
            if (sound.isPlaying)
            {
                if (sound.audioClip && sound.audioSource)
                {
                    sound.isPlaying = false;
                    sound.audioSource.Stop();
                }
            }
        }
    }

    public void StopAllSound()
    {
        // Unlike StopSound, this stops every source whatever its flag or clip.
        foreach (Sound sound in sounds)
        {
            if (sound.audioSource)
            {
                sound.isPlaying = false;
                sound.audioSource.Stop();
            }
        }
    }

    public void MuteVoice(bool newState)
    {
        muteVoice = newState;
        PlayerPrefs.SetInt("Mute", muteVoice ? 1 : 0);
    }

    public void Speak()
    {
    }

    public void Mute()
    {
    }
}

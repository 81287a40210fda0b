/*
 * Records the local player's voice through Steam while the Voice key is held and relays each
 * compressed chunk through the server to the other clients. Those clients decompress the chunk and
 * play it on a 3D AudioSource that Start creates.
 */
using UnityEngine.Networking;
using Steamworks;
using System;
using UnityEngine;
using UnityEngine.Events;

public class VoiceChat : NetworkBehaviour
{
    public bool canSpeak = false;
    private bool speaking = false;
    private AudioSource audioSource;

    void Start()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        // A spatial blend of 1 makes the voice fully 3D, fading linearly to silence 120 units from
        // the speaker.
        audioSource.spatialBlend = 1;
        audioSource.minDistance = 0;
        audioSource.maxDistance = 120;
        audioSource.volume = 1f;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.playOnAwake = false;
    }

    void Update()
    {
        if (isLocalPlayer)
        {
            canSpeak = Input.GetKey(InputManager.instance.GetKey("Voice", false));

            // Recording starts or stops only when the key state changes, and speaking records
            // whether Steam is recording.
            if (canSpeak && !speaking)
            {
                speaking = true;
                SteamUser.StartVoiceRecording();
            }
            else if (!canSpeak && speaking)
            {
                speaking = false;
                SteamUser.StopVoiceRecording();
            }

            // The buffer is sized to the amount of compressed voice that Steam reports is waiting.
            if (SteamUser.GetAvailableVoice(out uint size) == EVoiceResult.k_EVoiceResultOK && size > 0)
            {
                byte[] DestBuffer = new byte[size];
                if (SteamUser.GetVoice(true, DestBuffer, size, out var BytesWritten) == EVoiceResult.k_EVoiceResultOK && BytesWritten > 0)
                {
                    CmdSendData(DestBuffer, BytesWritten, netId);
                }
            }
        }
    }

    [Command]
    private void CmdSendData(byte[] data, uint size, NetworkInstanceId fromID)
    {
        RpcSendData(data, size, fromID);
    }

    [ClientRpc]
    void RpcSendData(byte[] data, uint size, NetworkInstanceId fromID)
    {
        // The speaker's own client skips playback, so players do not hear themselves.
        if (!isLocalPlayer)
        {
            PlaySound(data, size);
        }
    }

    void PlaySound(byte[] DestBuffer, uint BytesWritten)
    {
        if (DestBuffer == null || BytesWritten > (uint)DestBuffer.Length)
        {
            return;
        }
        // 44100 bytes hold 22050 16-bit samples, which is one second of mono audio at the 22050 Hz
        // rate requested below.
        byte[] DestBuffer2 = new byte[44100];
        if (SteamUser.DecompressVoice(DestBuffer, BytesWritten, DestBuffer2, (uint)DestBuffer2.Length, out var nBytesWritten, 22050) == EVoiceResult.k_EVoiceResultOK && nBytesWritten > 0)
        {
            // The previous clip is destroyed before it is replaced, so clips do not pile up with
            // each chunk.
            Destroy(audioSource.clip);
            audioSource.clip = AudioClip.Create(UnityEngine.Random.Range(100, 1000000).ToString(), 22050, 1, 22050, false);
            float[] samples = new float[22050];
            for (int i = 0; i < samples.Length; i++)
            {
                // Each byte pair forms a little-endian signed 16-bit sample scaled into -1..1. For
                // example, bytes 0x00 and 0x80 give -32768, which becomes -1.0.
                samples[i] = (short)(DestBuffer2[i * 2] | DestBuffer2[i * 2 + 1] << 8) / 32768f;
            }
            audioSource.clip.SetData(samples, 0);
            audioSource.Play();
        }
    }
}

/*
 * Holds a voice packet and decodes its bytes into float samples.
 */
using UnityEngine;
using Steamworks;
using System;

public class VoiceChatPacket
{
    public ulong PacketId;
    public int Length;
    public byte[] Data;
    public float[] DecodedData;
    public bool IsSilence;

    public void Decode() {
        // Reads at most Length bytes and never past the end of Data, two bytes per sample. Length
        // 7 with 6 bytes gives 3 samples, and a value of 32767 becomes 1.0.
        int length = Data == null ? 0 : Math.Min(Math.Max(Length, 0), Data.Length);
        DecodedData = new float[length / 2];

        for(int i = 0; i < DecodedData.Length; i++) {
            short uncompressed = BitConverter.ToInt16(Data, i * 2);
            DecodedData[i] = (float)uncompressed / (float)short.MaxValue;
        }
    }
}

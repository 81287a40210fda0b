// Stands in for Steamworks.NET's SteamUser, SteamFriends and SteamUtils. The local user is the
// stand-in's: id, persona name and UI language are static settings the host may change (host part,
// not Steam API). The microphone is a device the host feeds bytes (host part, like Input): while
// recording, voice capture hands them out as they are, and decompression passes them through (no
// codec); Host.Reset empties it. The overlay is not drawn: its web page call does nothing, and
// the invite dialog only records the lobby it was opened for (host part). No friend list,
// no avatars.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public static class SteamUser
    {
        public static ulong localSteamID = 76561190000000001;
        public static readonly List<byte> microphone = new List<byte>();
        static bool recording;

        static SteamUser() { Host.onReset += () => { microphone.Clear(); recording = false; }; }

        public static CSteamID GetSteamID() => new CSteamID(localSteamID);

        public static void StartVoiceRecording() { recording = true; }

        public static void StopVoiceRecording() { recording = false; }

        public static EVoiceResult GetAvailableVoice(out uint pcbCompressed)
        {
            pcbCompressed = recording ? (uint)microphone.Count : 0;
            return pcbCompressed > 0 ? EVoiceResult.k_EVoiceResultOK : EVoiceResult.k_EVoiceResultNoData;
        }

        public static EVoiceResult GetVoice(bool bWantCompressed, byte[] pDestBuffer, uint cbDestBufferSize, out uint nBytesWritten)
        {
            nBytesWritten = recording ? Math.Min((uint)microphone.Count, cbDestBufferSize) : 0;
            microphone.CopyTo(0, pDestBuffer, 0, (int)nBytesWritten);
            microphone.RemoveRange(0, (int)nBytesWritten);
            return nBytesWritten > 0 ? EVoiceResult.k_EVoiceResultOK : EVoiceResult.k_EVoiceResultNoData;
        }

        public static EVoiceResult DecompressVoice(byte[] pCompressed, uint cbCompressed, byte[] pDestBuffer, uint cbDestBufferSize, out uint nBytesWritten, uint nDesiredSampleRate)
        {
            nBytesWritten = Math.Min(cbCompressed, cbDestBufferSize);
            Array.Copy(pCompressed, pDestBuffer, nBytesWritten);
            return nBytesWritten > 0 ? EVoiceResult.k_EVoiceResultOK : EVoiceResult.k_EVoiceResultNoData;
        }
    }

    public static class SteamFriends
    {
        public static string localPersonaName = "Player";

        // Only the local user's name is known; anyone else gets "".
        public static string GetFriendPersonaName(CSteamID steamIDFriend) =>
            steamIDFriend == SteamUser.GetSteamID() ? localPersonaName : "";

        public static void ActivateGameOverlayToWebPage(string pchURL) { }

        public static CSteamID inviteDialogLobby;

        public static void ActivateGameOverlayInviteDialog(CSteamID steamIDLobby) { inviteDialogLobby = steamIDLobby; }
    }

    public static class SteamUtils
    {
        public static string uiLanguage = "english";

        public static string GetSteamUILanguage() => uiLanguage;
    }
}

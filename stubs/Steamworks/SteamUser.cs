// Stands in for Steamworks.NET's SteamUser, SteamFriends and SteamUtils. The local user is the
// stand-in's: id, persona name and UI language are static settings the host may change (host part,
// not Steam API). Voice capture yields no data and decompression gives none. The overlay does not
// exist: its calls do nothing. No friend list, no avatars.
namespace Steamworks
{
    public static class SteamUser
    {
        public static ulong localSteamID = 76561190000000001;

        public static CSteamID GetSteamID() => new CSteamID(localSteamID);

        public static void StartVoiceRecording() { }

        public static void StopVoiceRecording() { }

        public static EVoiceResult GetAvailableVoice(out uint pcbCompressed)
        {
            pcbCompressed = 0;
            return EVoiceResult.k_EVoiceResultNoData;
        }

        public static EVoiceResult GetVoice(bool bWantCompressed, byte[] pDestBuffer, uint cbDestBufferSize, out uint nBytesWritten)
        {
            nBytesWritten = 0;
            return EVoiceResult.k_EVoiceResultNoData;
        }

        public static EVoiceResult DecompressVoice(byte[] pCompressed, uint cbCompressed, byte[] pDestBuffer, uint cbDestBufferSize, out uint nBytesWritten, uint nDesiredSampleRate)
        {
            nBytesWritten = 0;
            return EVoiceResult.k_EVoiceResultNoData;
        }
    }

    public static class SteamFriends
    {
        public static string localPersonaName = "Player";

        // Only the local user's name is known; anyone else gets "".
        public static string GetFriendPersonaName(CSteamID steamIDFriend) =>
            steamIDFriend == SteamUser.GetSteamID() ? localPersonaName : "";

        public static void ActivateGameOverlayToWebPage(string pchURL) { }

        public static void ActivateGameOverlayInviteDialog(CSteamID steamIDLobby) { }
    }

    public static class SteamUtils
    {
        public static string uiLanguage = "english";

        public static string GetSteamUILanguage() => uiLanguage;
    }
}

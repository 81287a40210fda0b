// Stands in for Steamworks.NET's CSteamID, EVoiceResult and the small id/result types the game and
// its network manager use. Only the members called; no account-type or universe parts.
namespace Steamworks
{
    public readonly record struct CSteamID(ulong m_SteamID)
    {
        public static readonly CSteamID Nil;
    }

    public readonly record struct AppId_t(uint m_AppId);

    public enum EVoiceResult { k_EVoiceResultOK = 0, k_EVoiceResultNoData = 3 }
    public enum EResult { k_EResultOK = 1 }
    public enum ELobbyType { k_ELobbyTypePrivate = 0, k_ELobbyTypePublic = 2 }
    public enum EChatRoomEnterResponse { k_EChatRoomEnterResponseSuccess = 1, k_EChatRoomEnterResponseDoesntExist = 2, k_EChatRoomEnterResponseFull = 4 }
}

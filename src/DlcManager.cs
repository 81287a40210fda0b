/*
 * Answers whether the DLC with the given Steam app id is installed.
 */
using Steamworks;

public static class DlcManager
{
    public static bool CheckDLC(uint dlcId)
    {
        return SteamApps.BIsDlcInstalled(new AppId_t(dlcId));
    }
}

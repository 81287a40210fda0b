// Stands in for Steamworks.NET's SteamApps, SteamUserStats and the SteamManager component.
// Licences stay in force: Steam is never initialised here and no DLC is owned; nothing turns
// either on. User stats are kept in this process (Host.Reset clears them) and are never uploaded.
// No achievements, no leaderboards, no app ownership queries beyond the DLC test.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public static class SteamApps
    {
        public static bool BIsDlcInstalled(AppId_t appID) => false;
    }

    public static class SteamUserStats
    {
        static readonly Dictionary<string, int> stats = new Dictionary<string, int>();

        static SteamUserStats() { Host.onReset += stats.Clear; }

        public static bool GetStat(string pchName, out int pData) => stats.TryGetValue(pchName, out pData);

        public static bool SetStat(string pchName, int nData)
        {
            stats[pchName] = nData;
            return true;
        }

        public static bool StoreStats() => true;
    }
}

public class SteamManager : MonoBehaviour
{
    public static bool Initialized => false;
}

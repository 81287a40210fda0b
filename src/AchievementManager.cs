/*
 * Singleton set in Awake; AddStat reads a Steam stat, adds amount (default 1), writes it back and
 * stores stats at once.
 */
using Steamworks;
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
    public static AchievementManager instance;

    void Awake()
    {
        instance = this;
    }

    public void AddStat(string statName, int amount = 1)
    {
        SteamUserStats.GetStat(statName, out int value);
        SteamUserStats.SetStat(statName, value + amount);
        SteamUserStats.StoreStats();
    }
}

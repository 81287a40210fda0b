/*
 * Tracks a set of purchasable upgrades, applies their game effects and persists them. On Awake a
 * coroutine waits until the game's singletons exist, then replays every upgrade whose save key is
 * present and recolours the upgrade images. Buying goes through UnlockUpgrade, which charges 500
 * cash and calls OnUnlock. OnUnlock marks the entry, applies the effect, makes the next upgrade in
 * its chain purchasable, saves on the server and, if asked, forwards the unlock through the
 * network player. The chains run Fuel_1 to Fuel_3, Market to MarketGuard to MarketCleaner, and
 * MoveSpeed to EmployeeCount_1 to EmployeeCount_2, with Employee on its own.
 */
using System.Collections;
using System.Collections.Generic;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each member's underlying integer forms its save key and is what the int UnlockUpgrade overload
/// matches, so reordering members changes which saved upgrades load and which button values map
/// where.
/// </summary>
public enum UpgradeType
{
    Fuel_1,
    Fuel_2,
    Fuel_3,
    Market,
    MarketGuard,
    MarketCleaner,

    MoveSpeed,
    Employee,
    EmployeeCount_1,
    EmployeeCount_2
}

[System.Serializable]
public class Upgrade
{
    public UpgradeType upgradeType;

    public bool isUnlocked = false;
    /// <summary>
    /// Marks an upgrade as purchasable. The code here sets it only when the previous upgrade in a
    /// chain is unlocked, so chain roots rely on their serialized value.
    /// </summary>
    public bool canUnlock = false;

    public Image image;
}

public class UpgradeManager : MonoBehaviour
{
    public static UpgradeManager instance;

    public Upgrade[] upgrades;

    private void Awake()
    {
        instance = this;

        StartCoroutine(WaitForPlayer());
    }

    /// <summary>
    /// Polls once per frame until GameManager, its network player, FireManager,
    /// WalkerCustomerSpawner and DayAndNightControl all exist, because OnUnlock reaches into each
    /// of them.
    /// </summary>
    IEnumerator WaitForPlayer()
    {
        while (
            !GameManager.instance
            || !GameManager.instance.networkPlayer
            || !FireManager.instance
            || !WalkerCustomerSpawner.instance
            || !DayAndNightControl.instance
            )
            yield return null;

        for (int i = 0; i < upgrades.Length; i++)
        {
            UpgradeType type = upgrades[i].upgradeType;
            
            // Save keys are the prefix plus the enum's integer, so MarketGuard is stored as
            // "Upgrade_4". Replay calls OnUnlock with updateOtherClients true, so loading also
            // forwards each unlock through the network player.
            if (SaveGame.Exists("Upgrade_" + (int)type))
            {
                OnUnlock(type, true);
            }
        }
        
        CheckUI();
    }
    
    /// <summary>
    /// Returns the first entry of that type, or null when the array has none.
    /// </summary>
    Upgrade GetUpgrade(UpgradeType type)
    {
        for (int i = 0; i < upgrades.Length; i++)
        {
            if (upgrades[i].upgradeType == type)
            {
                return upgrades[i];
            }
        }

        return null;
    }

    public bool IsUnlocked(UpgradeType type)
    {
        for (int i = 0; i < upgrades.Length; i++)
        {
            if (upgrades[i].upgradeType == type)
            {
                return upgrades[i].isUnlocked;
            }
        }

        return false;
    }

    private void SetUnlockable(UpgradeType type)
    {
        GetUpgrade(type).canUnlock = true;
        CheckUI();
    }

    /// <summary>
    /// Colours each upgrade's image by state: green once unlocked, white when purchasable, black
    /// otherwise.
    /// </summary>
    private void CheckUI()
    {
        for (int i = 0; i < upgrades.Length; i++)
        {
            Upgrade upgrade = upgrades[i];

            if (upgrade.isUnlocked)
            {
                upgrade.image.color = Color.green;
            }
            else if (upgrade.canUnlock)
            {
                upgrade.image.color = Color.white;
            }
            else
            {
                upgrade.image.color = Color.black;
            }
        }
    }


    /// <summary>
    /// Int overload for UI callbacks, matched against each entry's enum value. Cash below 500 exits
    /// before searching. Otherwise the first matching entry that is purchasable and not yet
    /// unlocked is charged and unlocked, so 620 cash becomes 120.
    /// </summary>
    public void UnlockUpgrade(int type)
    {
        if(GameManager.instance.cashAmount < 500)
            return;
        
        for (int i = 0; i < upgrades.Length; i++)
        {
            Upgrade upgrade = upgrades[i];

            if ((int)upgrade.upgradeType == type && upgrade.canUnlock && !upgrade.isUnlocked)
            {
                GameManager.instance.networkPlayer.OnAddCash(-500);
                OnUnlock((UpgradeType)type);
                return;
            }
        }
    }

    /// <summary>
    /// Same rule as the int overload, taking the enum directly.
    /// </summary>
    public void UnlockUpgrade(UpgradeType type)
    {
        if(GameManager.instance.cashAmount < 500)
            return;
        
        for (int i = 0; i < upgrades.Length; i++)
        {
            Upgrade upgrade = upgrades[i];

            if (upgrade.upgradeType == type && upgrade.canUnlock && !upgrade.isUnlocked)
            {
                GameManager.instance.networkPlayer.OnAddCash(-500);
                OnUnlock(type);
                return;
            }
        }
    }

    /// <summary>
    /// Applies an unlock without checking cost or canUnlock, which is how saved and networked
    /// unlocks come through. The entry is marked unlocked before the effects run, so the CheckUI
    /// calls inside SetUnlockable already show it green. Any exception is logged and skips the
    /// remaining steps, including the save and the forward to other clients.
    /// </summary>
    public void OnUnlock(UpgradeType type, bool updateOtherClients = true)
    {
        try
        {
            for (int i = 0; i < upgrades.Length; i++)
            {
                Upgrade upgrade = upgrades[i];

                if (upgrade.upgradeType == type)
                {
                    upgrade.isUnlocked = true;
                    break;
                }
            }

            switch (type)
            {
                case UpgradeType.Fuel_1:
                {
                    GameManager.instance.maximumFuel = 125;
                    SetUnlockable(UpgradeType.Fuel_2);
                    break;
                }
                case UpgradeType.Fuel_2:
                {
                    GameManager.instance.maximumFuel = 150;
                    SetUnlockable(UpgradeType.Fuel_3);
                    break;
                }
                case UpgradeType.Fuel_3:
                {
                    GameManager.instance.maximumFuel = 200;
                    break;
                }
                case UpgradeType.Market:
                {
                    WalkerCustomerSpawner.instance.canSpawn = true;
                    SetUnlockable(UpgradeType.MarketGuard);
                    break;
                }
                case UpgradeType.MoveSpeed:
                {
                    foreach (var c in GameManager.instance.controllableCharacters)
                    {
                        c.agent.speed = 3;
                    }

                    SetUnlockable(UpgradeType.EmployeeCount_1);
                    break;
                }
                case UpgradeType.Employee:
                {
                    DayAndNightControl.instance.employeeUpgrade = true;
                    break;
                }
                case UpgradeType.EmployeeCount_1:
                {
                    SetUnlockable(UpgradeType.EmployeeCount_2);
                    GameManager.instance.buyableAiCount = 4;
                    break;
                }
                case UpgradeType.EmployeeCount_2:
                {
                    GameManager.instance.buyableAiCount = 6;
                    break;
                }
                case UpgradeType.MarketGuard:
                {
                    SetUnlockable(UpgradeType.MarketCleaner);
                    GameManager.instance.marketBodyguardObject.SetActive(true);

                    if (FireManager.instance.IsFireActive())
                    {
                        FireManager.instance.RemoveAll();
                    }

                    break;
                }
                case UpgradeType.MarketCleaner:
                {
                    // Cleans every dirty toilet and clears every active soil object through the
                    // network player by index before enabling the cleaner object.
                    for (int i = 0; i < GameManager.instance.toilets.Length; i++)
                    {
                        if (GameManager.instance.toilets[i].isDirty)
                        {
                            GameManager.instance.networkPlayer.SetToiletToDirty(i,false);
                        }
                    }

                    for (int i = 0; i < GameManager.instance.soilObjects.Length; i++)
                    {
                        if (GameManager.instance.soilObjects[i].activeSelf)
                        {
                            GameManager.instance.networkPlayer.ChangeSoilStateWithIndex(i,false);
                        }
                    }
                    
                    GameManager.instance.marketCleanerObject.SetActive(true);
                    break;
                }
            }

            CheckUI();

            // Only an instance whose network player is the server writes the save key; others
            // apply the effect without saving.
            if (GameManager.instance.networkPlayer.isServer)
            {
                SaveGame.Save("Upgrade_" + (int)type, true);
            }

            if (updateOtherClients)
            {
                GameManager.instance.networkPlayer.OnUpgradeFromClient(type);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message + " " + e.StackTrace);
        }
    }
    
}

/*
 * Tracks quest progress, restores it from save keys on startup, and mirrors active quests onto the
 * local player's smartphone. Three save-key prefixes, each followed by the quest name, record
 * completion, the progress count and activation separately. UpdateQuest advances an active quest.
 * When a quest completes, it pays a reward and can activate a follow-up quest through ActiveQuest.
 * Every state change ends with SendQuestsToPhone, which rebuilds the phone list from scratch.
 */
using UnityEngine;

[System.Serializable]
public class Quest
{
    public string questName;
    /// <summary>
    /// Hidden in the Inspector because it is loaded from the save data, not configured there.
    /// </summary>
    [HideInInspector]
    public int completedCount;
    public int totalCount;
    public bool isCompleted;
    public bool isActive;

    /// <summary>
    /// Name of the quest that becomes active when this one completes; an empty string means none.
    /// </summary>
    public string activeQuestName;
}

public class QuestManager : MonoBehaviour
{
    public static QuestManager instance;
    public Quest[] quests;

    void Awake()
    {
        instance = this;

        for (int i = 0; i < quests.Length; i++)
        {
            // Only the key's existence is checked, so any saved value marks the quest as
            // completed.
            if (BayatGames.SaveGameFree.SaveGame.Exists("Quest_" + quests[i].questName))
            {
                quests[i].isCompleted = true;
            }
            if (BayatGames.SaveGameFree.SaveGame.Exists("CountQuest_" + quests[i].questName))
            {
                int c = BayatGames.SaveGameFree.SaveGame.Load<int>("CountQuest_" + quests[i].questName);
                quests[i].completedCount = c;
            }
            if (BayatGames.SaveGameFree.SaveGame.Exists("ActiveQuest_" + quests[i].questName))
            {
                quests[i].isActive = true;
            }
        }

        // Does nothing if GameManager or its networkPlayer isn't ready yet, so the phone stays
        // empty until a later update.
        SendQuestsToPhone();
    }

    /// <summary>
    /// Returns the first quest with a matching name; later duplicates are never reached, and an
    /// unknown name gives null.
    /// </summary>
    Quest GetQuest(string name)
    {
        foreach (var item in quests)
        {
            if(item.questName == name)
            {
                return item;
            }
        }
        return null;
    }

    public void ActiveQuest(string name)
    {
        var curQuest = GetQuest(name);
        if(curQuest != null && !curQuest.isActive)
        {
            curQuest.isActive = true;

            BayatGames.SaveGameFree.SaveGame.Save<bool>("ActiveQuest_" + curQuest.questName, true);
            SendQuestsToPhone();
        }
    }

    public void UpdateQuest(string name)
    {
        var curQuest = GetQuest(name);
        // Progress only counts on quests that are active and not yet completed; other calls are
        // ignored.
        if (curQuest != null && !curQuest.isCompleted)
        {
            if (curQuest.isActive)
            {
                curQuest.completedCount = curQuest.completedCount + 1;
                BayatGames.SaveGameFree.SaveGame.Save<int>("CountQuest_" + curQuest.questName, curQuest.completedCount);

                // For example, with totalCount 3 the third counted update completes the quest,
                // pays 10 cash and saves the completion key.
                if (curQuest.completedCount >= curQuest.totalCount && !curQuest.isCompleted)
                {
                    curQuest.isCompleted = true;
                    NotificationController.instance.SendNotification("Game","Quest Completed, Check phone for quests");
                    GameManager.instance.networkPlayer.OnAddCashToMe(10);
                    BayatGames.SaveGameFree.SaveGame.Save<bool>("Quest_" + curQuest.questName, true);
                    if(curQuest.activeQuestName.Length > 0)
                    {
                        // A chained quest starts with whatever count was previously saved for it.
                        ActiveQuest(curQuest.activeQuestName);
                    }
                }
                SendQuestsToPhone();
            }
        }
    }

    public void SendQuestsToPhone()
    {
        if (!GameManager.instance || !GameManager.instance.networkPlayer) return;

        // Clearing first prevents duplicate lines, because every call re-adds all listed quests.
        GameManager.instance.networkPlayer.smartphone.Clear();

        foreach (var item in quests)
        {
            if (!item.isCompleted && item.isActive)
            {
                // Produces lines such as "Deliver 2/5".
                string s = item.questName + " " + item.completedCount + "/" + item.totalCount;
                GameManager.instance.networkPlayer.smartphone.AddText(s);
            }
        }
    }
}

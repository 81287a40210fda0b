/*
 * Lists mail saved with SaveGame under "MailData". Each entry is a string "header=message=flag",
 * where header and message are localization keys and a flag of "Yes" marks the entry as read.
 * Clicking a row calls Read, which rewrites that entry as read, saves the list, rebuilds the rows
 * and opens the read panel. Accept and Decline set atmMailAccepted and close the panel.
 */
using UnityEngine;
using TMPro;
using BayatGames.SaveGameFree;
using System.Collections.Generic;

public class Mail_Panel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so that Mail_UI rows can reach the panel; the last panel to wake wins.
    /// </summary>
    public static Mail_Panel instance;

    public Transform content;
    public GameObject item;

    public GameObject readPanel;
    public TextMeshProUGUI headerText, messageText;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        Reload();
    }

    public void Reload()
    {
        Clear();

        var datas = new List<string>();
        // With no saved data the list stays empty, and no rows appear.
        if (SaveGame.Exists("MailData"))
        {
            datas = SaveGame.Load<List<string>>("MailData");
        }

        for (int i = 0; i < datas.Count; i++)
        {
            var data = datas[i].Split('=');

            // Entries with fewer than three '=' parts are skipped, but i still advances, so
            // dataIndex always matches the entry's position in the saved list.
            if(data.Length > 2)
            {
                var obj = Instantiate(item, content).GetComponent<Mail_UI>();
                obj.text.text = LocalizationManager.instance.GetLocalizedTextWithKey(data[0]);
                obj.keyToHeader = data[0];
                obj.keyToMessage = data[1];
                obj.dataIndex = i;

                // For example, "A=B=Yes" shows the read marker, while "A=B=No" does not.
                if (data[2] == "Yes")
                {
                    obj.readObj.SetActive(true);
                }

                obj.gameObject.SetActive(true);
            }
        }
    }

    public void Clear()
    {
        var list = new System.Collections.Generic.List<GameObject>();

        for (int i = 0; i < content.childCount; i++)
        {
            // Template item is kept so Reload can clone it again.
            if (content.GetChild(i).gameObject != item)
                list.Add(content.GetChild(i).gameObject);
        }

        foreach (var child in list)
        {
            Destroy(child);
        }
    }

    public void Read(string keyToHeader, string keyToMessage, int dataIndex)
    {
        var datas = new List<string>();
        if (SaveGame.Exists("MailData"))
        {
            datas = SaveGame.Load<List<string>>("MailData");
        }

        for (int i = 0; i < datas.Count; i++)
        {
            var data = datas[i].Split('=');

            // dataIndex comes only from rows that had at least three parts, so data[2] exists
            // here; only the first three parts are written back.
            if(i == dataIndex)
            {
                data[2] = "Yes";

                string str = data[0] + "=" + data[1] + "=" + data[2];
                datas[i] = str;
                break;
            }
        }

        SaveGame.Save<List<string>>("MailData", datas);

        // Reloading after the save lets the row's read marker show the new state.
        Reload();

        headerText.text = LocalizationManager.instance.GetLocalizedTextWithKey(keyToHeader);
        messageText.text = LocalizationManager.instance.GetLocalizedTextWithKey(keyToMessage);
        readPanel.SetActive(true);
    }

    public void Accept()
    {
        // Accepting only sets the flag and closes the panel; whatever reads atmMailAccepted acts
        // on it elsewhere.
        GameManager.instance.atmMailAccepted = true;
        readPanel.SetActive(false);
    }

    public void Decline()
    {
        GameManager.instance.atmMailAccepted = false;
        readPanel.SetActive(false);
    }
}

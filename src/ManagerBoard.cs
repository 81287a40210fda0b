/*
 * Fills a UI list with one row per hired employee. Each enable rebuilds it: Clear destroys earlier
 * rows, then Reload clones the template item under content and fills name, activity, network id
 * and localized skills.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ManagerBoard : MonoBehaviour
{
    public static ManagerBoard instance;
    public Transform content;
    public GameObject item;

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
        for (int i = 0; i < GameManager.instance.controllableCharacters.Count; i++)
        {
            ControllableCharacter ch = GameManager.instance.controllableCharacters[i];
            // Only characters that are bought, not being controlled and not fired get a row.
            if (ch.isBuyed && !ch.isControlling && !ch.isFired)
            {
                Employee_UI c = Instantiate(item, content).GetComponent<Employee_UI>();
                c.nameText.text = ch.myName;
                c.doingWhatText.text = ch.doingWhat;
                c.id = ch.netId;

                // Always four lines joined by newlines, a missing skill leaving an empty one; a
                // character that can only wash gives two blank lines, the wash text, then a blank
                // line.
                string langText =
                    (ch.canFuel ? LocalizationManager.instance.GetLocalizedTextWithKey("Job_CanFuel") : "") + "\n" +
                    (ch.canMarket ? LocalizationManager.instance.GetLocalizedTextWithKey("Job_CanMarket") : "") + "\n" +
                    (ch.canWash ? LocalizationManager.instance.GetLocalizedTextWithKey("Job_CanWash") : "") + "\n" +
                    (ch.canLift ? LocalizationManager.instance.GetLocalizedTextWithKey("Job_CanRepair") : "")
                    ;
                c.skillsText.text = langText;

                // Clones copy the template's active state, so each row is activated here.
                c.gameObject.SetActive(true);
            }
        }
    }

    public void Clear()
    {
        // The template item is skipped so later Reloads can still clone it.
        List<GameObject> t = new List<GameObject>();
        for (int i = 0; i < content.childCount; i++)
        {
            if (content.GetChild(i).gameObject != item)
            {
                t.Add(content.GetChild(i).gameObject);
            }
        }
        foreach (GameObject g in t)
        {
            Destroy(g);
        }
    }
}

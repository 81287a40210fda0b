/*
 * Drives the in-game phone. While no panel is open, the mouse wheel moves a highlight along
 * buttons, left click opens the panel at the highlighted index, and right click closes all panels.
 * The wheel also scrolls the message list or, if that is hidden, the jobs list, and the clock text
 * follows DayAndNightControl every frame. AddText and AddJob clone a template row into their list,
 * and Clear and ClearJobs remove every clone but keep the template. buttons and panels are
 * parallel arrays indexed by buttonIndex.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Smartphone : MonoBehaviour
{
    public ScrollRect scrollRect;
    public Transform content;
    public GameObject spawnObj;
    public TextMeshProUGUI dateText;
    public Transform contentForJobs;
    public GameObject spawnObjForJobs;
    public ScrollRect scrollRectForJobs;
    public Transform[] buttons;
    /// <summary>
    /// Accumulated wheel input; the highlight steps once it passes plus or minus 0.5 and then
    /// resets to 0.
    /// </summary>
    float buttonFloat;
    int buttonIndex;
    /// <summary>
    /// Enforces at least 0.25 s between highlight steps.
    /// </summary>
    float lastButtonChangeTime;
    public Transform[] panels;

    bool IsAnyPanelActive()
    {
        foreach (var p in panels)
        {
            if (p.gameObject.activeSelf)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Resets the message scroll, asks QuestManager to resend quests and closes every panel.
    /// buttonIndex is kept, so the last highlighted button stays selected.
    /// </summary>
    void OnEnable()
    {
        scrollRect.verticalScrollbar.value = 0;
        QuestManager.instance.SendQuestsToPhone();
        foreach (var p in panels)
        {
            p.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (!IsAnyPanelActive())
        {
            // The wheel axis is negated, so scrolling down moves to the next button. For example,
            // an axis of -0.1 adds 1, which passes 0.5 and steps forward.
            buttonFloat -= Input.GetAxis("Mouse ScrollWheel") * 10;
            if (buttonFloat > 0.5f && Time.time > lastButtonChangeTime + 0.25f)
            {
                lastButtonChangeTime = Time.time;
                buttonFloat = 0;
                // The index is clamped at the last button, with no wrap-around; 567 clamps at 0
                // the same way.
                if (buttonIndex < buttons.Length - 1)
                {
                    buttonIndex++;
                }
                for (int i = 0; i < buttons.Length; i++)
                {
                    if (i == buttonIndex)
                    {
                        // Each button's first child is its highlight, and only the selected one is
                        // shown.
                        buttons[i].GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        buttons[i].GetChild(0).gameObject.SetActive(false);
                    }
                }
            }
            else if (buttonFloat < -0.5f && Time.time > lastButtonChangeTime + 0.25f)
            {
                lastButtonChangeTime = Time.time;
                buttonFloat = 0;
                if (buttonIndex > 0)
                {
                    buttonIndex--;
                }
                for (int i = 0; i < buttons.Length; i++)
                {
                    if (i == buttonIndex)
                    {
                        buttons[i].GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        buttons[i].GetChild(0).gameObject.SetActive(false);
                    }
                }
            }
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                // Opens the panel with the same index, so panels needs at least as many entries as
                // buttons.
                panels[buttonIndex].gameObject.SetActive(true);
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Mouse1))
            {
                foreach (var p in panels)
                {
                    p.gameObject.SetActive(false);
                }
            }
        }
        // When both lists are visible, only the message list scrolls.
        if (scrollRect.gameObject.activeInHierarchy)
        {
            scrollRect.verticalScrollbar.value += Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * 10;
        }
        else if (scrollRectForJobs.gameObject.activeInHierarchy)
        {
            scrollRectForJobs.verticalScrollbar.value += Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * 10;
        }
        // currentTime is a fraction of the day. For example, 0.5625 gives 13.5 hours and shows
        // 13:30.
        float hours = 24 * DayAndNightControl.instance.currentTime;
        int hour = Mathf.FloorToInt(hours);
        int minute = Mathf.FloorToInt(60 * (hours - hour));
        string hourText = hour.ToString();
        if (hour < 10)
        {
            hourText = "0" + hourText;
        }
        string minuteText = minute.ToString();
        if (minute < 10)
        {
            minuteText = "0" + minuteText;
        }
        string newTime = hourText + ":" + minuteText;
        dateText.text = newTime;
    }

    public void Clear()
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < content.childCount; i++)
        {
            // The template lives under content and is skipped, so it remains available for
            // cloning.
            if (content.GetChild(i).gameObject != spawnObj)
            {
                list.Add(content.GetChild(i).gameObject);
            }
        }
        foreach (GameObject child in list)
        {
            Destroy(child);
        }
    }

    public void AddText(string message)
    {
        // Clones are explicitly activated and have their Text and Image enabled.
        GameObject newObj = Instantiate(spawnObj, content);
        newObj.GetComponentInChildren<Text>().text = message;
        newObj.GetComponentInChildren<Text>().enabled = true;
        newObj.GetComponent<Image>().enabled = true;
        newObj.SetActive(true);
    }

    public void AddJob(string message, Vector3 position)
    {
        GameObject newObj = Instantiate(spawnObjForJobs, contentForJobs);
        newObj.GetComponentInChildren<Text>().text = message;
        newObj.GetComponentInChildren<Text>().enabled = true;
        newObj.GetComponent<Image>().enabled = true;
        newObj.SetActive(true);
    }

    public void ClearJobs()
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < contentForJobs.childCount; i++)
        {
            if (contentForJobs.GetChild(i).gameObject != spawnObjForJobs)
            {
                list.Add(contentForJobs.GetChild(i).gameObject);
            }
        }
        foreach (GameObject child in list)
        {
            Destroy(child);
        }
    }
}

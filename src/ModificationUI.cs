/*
 * Customisation panel with lists for paint, spoilers, roof scoops, exhausts and rims, rebuilt from
 * Modification.current every time it is shown. OnShow needs Modification.current to be set
 * already, which Modification.OnModificationStart does before calling it. Every button sends its
 * index through the network player rather than calling the vehicle's setters directly. If no
 * vehicle is current, a click closes the panel instead. OnClickClose ends the session, hides the
 * panel and restores the cursor state.
 */
using System.Collections.Generic;
using BayatGames.SaveGameFree;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ModificationUI : MonoBehaviour
{
    public static ModificationUI instance;

    public GameObject paintUIObject;
    public Transform paintContent;

    public GameObject spoilerUIObject;
    public Transform spoilerContent;

    public GameObject roofScoopUIObject;
    public Transform roofScoopContent;

    public GameObject exhaustUIObject;
    public Transform exhaustContent;

    public GameObject rimUIObject;
    public Transform rimContent;

    /// <summary>
    /// The panel deactivates itself right after registering. Awake runs only on active objects, so
    /// instance is set only if this object starts active in the scene.
    /// </summary>
    void Awake()
    {
        instance = this;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// All five lists are rebuilt on each show, so the entries match whichever vehicle is current.
    /// </summary>
    public void OnShow()
    {
        this.FillPaintUI();
        this.FillExhaustUI();
        this.FillRimUI();
        this.FillRoofScoopUI();
        this.FillSpoilerUI();

        this.gameObject.SetActive(true);
        GameManager.instance.OnCursorState(false);
    }

    /// <summary>
    /// Uses the current vehicle's netId for the network call. The other category handlers below
    /// follow the same pattern.
    /// </summary>
    public void OnClickPaint(int paintIndex)
    {
        if (Modification.current)
        {
            GameManager.instance.networkPlayer.OnModificationPaint(Modification.current.netId, paintIndex);
        }
        else
        {
            OnClickClose();
        }
    }

    public void OnClickSpoiler(int index)
    {
        if (Modification.current)
        {
            GameManager.instance.networkPlayer.OnModificationSpoiler(Modification.current.netId, index);
        }
        else
        {
            OnClickClose();
        }
    }

    public void OnClickRoofScoop(int index)
    {
        if (Modification.current)
        {
            GameManager.instance.networkPlayer.OnModificationRoofScoop(Modification.current.netId, index);
        }
        else
        {
            OnClickClose();
        }
    }

    public void OnClickExhaust(int index)
    {
        if (Modification.current)
        {
            GameManager.instance.networkPlayer.OnModificationExhaust(Modification.current.netId, index);
        }
        else
        {
            OnClickClose();
        }
    }

    public void OnClickRim(int index)
    {
        if (Modification.current)
        {
            GameManager.instance.networkPlayer.OnModificationRim(Modification.current.netId, index);
        }
        else
        {
            OnClickClose();
        }
    }

    /// <summary>
    /// With no current vehicle, every Modification in the scene is ended, and each one restores its
    /// own components and physics.
    /// </summary>
    public void OnClickClose()
    {
        if (Modification.current)
        {
            Modification.current.OnModificationEnd();
        }
        else
        {
            foreach (Modification m in FindObjectsOfType<Modification>())
            {
                m.OnModificationEnd();
            }
        }
        this.gameObject.SetActive(false);
        GameManager.instance.OnCursorState(true);
    }

    /// <summary>
    /// Adds one swatch per colour, with no empty entry. The sprite is cleared so the image shows
    /// only the tint.
    /// </summary>
    public void FillPaintUI()
    {
        this.Clear(this.paintContent);
        for (int i = 0; i < Modification.current.modificationPaint.colors.Length; i++)
        {
            Color c = Modification.current.modificationPaint.colors[i];
            GameObject o = Instantiate(paintUIObject, paintContent);
            o.GetComponent<UIContent>().image.sprite = null;
            o.GetComponent<UIContent>().image.color = c;
            // The index is copied before the lambda captures it. A for variable is shared by all
            // iterations, so capturing i directly would give every button the final value,
            // colors.Length.
            int temp = i;
            o.GetComponent<UIContent>().onClickEvent.AddListener(() => this.OnClickPaint(temp));
            o.GetComponent<UIContent>().resetAfter = true;
        }
    }

    public void FillSpoilerUI()
    {
        this.Clear(this.spoilerContent);
        // When setEmpty is true, the loop starts at -1 and adds a first button with no name or
        // icon that sends -1, which hides every spoiler. With setEmpty and three parts, four
        // buttons send -1, 0, 1 and 2.
        for (int i = Modification.current.spoilers.setEmpty ? -1 : 0; i < Modification.current.spoilers.parts.Length; i++)
        {
            GameObject o = Instantiate(spoilerUIObject, spoilerContent);
            if (i >= 0)
            {
                o.GetComponent<UIContent>().nameText.text = Modification.current.spoilers.parts[i].name;
                o.GetComponent<UIContent>().image.sprite = Modification.current.spoilers.parts[i].icon;
            }
            int temp = i;
            o.GetComponent<UIContent>().onClickEvent.AddListener(() => this.OnClickSpoiler(temp));
            o.GetComponent<UIContent>().resetAfter = true;
        }
    }

    public void FillRoofScoopUI()
    {
        this.Clear(this.roofScoopContent);
        // Same -1 empty-entry rule as the spoiler list.
        for (int i = Modification.current.roofScoops.setEmpty ? -1 : 0; i < Modification.current.roofScoops.parts.Length; i++)
        {
            GameObject o = Instantiate(roofScoopUIObject, roofScoopContent);
            if (i >= 0)
            {
                o.GetComponent<UIContent>().nameText.text = Modification.current.roofScoops.parts[i].name;
                o.GetComponent<UIContent>().image.sprite = Modification.current.roofScoops.parts[i].icon;
            }
            int temp = i;
            o.GetComponent<UIContent>().onClickEvent.AddListener(() => this.OnClickRoofScoop(temp));
            o.GetComponent<UIContent>().resetAfter = true;
        }
    }

    public void FillExhaustUI()
    {
        this.Clear(this.exhaustContent);
        // Same -1 empty-entry rule as the spoiler list.
        for (int i = Modification.current.exhausts.setEmpty ? -1 : 0; i < Modification.current.exhausts.parts.Length; i++)
        {
            GameObject o = Instantiate(exhaustUIObject, exhaustContent);
            if (i >= 0)
            {
                o.GetComponent<UIContent>().nameText.text = Modification.current.exhausts.parts[i].name;
                o.GetComponent<UIContent>().image.sprite = Modification.current.exhausts.parts[i].icon;
            }
            int temp = i;
            o.GetComponent<UIContent>().onClickEvent.AddListener(() => this.OnClickExhaust(temp));
            o.GetComponent<UIContent>().resetAfter = true;
        }
    }

    public void FillRimUI()
    {
        this.Clear(this.rimContent);
        // Same -1 empty-entry rule as the spoiler list.
        for (int i = Modification.current.rims.setEmpty ? -1 : 0; i < Modification.current.rims.parts.Length; i++)
        {
            GameObject o = Instantiate(rimUIObject, rimContent);
            if (i >= 0)
            {
                o.GetComponent<UIContent>().nameText.text = Modification.current.rims.parts[i].name;
                o.GetComponent<UIContent>().image.sprite = Modification.current.rims.parts[i].icon;
            }
            int temp = i;
            o.GetComponent<UIContent>().onClickEvent.AddListener(() => this.OnClickRim(temp));
            o.GetComponent<UIContent>().resetAfter = true;
        }
    }

    /// <summary>
    /// The children are collected first and then destroyed. Destroy takes effect at the end of the
    /// frame, so the old entries stay under target until then, next to any new entries added in the
    /// same frame.
    /// </summary>
    private void Clear(Transform target)
    {
        List<GameObject> children = new List<GameObject>();
        for (int i = 0; i < target.childCount; i++)
            children.Add(target.GetChild(i).gameObject);

        foreach (GameObject o in children)
            Destroy(o);
    }
}

/*
 * Note object: on interaction, fills the notepad with the localized text for key and shows it.
 */
using UnityEngine;
using UnityEngine.Networking;
using TMPro;

public class Interactable_Note : Interactable_NonNetwork
{
    public string key = "Default";

    /// <summary>
    /// The empty constructor still runs the base one, so baseColor and interactInfo keep their
    /// defaults.
    /// </summary>
    public Interactable_Note()
    {
       
    }

    public override void OnInteract(bool newState)
    {
        UIManager.instance.notePadText.text = LocalizationManager.instance.GetLocalizedTextWithKey(key);
        UIManager.instance.notePadObject.SetActive(true);

        base.OnInteract(newState);
    }
}

/*
 * Serializable part choice: a name, an icon sprite and an array of GameObjects.
 */
using UnityEngine;

[System.Serializable]
public class ModificationPartItem
{
    public string name;
    public Sprite icon;
    public GameObject[] obj;
}

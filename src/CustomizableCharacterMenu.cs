/*
 * Previews an outfit in a menu, with no networking or saving. Each Change method sets one slot
 * index and then reapplies all five slots through Load. Load stores the indices and activates only
 * the matching GameObject in each array, deactivating the others. Randomize rolls every slot and
 * applies the result the same way.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CustomizableCharacterMenu : MonoBehaviour
{
    public GameObject[] hairObjects;
    int hairIndex = 0;
    public GameObject[] upperBodyObjects;
    int upperBodyIndex = 0;
    public GameObject[] extraUpperBodyObjects;
    int extraUpperBodyIndex = 0;
    public GameObject[] lowerBodyObjects;
    int lowerBodyIndex = 0;
    public GameObject[] accesoryObjects;
    int accesoryIndex = 0;

    /// <summary>
    /// Called with the index to show; the other slots keep their current selection.
    /// </summary>
    public void ChangeHair(int index)
    {
        hairIndex = index;
        Load();
    }

    public void ChangeShirt(int index)
    {
        upperBodyIndex = index;
        Load();
    }

    public void ChangeLowerBody(int index)
    {
        lowerBodyIndex = index;
        Load();
    }

    public void ChangeExtraUpperBody(int index)
    {
        extraUpperBodyIndex = index;
        Load();
    }

    public void ChangeAccessory(int index)
    {
        accesoryIndex = index;
        Load();
    }

    public void Load()
    {
        Load(hairIndex, upperBodyIndex, lowerBodyIndex, extraUpperBodyIndex, accesoryIndex);
    }

    /// <summary>
    /// An index at or beyond its array's length shows entry 0. A negative index matches nothing, so
    /// that slot shows no object. For example, ChangeHair(7) with 4 hair objects activates
    /// hairObjects[0] alone.
    /// </summary>
    public void Load(int hairIndex, int upperBodyIndex, int lowerBodyIndex, int extraUpperBodyIndex, int accesoryIndex)
    {
        this.hairIndex = hairIndex;
        this.upperBodyIndex = upperBodyIndex;
        this.lowerBodyIndex = lowerBodyIndex;
        this.extraUpperBodyIndex = extraUpperBodyIndex;
        this.accesoryIndex = accesoryIndex;

        if(hairIndex >= hairObjects.Length)
            hairIndex = 0;
        for(int i = 0; i < hairObjects.Length; i++)
        {
            if(i == hairIndex)
                hairObjects[i].SetActive(true);
            else
                hairObjects[i].SetActive(false);
        }

        if(upperBodyIndex >= upperBodyObjects.Length)
            upperBodyIndex = 0;
        for(int i = 0; i < upperBodyObjects.Length; i++)
        {
            if(i == upperBodyIndex)
                upperBodyObjects[i].SetActive(true);
            else
                upperBodyObjects[i].SetActive(false);
        }
        
        if(lowerBodyIndex >= lowerBodyObjects.Length)
            lowerBodyIndex = 0;
        for(int i = 0; i < lowerBodyObjects.Length; i++)
        {
            if(i == lowerBodyIndex)
                lowerBodyObjects[i].SetActive(true);
            else
                lowerBodyObjects[i].SetActive(false);
        }
                
        if(extraUpperBodyIndex >= extraUpperBodyObjects.Length)
            extraUpperBodyIndex = 0;
        for(int i = 0; i < extraUpperBodyObjects.Length; i++)
        {
            if(i == extraUpperBodyIndex)
                extraUpperBodyObjects[i].SetActive(true);
            else
                extraUpperBodyObjects[i].SetActive(false);
        }

        if(accesoryIndex >= accesoryObjects.Length)
            accesoryIndex = 0;
        // Unlike the in-game character, this loop has no null check on accessory entries, so every
        // element of the array must be assigned.
        for(int i = 0; i < accesoryObjects.Length; i++)
        {
            if(i == accesoryIndex)
                accesoryObjects[i].SetActive(true);
            else
                accesoryObjects[i].SetActive(false);
        }
    } 

    /// <summary>
    /// Each roll is 0 to Length - 1 because the int overload of Range excludes its maximum.
    /// </summary>
    void Randomize()
    {
        hairIndex = UnityEngine.Random.Range(0, hairObjects.Length);
        upperBodyIndex = UnityEngine.Random.Range(0, upperBodyObjects.Length);
        lowerBodyIndex = UnityEngine.Random.Range(0, lowerBodyObjects.Length);
        extraUpperBodyIndex = UnityEngine.Random.Range(0, extraUpperBodyObjects.Length);
        accesoryIndex = UnityEngine.Random.Range(0, accesoryObjects.Length);

        Load(hairIndex, upperBodyIndex, lowerBodyIndex, extraUpperBodyIndex, accesoryIndex);
    }
}

/*
 * Shows the outfit buttons the local player may use and applies a chosen outfit. CheckSkins walks
 * the player's skin list. For each index with a matching button, it shows the button when the
 * add-on id is 0 or owned, and tints owned paid outfits yellow. ActivateSkin repeats the same
 * ownership test before it sets and sends the network index.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Skin
{
    public Transform activeTransform;
    public uint skinDLCID;
}

[System.Serializable]
public class SkinButton
{
    public int index;
    public Button button;
}

public class SkinManager : MonoBehaviour
{
    public static SkinManager instance;
    public SkinButton[] buttons;

    /// <summary>
    /// Searches the buttons' index field, not the array position. It returns null when nothing
    /// matches, and CheckSkins then skips that skin.
    /// </summary>
    SkinButton GetSkinButton(int index)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i].index == index)
            {
                return buttons[i];
            }
        }

        return null;
    }

    private void Awake()
    {
        instance = this;
    }

    public void CheckSkins(PlayerSkin skin)
    {
        for (int i = 0; i < skin.skins.Length; i++)
        {
            SkinButton skinButton = GetSkinButton(i);
            if (skinButton != null)
            {
                if (skin.skins[i].skinDLCID == 0 || DlcManager.CheckDLC(skin.skins[i].skinDLCID))
                {
                    if (skin.skins[i].skinDLCID != 0)
                    {
                        skinButton.button.GetComponent<Image>().color = Color.yellow;
                    }

                    skinButton.button.gameObject.SetActive(true);
                }
                else
                {
                    skinButton.button.gameObject.SetActive(false);
                }
            }
        }
    }

    public void ActivateSkin(int newIndex)
    {
        PlayerSkin skin = GameManager.instance.networkPlayer.GetComponent<PlayerSkin>();

        // A refused selection does nothing, and an index outside skins throws.
        if (skin.skins[newIndex].skinDLCID == 0 || DlcManager.CheckDLC(skin.skins[newIndex].skinDLCID))
        {
            skin.NetworkselectedIndex = newIndex;
            skin.SendSkinIndex();
        }
    }
}

/*
 * Networked skin selection. selectedIndex is a SyncVar, so a value stored on the server reaches
 * clients. Every frame, Update enables the selected skin's activeTransform and disables the
 * others. A client sends its choice through SendSkinIndex, and the server range-checks it before
 * storing. Start hands this component to SkinManager.CheckSkins.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PlayerSkin : NetworkBehaviour
{
    public Skin[] skins;
    [SyncVar] public int selectedIndex;
    /// <summary>
    /// The setter goes through SetSyncVar with dirty bit 1, which marks the field for sending to
    /// clients.
    /// </summary>
    public int NetworkselectedIndex { get { return selectedIndex; } set { SetSyncVar(value, ref selectedIndex, 1u); } }

    void Start()
    {
        SkinManager.instance.CheckSkins(this);
    }

    void Update()
    {
        for (int i = 0;i< skins.Length; i++)
        {
            // An out-of-range index leaves every skin disabled. The activeSelf checks avoid
            // calling SetActive again on an object already in the right state.
            if(i == selectedIndex)
            {
                if(skins[i].activeTransform != null)
                {
                    if (!skins[i].activeTransform.gameObject.activeSelf)
                    {
                        skins[i].activeTransform.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                if (skins[i].activeTransform != null)
                {
                    if (skins[i].activeTransform.gameObject.activeSelf)
                    {
                        skins[i].activeTransform.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void SendSkinIndex()
    {
        // Sends the local selectedIndex, so callers set that field first.
        CmdSendSkinIndex(selectedIndex);
    }

    [Command]
    void CmdSendSkinIndex(int index)
    {
        // A negative or too-large index is ignored and the server keeps its current value.
        if (index < 0 || index >= skins.Length)
        {
            return;
        }
        selectedIndex = index;
    }
}

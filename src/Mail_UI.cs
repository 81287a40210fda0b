/*
 * One mail row: it keeps its two localization keys and saved-list position and hands them to
 * Mail_Panel.Read on click.
 */
using UnityEngine;
using TMPro;

public class Mail_UI : MonoBehaviour
{
    public TextMeshProUGUI text;
    public GameObject readObj;

    public string keyToHeader;
    public string keyToMessage;
    public int dataIndex;

    public void OnClick()
    {
        Mail_Panel.instance.Read(keyToHeader, keyToMessage, dataIndex);
    }
}

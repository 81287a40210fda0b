/*
 * Keeps the chat UI references and a static instance set in Awake. On each frame where Return is
 * pressed and the input is not empty, Update sends the text under the local player's character
 * name through the NetworkPlayer and then empties the field. EnableChat shows the chat object.
 */
using TMPro;
using UnityEngine;

public class ChatManager : MonoBehaviour
{
    public static ChatManager instance;

    public GameObject chatObject;
    public GameObject chatMessageObject;
    public Transform chatMessageSpawnParent;
    public TMP_InputField chatInputField;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // Return sends what was typed, under the local player's name, to every player.
        if (Input.GetKeyDown(KeyCode.Return) && chatInputField.text.Length > 0)
        {
            GameManager.instance.networkPlayer.OnChatMessageSent(chatInputField.text, GameManager.instance.networkPlayer.characterName);
            chatInputField.text = "";
        }
    }

    public void EnableChat(string senderName)
    {
        chatObject.SetActive(true);
    }
}

/*
 * Holds the message and sender-name Text references of one chat entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatMessageUI : MonoBehaviour
{
    public Text messageText;
    public Text nameText;
}

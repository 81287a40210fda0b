/*
 * Each frame shows the game's cash amount with one decimal in this object's Text component.
 */
using UnityEngine;
using UnityEngine.UI;
public class Money_UI : MonoBehaviour
{
    private Text label;

    private void Awake()
    {
        if (!label)
        {
            label = GetComponent<Text>();
        }
    }

    void Update()
    {
        label.text = (GameManager.instance.cashAmount).ToString("F1");


    }
}

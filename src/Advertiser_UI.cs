/*
 * One advertisement row: it shows name, price and reputation, and its click runs whatever listener
 * the panel attaches.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class Advertiser_UI : MonoBehaviour
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI priceText;
    public TextMeshProUGUI reputationText;

    [HideInInspector] public UnityEvent onClickEvent;

    public void OnClick()
    {
        onClickEvent.Invoke();
    }
}

/*
 * Exposes five click handlers, each invoking its own UnityEvent at most once by latching a success
 * flag before the invoke. Only OnClick can be re-armed, through resetAfter.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIContent : MonoBehaviour
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI descriptionText;
    public TextMeshProUGUI secondDescriptionText;
    public Image image;

    public UnityEvent onClickEvent;
    public UnityEvent onSecondClickEvent;
    public UnityEvent onClickDoubleEvent;
    public UnityEvent onSecondClickDoubleEvent;
    public UnityEvent onThirdClickEvent;

    /// <summary>
    /// Each flag is set before its event runs and cleared only through resetAfter. A repeated call
    /// returns early, including one made by a listener during the invoke.
    /// </summary>
    private bool onClickSuccess = false;
    private bool onSecondClickSuccess = false;
    private bool onClickDoubleSuccess = false;
    private bool onSecondClickDoubleSuccess = false;
    private bool onThirdClickSuccess = false;
    /// <summary>
    /// When true, OnClick clears its flag after the listeners have run, so each later click fires
    /// again; the other four handlers stay one-shot regardless.
    /// </summary>
    public bool resetAfter;
    public void OnClick()
    {
        if (onClickSuccess)
            return;

        onClickSuccess = true;

        if (onClickEvent != null)
            onClickEvent.Invoke();

        if (resetAfter)
        {
            onClickSuccess = false;
        }
    }

    public void OnSecondClick()
    {
        if (onSecondClickSuccess)
            return;
        onSecondClickSuccess = true;
        if (onSecondClickEvent != null)
            onSecondClickEvent.Invoke();
    }

    public void OnThirdClick()
    {
        if (onThirdClickSuccess)
            return;
        
        onThirdClickSuccess = true;
        
        if (onThirdClickEvent != null)
            onThirdClickEvent.Invoke();
    }

    public void OnClickDouble()
    {
        if (onClickDoubleSuccess)
            return;

        onClickDoubleSuccess = true;

        if (onClickDoubleEvent != null)
            onClickDoubleEvent.Invoke();
    }

    public void OnSecondClickDouble()
    {
        if (onSecondClickDoubleSuccess)
            return;

        onSecondClickDoubleSuccess = true;

        if (onSecondClickDoubleEvent != null)
            onSecondClickDoubleEvent.Invoke();
    }
}

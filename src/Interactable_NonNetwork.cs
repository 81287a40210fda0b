/*
 * Base class for locally handled interactables. OnInteract stores the state. OutlineUpdate, called
 * while the object is targeted, colours the Outline green and fills the interact prompt. Each call
 * pushes back a 0.1 s Invoke of ReverseOutline, which restores baseColor and hides the key label's
 * CanvasGroup, so the highlight lasts only while OutlineUpdate keeps being called.
 */
using UnityEngine;

public partial class Interactable_NonNetwork : MonoBehaviour
{
    public bool state;
    public string interactInfo;

    /// <summary>
    /// Constructor defaults. Unity applies serialized inspector values after construction.
    /// </summary>
    public Interactable_NonNetwork()
    {
        baseColor = Color.yellow;
        interactInfo = "Default";
    }

    private void OnEnable()
    {
        ReverseOutline();
    }

    public virtual void OnInteract(bool newState)
    {
        state = newState;
    }

    public void OutlineUpdate()
    {
        Outline outline = GetComponent<Outline>();
        if (outline)
        {
            outline.OutlineColor = Color.green;

            // An empty interactInfo gives the outline only, with no prompt text.
            if (interactInfo.Length > 0)
            {
                float cost = 0.0f;

                // Only slot machines supply a cost, e.g. 0.5 shows as "0.50$". Any other object
                // clears the cost text.
                if (GetComponent<SlotMachine_Interactable>())
                {
                    cost = GetComponent<SlotMachine_Interactable>().cost;
                }

                if (cost > 0)
                {
                    UIManager.instance.interactInfoCostText.text = cost.ToString("F2") + "$";
                }
                else
                {
                    UIManager.instance.interactInfoCostText.text = "";
                }

                UIManager.instance.interactInfoKey.text = InputManager.instance.GetKey("Interact").ToString();

                UIManager.instance.interactInfoText.text = LocalizationManager.instance.GetLocalizedTextWithKey(interactInfo);
                UIManager.instance.interactInfoText.GetComponentInParent<CanvasGroup>().alpha = 1.0f;
            }

            // Cancelling before re-invoking keeps a single pending reset that is pushed back on
            // every call.
            if (IsInvoking("ReverseOutline"))
                CancelInvoke("ReverseOutline");

            Invoke("ReverseOutline", 0.1f);
        }
    }

    public void ReverseOutline()
    {
        Outline outline = GetComponent<Outline>();
        if (outline)
        {
            outline.OutlineColor = baseColor;

            // These guards matter because OnEnable also calls this, when UIManager or its key
            // label may not exist yet.
            if (UIManager.instance && UIManager.instance.interactInfoKey && UIManager.instance.interactInfoKey.GetComponentInParent<CanvasGroup>())
                UIManager.instance.interactInfoKey.GetComponentInParent<CanvasGroup>().alpha = 0.0f;
        }
    }
}

/*
 * Base for networked objects the player can use. It stores an on/off state through OnInteract and
 * shows a highlight with an interaction prompt while OutlineUpdate keeps being called.
 * OutlineUpdate turns the Outline green and fills the shared UIManager prompt with the Interact
 * key, the localized text and an optional price. It then schedules ReverseOutline 0.1 s later, and
 * each new call pushes that timer back, so the highlight and prompt clear shortly after the calls
 * stop.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Interactable : NetworkBehaviour
{
    public bool state;
    public bool canInteractable = true;
    /// <summary>
    /// Color that ReverseOutline restores. It is protected so subclasses can change it.
    /// </summary>
    protected Color baseColor = Color.yellow;
    public string interactInfo = "Default";
    [HideInInspector] public Vector3 basePos, targetPos;
    [HideInInspector] public Quaternion baseRot, targetRot;

    public virtual void OnEnable()
    {
        ReverseOutline();
    }

    /// <summary>
    /// Subclasses override this to react; the base version only stores newState and does not use
    /// playerID.
    /// </summary>
    public virtual void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        state = newState;
    }

    public void OutlineUpdate()
    {
        Outline outlineObject = GetComponent<Outline>();
        if (outlineObject)
        {
            Color newColor = Color.green;
            outlineObject.OutlineColor = newColor;
            // An empty interactInfo only recolors the outline and leaves the prompt as it is.
            if (interactInfo.Length > 0)
            {
                float cost = 0;

                // Only the first matching branch supplies the cost. A Buy_Object that is already
                // bought falls through to the later checks, so an object that also has a Minigame
                // would show requiredCash.
                if(GetComponent<Buy_Object>() && !GetComponent<Buy_Object>().isBuyed)
                {
                    cost = GetComponent<Buy_Object>().cost;
                }else if(GetComponent<BuyVehicle>() && GetComponent<BuyVehicle>().canInteractable)
                {
                    cost = GetComponent<BuyVehicle>().cost;
                }else if (GetComponent<HotDogTruck>())
                {
                    cost = GetComponent<HotDogTruck>().cost;
                }else if (GetComponent<ItemToRegister_Depo>())
                {
                    cost = GetComponent<ItemToRegister_Depo>().GetCost();
                }else if(GetComponent<NightClub_Girl>())
                {
                    cost = GetComponent<NightClub_Girl>().cost;
                }else if (GetComponent<Minigame>())
                {
                    cost = GetComponent<Minigame>().requiredCash;
                }


                UIManager.instance.interactInfoKey.text = InputManager.instance.GetKey("Interact", false).ToString();
                UIManager.instance.interactInfoText.text = LocalizationManager.instance.GetLocalizedTextWithKey(interactInfo);
                // Zero or negative cost hides the price. For example, a cost of 12.5 shows
                // "12.50$".
                if (cost > 0)
                {
                    UIManager.instance.interactInfoCostText.text = cost.ToString("F2") + "$";
                }
                else
                {
                    UIManager.instance.interactInfoCostText.text = "";
                }
                UIManager.instance.interactInfoText.GetComponentInParent<CanvasGroup>().alpha = 1;
            }

            // Cancelling before invoking again restarts the 0.1 s timer instead of stacking
            // several pending resets.
            if (IsInvoking("ReverseOutline"))
            {
                CancelInvoke("ReverseOutline");
            }
            Invoke("ReverseOutline", 0.1f);
        }
    }

    /// <summary>
    /// Also runs from OnEnable, so a re-enabled object starts with its base color and a hidden
    /// prompt. It checks that UIManager.instance exists because it can run before the UI exists.
    /// </summary>
    void ReverseOutline()
    {
        Outline outlineObject = GetComponent<Outline>();
        if (outlineObject)
        {
            if (UIManager.instance)
            {
                if (UIManager.instance.interactInfoKey.GetComponentInParent<CanvasGroup>())
                {
                    UIManager.instance.interactInfoKey.GetComponentInParent<CanvasGroup>().alpha = 0;
                }
                UIManager.instance.interactInfoCostText.text = "";
            }
            outlineObject.OutlineColor = baseColor;
        }
    }
}

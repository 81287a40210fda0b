/*
 * Central HUD controller, reached through a static instance. Game code calls its On… methods to
 * show cash and reputation changes. Each sets a coloured popup and the total, then a timed Invoke
 * hides the popup, and hiding a cash popup re-reads both cash totals from GameManager. The close
 * methods hide their panel and hand the cursor back with OnCursorState(true).
 */
using DigitalRuby.RainMaker;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Michsky.UI.ModernUIPack;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    public GameObject escapeMenu;
    public GameObject networkErrorHud;
    public GameObject disconnectButton;
    public GameObject consoleObject;
    public GameObject discountPanel;
    public GameObject stationNamePanel;
    public GameObject tvPanel;
    public GameObject computerPanel;
    public Text timeTextOnPc;
    public ProgressBar totalFuelSlider;
    public GameObject mapUIObject;
    public Text interactInfoKey;
    public Text interactInfoText;
    public Text interactInfoCostText;
    [HideInInspector]
    public Buy_TV currentTv;
    public GameObject inviteFriendButtonObject;
    public Image curStationColorImage;
    public Toggle invertYToggle;

    public TextMeshProUGUI newspaperJobText;
    public LocalizedText newspaperJobTitleText;
    public LocalizedText newspaperRandomNewsText;
    public LocalizedText newspaperRandomNewsText2;
    public LocalizedText newspaperRandomNewsText3;
    public LocalizedText newspaperRandomNewsText4;
    public LocalizedText newspaperRandomNewsText5;
    public LocalizedText newspaperRandomNewsHeaderText;
    public LocalizedText newspaperRandomNewsHeaderText2;
    public LocalizedText newspaperRandomNewsHeaderText3;
    public LocalizedText newspaperRandomNewsHeaderText4;
    public LocalizedText newspaperRandomNewsHeaderText5;

    public GameObject slotPanel;
    public TextMeshProUGUI statsText;
    public TextMeshProUGUI spinResultText;
    public TextMeshProUGUI winAmountText;
    public TextMeshProUGUI cryptoHeatingText;
    public Transform taxiContent;
    public GameObject taxiUIObject;
    public GameObject taxiPanel;
    public Transform selectableCryptoContent;
    public GameObject selectableCryptoUIObject;
    public GameObject selectableCryptoPanel;
    public ComputerPanel computerPanelComponent;
    public Text totalCashText;
    public Text totalCashTextToMe;
    public ProgressBar totalReputationProgressBar;
    public GameObject cashAdditionGameobject;
    public GameObject cashAdditionGameobjectToMe;
    public GameObject reputationAdditionGameobject;
    public GameObject newsPaperObject;
    public GameObject notePadObject;
    public Text cashAdditionText;
    public Text cashAdditionTextToMe;
    public Text reputationAdditionText;
    public TextMeshProUGUI notePadText;
    public ProgressBar hungerProgressBar;
    public ProgressBar thirstyProgressBar;
    public ProgressBar hoseProgressBar;
    public TextMesh repairTaskText;
    public GameObject vehicleHudObject;
    public GameObject extraCarHudObject;
    public GameObject atmHudObject;

    void Awake()
    {
        instance = this;
    }

    public void OnGameStarted()
    {
        // Invites have no use in singleplayer, so the button is hidden there. In multiplayer its
        // state is left as it is.
        if (SteamNetworkManager.Instance.singleplayer)
        {
            inviteFriendButtonObject.SetActive(false);
        }
    }

    public void OnGameEnded(bool goodWin)
    {
        // Frees and shows the cursor so the end-of-game UI can be clicked.
        GameManager.cursorLock = false;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    public void OnCashAdded(float amount, float newTotalAmount)
    {
        // Zero counts as a loss and shows red. For example, 5 shows green "5.0" and -2.5 shows red
        // "-2.5".
        if (amount > 0)
        {
            cashAdditionText.color = Color.green;
        }
        else
        {
            cashAdditionText.color = Color.red;
        }

        cashAdditionText.text = amount.ToString("F1");
        cashAdditionGameobject.SetActive(true);
        totalCashText.text = newTotalAmount.ToString("F1");

        // Cancelling the pending hide means repeated gains keep the popup up until 1.1 s after the
        // last one. The string must match the method name.
        if (IsInvoking("DisableCashAddition"))
        {
            CancelInvoke("DisableCashAddition");
        }

        Invoke("DisableCashAddition", 1.1f);
    }

    /// <summary>
    /// Same popup flow as OnCashAdded but for the personal total, with its own timer, so both
    /// popups can show at once.
    /// </summary>
    public void OnCashAddedToMe(float amount, float newTotalAmount)
    {
        if (amount > 0)
        {
            cashAdditionTextToMe.color = Color.green;
        }
        else
        {
            cashAdditionTextToMe.color = Color.red;
        }

        cashAdditionTextToMe.text = amount.ToString("F1");
        cashAdditionGameobjectToMe.SetActive(true);
        totalCashTextToMe.text = newTotalAmount.ToString("F1");

        if (IsInvoking("DisableCashAdditionToMe"))
        {
            CancelInvoke("DisableCashAdditionToMe");
        }

        Invoke("DisableCashAdditionToMe", 1.1f);
    }

    public void OnCashRemoved(int newTotalAmount)
    {
        // The int is still written with one decimal, so 50 becomes 50.0 and matches the other
        // totals.
        totalCashText.text = newTotalAmount.ToString("F1");
    }

    void DisableCashAddition()
    {
        cashAdditionGameobject.SetActive(false);
        // Re-reading GameManager after the popup ends brings the shown total back in line with the
        // stored cash, whatever newTotalAmount was.
        UpdateCashText();
    }

    void DisableCashAdditionToMe()
    {
        cashAdditionGameobjectToMe.SetActive(false);
        UpdateCashText();
    }

    public void UpdateCashText()
    {
        // cashAmount feeds totalCashText and myCash feeds totalCashTextToMe. Both are refreshed
        // whichever popup closed.
        totalCashText.text = GameManager.instance.cashAmount.ToString("F1");
        totalCashTextToMe.text = GameManager.instance.myCash.ToString("F1");
    }

    public void OnReputationAdded(int amount, int newTotalAmount)
    {
        if (amount > 0)
        {
            reputationAdditionText.color = Color.green;
        }
        else
        {
            reputationAdditionText.color = Color.red;
        }

        reputationAdditionText.text = amount.ToString();
        reputationAdditionGameobject.SetActive(true);
        // The total goes in as a percentage unchanged, so a total of 40 fills 40% of the bar.
        totalReputationProgressBar.currentPercent = newTotalAmount;
        totalReputationProgressBar.UpdateUI();

        // A pending hide is cancelled, so the popup stays up until 1.5 s after the last change.
        if (IsInvoking("DisableReputationAddition"))
        {
            CancelInvoke("DisableReputationAddition");
        }

        Invoke("DisableReputationAddition", 1.5f);
    }

    void DisableReputationAddition()
    {
        reputationAdditionGameobject.SetActive(false);
    }

    public void CloseDiscountPanel()
    {
        discountPanel.SetActive(false);
        GameManager.instance.OnCursorState(true);
    }

    public void CloseUrlPanel()
    {
        tvPanel.SetActive(false);
        GameManager.instance.OnCursorState(true);
    }

    public void ChangeTVUrl(string url)
    {
        if (currentTv)
        {
            // The true flag is passed to the TV with the URL. The panel closes even when no TV is
            // set.
            currentTv.OnChangeUrl(url, true);
        }

        CloseUrlPanel();
    }

    public void CloseTaxiPanel()
    {
        taxiPanel.SetActive(false);
        GameManager.instance.OnCursorState(true);
    }
}

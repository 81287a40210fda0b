/*
 * Moves money between the bank balance (cashAmount) and the player's own cash (myCash) by asking
 * the networked player to apply both changes. While the panel is enabled, each frame it shows both
 * balances.
 */
using UnityEngine;
using TMPro;

public class ATM_Panel : MonoBehaviour
{
    public TMP_InputField inputField;

    public TextMeshProUGUI bankMoneyText;
    public TextMeshProUGUI myMoneyText;

    private void OnEnable()
    {
        // The entry field resets to 0 on each opening, so a stale amount is never reused.
        inputField.text = 0.ToString();
    }

    private void OnDisable()
    {
        GameManager.instance.OnCursorState(true);
    }

    private void Update()
    {
        // Each frame while the panel is enabled this passes false; OnDisable passes true once when
        // it closes.
        GameManager.instance.OnCursorState(false);

        bankMoneyText.text = GameManager.instance.cashAmount + "$";
        myMoneyText.text = GameManager.instance.myCash + "$";
    }

    public void OnDepositClicked()
    {
        int amount = 0;
        // If the text does not parse, TryParse leaves amount at 0, and the deposit is skipped.
        int.TryParse(inputField.text, out amount);

        if (amount < 0)
            amount = 0;

        // For example, depositing 50 with myCash 80 gives myCash -50 and bank +50; with myCash 30
        // nothing happens.
        if (amount > 0 && GameManager.instance.myCash >= amount)
        {
            QuestManager.instance.UpdateQuest("Transfer money from ATM");

            GameManager.instance.networkPlayer.OnAddCashToMe(-amount);
            GameManager.instance.networkPlayer.OnAddCash(amount);
        }
    }

    public void OnWithdrawClicked()
    {
        int amount = 0;
        int.TryParse(inputField.text, out amount);

        if (amount < 0)
            amount = 0;

        // A withdrawal mirrors the deposit: the bank must hold the amount, and the bank is debited
        // before the player's cash is credited.
        if (amount > 0 && GameManager.instance.cashAmount >= amount)
        {
            QuestManager.instance.UpdateQuest("Transfer money from ATM");
            GameManager.instance.networkPlayer.OnAddCash(-amount);
            GameManager.instance.networkPlayer.OnAddCashToMe(amount);
        }
    }
}

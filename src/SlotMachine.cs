/*
 * The slot machine's spin panel. While enabled it is SlotMachine.last and shows the slot panel with
 * the bet and the player's cash. GameManager takes the stake before OnSpinButtonClick; the reels
 * then roll for spinTime and three equal symbols pay ten times the bet, two return it.
 */
using System.Collections;
using UnityEngine;

public class SlotMachine : MonoBehaviour
{
    public static SlotMachine last;
    public int _playerBet = 10;
    public string[] symbols = { "7", "BAR", "Bell", "Cherry", "Lemon" };
    public float spinTime = 2f;

    void Update()
    {
        last = this;
        UIManager.instance.slotPanel.SetActive(true);
        GameManager.instance.OnCursorState(false);
        UIManager.instance.statsText.text = "Bet: " + _playerBet + "$\nCash: " + GameManager.instance.myCash.ToString("F1") + "$";
    }

    void OnDisable()
    {
        if (last == this)
        {
            UIManager.instance.slotPanel.SetActive(false);
            GameManager.instance.OnCursorState(true);
        }
    }

    public void Bet(int amount)
    {
        _playerBet = amount;
    }

    public void OnSpinButtonClick()
    {
        StartCoroutine(Spin(_playerBet));
    }

    IEnumerator Spin(int bet)
    {
        int[] reels = new int[3];
        UIManager.instance.winAmountText.text = "";
        for (float t = 0; t < spinTime; t += Time.deltaTime)
        {
            for (int i = 0; i < reels.Length; i++)
            {
                reels[i] = Random.Range(0, symbols.Length);
            }
            UIManager.instance.spinResultText.text = symbols[reels[0]] + " " + symbols[reels[1]] + " " + symbols[reels[2]];
            yield return null;
        }
        int win = 0;
        if (reels[0] == reels[1] && reels[1] == reels[2])
        {
            win = bet * 10;
        }
        else if (reels[0] == reels[1] || reels[1] == reels[2] || reels[0] == reels[2])
        {
            win = bet;
        }
        UIManager.instance.winAmountText.text = win + "$";
        if (win > 0)
        {
            GameManager.instance.networkPlayer.OnAddCashToMe(win);
        }
    }
}

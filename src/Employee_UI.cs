/*
 * One employee row: each button sends an action for the employee whose network id is stored in id
 * to the local networked player.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Networking;

public class Employee_UI : MonoBehaviour
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI doingWhatText;
    public TextMeshProUGUI skillsText;

    public NetworkInstanceId id;

    public void GiveBounty()
    {
        // Takes 10 from the player's own cash through OnAddCashToMe; the balance is not checked
        // first.
        GameManager.instance.networkPlayer.OnAddCashToMe(-10f);
    }

    public void Fire()
    {
        GameManager.instance.networkPlayer.FireEmployee(id);
    }

    public void ChangeAiFuelRole()
    {
        GameManager.instance.networkPlayer.ChangeAiFuelRole(id);
    }

    public void ChangeAiWashRole()
    {
        GameManager.instance.networkPlayer.ChangeAiWashRole(id);
    }

    public void ChangeAiLiftRole()
    {
        GameManager.instance.networkPlayer.ChangeAiLiftRole(id);
    }

    public void ChangeAiMarketRole()
    {
        GameManager.instance.networkPlayer.ChangeAiMarketRole(id);
    }
}

/*
 * Buying this object starts a repair. It links the repairman to itself, sends a notification, and
 * activates the repairman only once no player is within 15 units, so it never appears in view.
 * Reputation is granted only for live purchases, not for purchases restored from a save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Repairable : Buy_Object
{
    public RepairMan repairMan;

    bool IsAnyPlayerNearby(float distance = 5)
    {
        for (int i = 0; i < GameManager.instance.networkPlayers.Count; i++)
        {
            if (Vector3.Distance(transform.position, GameManager.instance.networkPlayers[i].transform.position) <= distance)
            {
                return true;
            }
        }
        return false;
    }

    public override void OnBuy(bool fromSave = false)
    {
        base.OnBuy();

        repairMan.repairable = this;

        NotificationController.instance.SendNotification("Repair", "Repairman is on the way.");

        // The coroutine runs on GameManager, so it keeps running even if this object is disabled.
        GameManager.instance.StartCoroutine(WaitForRepairman());


        if (!fromSave)
        {
            GameManager.instance.networkPlayer.OnReputationAdd(5);
        }
    }

    IEnumerator WaitForRepairman()
    {
        // Checks once per frame and waits until every player is more than 15 units away.
        while (IsAnyPlayerNearby(15))
        {
            yield return null;
        }
        repairMan.gameObject.SetActive(true);
    }

    public void OnRepaired()
    {
        // Hides the mesh that RepairMan faded out.
        GetComponentInParent<MeshRenderer>().enabled = false;
    }
}

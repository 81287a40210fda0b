/*
 * Pump display. UpdateLabelWithNetwork formats gallons and cost and sends them through the local
 * network player under this pump's netId, and UpdateLabel writes received strings to the two text
 * meshes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class GasPump : NetworkBehaviour
{
    public TextMesh literTextMesh;
    public TextMesh payoutTextMesh;

    public Transform ropeAttachPositionTransform;

    float lastNetworkUpdateTime;

    public void UpdateLabelWithNetwork(float liter, float cost)
    {
        // F1 rounds to one decimal, e.g. 3.456 becomes "3.5 gal".
        string literStr = liter.ToString("F1") + " gal";
        string costStr = cost.ToString("F1") + " $";

        GameManager.instance.networkPlayer.GasPumpUpdate(netId, literStr, costStr);
    }

    public void UpdateLabel(string liter, string cost)
    {
        literTextMesh.text = liter;
        payoutTextMesh.text = cost;
    }
}

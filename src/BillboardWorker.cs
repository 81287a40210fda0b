/*
 * Networked object that exposes one UI Text reference and no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class BillboardWorker : NetworkBehaviour
{

    public Text text;
}

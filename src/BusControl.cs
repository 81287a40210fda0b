/*
 * The bus doors. Its driver (the local player controlling its VehicleEnter) opens and closes them
 * with Mouse0; the state goes to every peer through NetworkPlayer.OnBusDoorStateChanged, whose RPC
 * calls Open.
 */
using UnityEngine;
using UnityEngine.Networking;

public class BusControl : NetworkBehaviour
{
    public Transform[] doors;

    private bool isOpen;

    private void Update()
    {
        if (GetComponent<VehicleEnter>().isControlling && Input.GetKeyDown(KeyCode.Mouse0))
        {
            GameManager.instance.networkPlayer.OnBusDoorStateChanged(netId, !isOpen);
        }
    }

    public void Open(bool state)
    {
        if (state == isOpen)
        {
            return;
        }
        isOpen = state;
        foreach (Transform door in doors)
        {
            door.Rotate(new Vector3(0f, state ? 90f : -90f, 0f));
        }
    }
}

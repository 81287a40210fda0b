/*
 * Switches which held item is shown for the local player and mirrors that choice to every client's
 * networked visuals. OnEquip shows only the chosen entry of equipments, or none for -1, and
 * enables its Item component if it has one. It then sends the index through a command to the
 * server, which relays it to all clients by RPC.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Equipment : NetworkBehaviour
{
    public GameObject[] equipments;
    public GameObject[] networkedVisualEquipments;
    public ParticleSystem fireExtinguisherParticle;

    public int activeItemIndex = -1;

    public void OnEquip(int index)
    {
        activeItemIndex = index;
        if (index == -1)
        {
            foreach (var e in equipments)
            {
                e.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < equipments.Length; i++)
            {
                if (i == index)
                {
                    if (equipments[i].GetComponent<Item>())
                    {
                        if (!equipments[i].GetComponent<Item>().enabled)
                        {
                            equipments[i].GetComponent<Item>().enabled = true;
                        }
                    }
                    equipments[i].SetActive(true);
                }
                else
                {
                    equipments[i].SetActive(false);
                }
            }
        }
        CmdOnEquip(index);
    }
    [Command]
    void CmdOnEquip(int index)
    {
        RpcOnEquip(index);
    }
    [ClientRpc]
    void RpcOnEquip(int index)
    {
        // An index outside the array, including -1, hides every networked visual.
        for (int i = 0; i < networkedVisualEquipments.Length; i++)
        {
            if (i == index)
            {
                networkedVisualEquipments[i].SetActive(true);
            }
            else
            {
                networkedVisualEquipments[i].SetActive(false);
            }
        }
    }
}

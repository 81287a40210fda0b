/*
 * Rebuilds the kick list. It destroys the existing rows under kickUiSpawnParent, then adds one
 * KickUI row for each NetworkPlayer in the scene that is not the local player and whose
 * ControllableCharacter is controlling. Each row shows the character name and carries the player's
 * netId.
 */
using UnityEngine;
using UnityEngine.UI;

public class KickManager : MonoBehaviour
{
    public static KickManager instance;
    public GameObject kickUiObject;
    public Transform kickUiSpawnParent;

    private void Awake()
    {
        instance = this;
    }

    public void Refresh()
    {
        for(int i = 0;i< kickUiSpawnParent.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount stays the same during
            // this loop and indexing by i reaches every old row.
            Destroy(kickUiSpawnParent.GetChild(i).gameObject);
        }

        NetworkPlayer[] netPlayers = FindObjectsOfType<NetworkPlayer>();

        foreach (NetworkPlayer netPlayer in netPlayers)
        {
            // Each NetworkPlayer needs a ControllableCharacter component for this check.
            if(netPlayer != GameManager.instance.networkPlayer && netPlayer.GetComponent<ControllableCharacter>().isControlling)
            {
                GameObject newObject = Instantiate(kickUiObject, kickUiSpawnParent);
                newObject.GetComponentInChildren<Text>().text = netPlayer.characterName;
                newObject.GetComponent<KickUI>().id = netPlayer.netId;
            }
        }
    }
}

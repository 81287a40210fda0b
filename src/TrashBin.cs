/*
 * Trash bin trigger: any collider with a Trash component advances the three garbage-collection
 * quests and is sent for network destruction. Reputation rises by 2 only when the local player is
 * the server.
 */
using UnityEngine;

public class TrashBin : MonoBehaviour
{
    public static TrashBin instance;
    public bool isInstance;

    private void Awake()
    {
        // Only the bin flagged isInstance becomes the static instance; the others still collect
        // trash.
        if (isInstance)
        {
            instance = this;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Trash>())
        {
            QuestManager.instance.UpdateQuest("Collect garbage");
            QuestManager.instance.UpdateQuest("Collect garbage - 2");
            QuestManager.instance.UpdateQuest("Collect garbage - 3");

            CollectGarbage(other.GetComponent<Trash>());
        }
    }

    public void CollectGarbage(Trash trash)
    {
        GameManager.instance.networkPlayer.DestroyNetworkObject(trash.netId);

        // The +2 is applied only on the server, so a client-side trigger does not add reputation
        // on that client.
        if (GameManager.instance.networkPlayer.isServer)
        {
            GameManager.instance.networkPlayer.OnReputationAdd(2);
        }
    }
}

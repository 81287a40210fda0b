/*
 * Server-side vending spawner. If cash covers buyCost, it deducts the cost, creates spawnObject at
 * the spawn point, launches it forward and spawns it on the network.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ItemSpawnerForPlayer : Interactable
{
    public float buyCost = 1.0f;
    public Transform spawnPosTransform;
    public GameObject spawnObject;

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        if(isServer)
            if(GameManager.instance.cashAmount >= buyCost)
            {
                // Abs makes the purchase a deduction even if buyCost is set negative.
                GameManager.instance.networkPlayer.OnAddCash(-Mathf.Abs(buyCost));

                Rigidbody rb = Instantiate(spawnObject, spawnPosTransform.position, Quaternion.identity).GetComponent<Rigidbody>();
                rb.isKinematic = false;
                // Launches the object at 5 units per second along the spawn point's forward axis.
                rb.velocity = spawnPosTransform.forward * 5.0f;

                NetworkServer.Spawn(rb.gameObject);
            }

        base.OnInteract(newState, playerID);
    }
}

/*
 * Casino attendant that, when the local player interacts with enough cash, deducts the cost, plays
 * a spend-cash effect at the player and starts the game; its serialization adds no state of its
 * own.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Casino_Girl : Interactable
{
    ///////////////////////
    public float cost = 10f;

    /////////////////////////
    #region UNET Custom System
    private void UNetVersion()
    {
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool serializeAll = false;
        bool dirty = base.OnSerialize(writer, forceAll);

        // serializeAll is always false, so only the base dirty result is returned.
        return serializeAll || dirty;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
    #endregion
    ////////////////////////
    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        // Only the local player whose netId matches playerID pays; with cost 10, myCash 15 goes
        // ahead, while 9 charges nothing.
        if (GameManager.instance.networkPlayer.netId == playerID && GameManager.instance.myCash >= cost)
        {
            GameManager.instance.networkPlayer.OnAddCashToMe(-cost);
            EffectManager.instance.GetEffect(EffectType.SpendCash, GameManager.instance.networkPlayer.transform.position + Vector3.up * 0.5f, Quaternion.LookRotation(GameManager.instance.networkPlayer.transform.forward));
            StartGame();
        }

        // Base handling runs whether or not payment happened.
        base.OnInteract(newState, playerID);
    }
    ////////////////////////
    private void StartGame()
    {
        Debug.Log("Casino Game Started");
    }
}

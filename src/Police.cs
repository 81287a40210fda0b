/*
 * Always runs the base interaction, but resets traffic at most once per 10 seconds; the first
 * reset needs Time.time above 10.
 */
using UnityEngine;

public class Police : Interactable {
    private float lastResetTime;

    public override void OnInteract(bool newState, UnityEngine.Networking.NetworkInstanceId playerID) {
        base.OnInteract(newState, playerID);

        if (Time.time > lastResetTime + 10) {
            lastResetTime = Time.time;

            GameManager.instance.networkPlayer.ResetAllTraffic();
        }
    }
}

/*
 * Turns hose water hitting a vehicle into a manual-wash network call, at most once per 0.075 s,
 * and only while the wash area isn't marked washed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HoseParticle : MonoBehaviour
{
    float lastSendTime;

    private void OnParticleCollision(GameObject other)
    {
        if (other.GetComponentInParent<Vehicle>() && !ManualWashArea.instance.washed && Time.time > lastSendTime + 0.075f)
        {
            lastSendTime = Time.time;
            GameManager.instance.networkPlayer.OnVehicleManualWash(other.GetComponentInParent<Vehicle>().netId);
        }
    }
}

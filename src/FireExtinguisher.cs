/*
 * While the left mouse button is held, plays the smoke and reports the state change once, then
 * raycasts up to 7 units from the screen centre against the fire layer. Releasing the button stops
 * the smoke and reports again.
 */
using UnityEngine;

public class FireExtinguisher : Item
{
    public ParticleSystem smokeParticle;

    private float time = 0f;

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            if (smokeParticle.isStopped)
            {
                smokeParticle.Play(true);
                GameManager.instance.networkPlayer.OnExtinguisherStateChanged(true);
            }

            RaycastHit hit;

            if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2)), out hit, 7f, FireManager.instance.fireLayer))
            {
                if (hit.transform.name.Contains("Fire"))
                {
                    // Time is not reset on a miss, so one second of spray summed over hits removes
                    // the fire being hit and adds to a stat.
                    time += Time.deltaTime;
                    // Remove fire
                    if (time > 1f)
                    {
                        time = 0f;
                        FireManager.instance.RemoveFire(hit.transform.name);
                        AchievementManager.instance.AddStat("stat_fireStopCount");
                    }
                }
            }
        }
        else if (smokeParticle.isPlaying)
        {
            smokeParticle.Stop(true);
            GameManager.instance.networkPlayer.OnExtinguisherStateChanged(false);
        }
    }
}

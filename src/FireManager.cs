/*
 * Holds the scene's fire particle systems and asks the local network player to start or stop them
 * by index through DoFire. On the server, reputation drops by one at most every 4 seconds of fixed
 * time while any fire plays.
 */
using UnityEngine;

public class FireManager : MonoBehaviour
{
    public static FireManager instance;
    public LayerMask fireLayer;
    public ParticleSystem[] fireParticles;

    private float lastReputationDownTime = 0f;

    private void Awake()
    {
        instance = this;
    }

    private void FixedUpdate()
    {
        if (GameManager.instance.networkPlayer)
        {
            // Server deceases reputation
            if (GameManager.instance.networkPlayer.isServer)
            {
                if (IsFireActive() && Time.fixedTime > lastReputationDownTime + 4f)
                {
                    lastReputationDownTime = Time.fixedTime;
                    GameManager.instance.networkPlayer.OnReputationAdd(-1);
                }
            }
        }
    }

    public bool IsFireActive()
    {
        for (int i = 0; i < fireParticles.Length; i++)
        {
            if (fireParticles[i].isPlaying)
            {
                return true;
            }
        }
        return false;
    }

    public void OnFire()
    {
        // The integer Random.Range excludes its upper bound, so randomized runs from Length/2 to
        // Length-1, and each idle fire up to it starts; with 6 fires, a roll of 4 lights idle
        // fires 0 to 4.
        int randomized = Random.Range(fireParticles.Length / 2, fireParticles.Length);
        for (int i = 0; i < fireParticles.Length; i++)
        {
            if (!fireParticles[i].isPlaying && i <= randomized)
            {
                // Trigger fire
                GameManager.instance.networkPlayer.DoFire(i, true);
            }
        }
    }

    public void RemoveFire(string name)
    {
        for (int i = 0; i < fireParticles.Length; i++)
        {
            // Only the first fire whose object name matches is stopped.
            if (fireParticles[i].transform.name == name)
            {
                // Stop fire
                GameManager.instance.networkPlayer.DoFire(i, false);
                break;
            }
        }
    }
    public void RemoveAll()
    {
        for (int i = 0; i < fireParticles.Length; i++)
        {
            GameManager.instance.networkPlayer.DoFire(i, false);
        }
    }
}

/*
 * Shower that plays its particle effect when the new state is on and stops it when off.
 */
using UnityEngine;

public class Shower : Interactable_NonNetwork
{
    public ParticleSystem particle;

    public override void OnInteract(bool newState)
    {
        base.OnInteract(newState);

        if (state)
        {
            particle.Play();
        }
        else
        {
            particle.Stop();
        }
    }
}

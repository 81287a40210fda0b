/*
 * Marks food as cooked, plays its particle and doubles its Carriable hungry and thirsty values;
 * each extra call doubles again, 10 becoming 20 then 40.
 */
using UnityEngine;

public class MicrowaveFood : MonoBehaviour {
    public bool cooked;
    public ParticleSystem cookParticle;

    // Use this for initialization
    void Start() {
        if (cooked) {
            OnCooked();
        }
    }

    public void OnCooked() {
        cooked = true;
        if (cookParticle) {
            cookParticle.Play();
        }

        if (GetComponent<Carriable>()) {
            GetComponent<Carriable>().hungry *= 2;
            GetComponent<Carriable>().thirsty *= 2;
        }
    }
}

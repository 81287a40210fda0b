/*
 * Gives the paint gun a random colour whenever it is enabled and paints any vehicle its particles
 * hit.
 */
using UnityEngine;

public class PaintCollision : MonoBehaviour {
    public Painter painter;

    void OnParticleCollision(GameObject other) {
        if (other.GetComponent<Vehicle>()) {
            painter.OnDoPaint(other.GetComponent<Vehicle>());
        }
    }

    private void OnEnable() {
        painter.color = Random.ColorHSV();

        // The start colour is a struct that must be copied, changed and assigned back; the
        // parent's second material shows the same colour.
        var particleSystem = GetComponent<ParticleSystem>().main;
        var currentColor = particleSystem.startColor;
        currentColor.color = painter.color;
        particleSystem.startColor = currentColor;

        GetComponentInParent<MeshRenderer>().materials[1].color = painter.color;
    }
}

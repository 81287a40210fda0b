/*
 * Sets the vehicle's targetColor to the painter's colour and then calls DoPaint.
 */
using UnityEngine;

public partial class Painter : MonoBehaviour {
    public void OnDoPaint(Vehicle target) {
        target.targetColor = color;
        target.DoPaint();
    }


}

// Stands in for the Quick Outline component (global namespace): keeps mode, colour and width; draws nothing.
using UnityEngine;

public class Outline : MonoBehaviour
{
    public enum Mode { OutlineVisible }

    public Mode OutlineMode;
    public Color OutlineColor = Color.white;
    public float OutlineWidth = 2f;
}

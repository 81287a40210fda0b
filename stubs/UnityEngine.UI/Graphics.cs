// Stands in for UnityEngine.UI graphics: Graphic, Text, Image, GraphicRaycaster hold state only.
// Nothing is laid out, drawn or hit-tested.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class GraphicRaycaster : MonoBehaviour { }
}

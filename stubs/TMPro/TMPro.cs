// Stands in for TextMesh Pro: text components and font assets hold state only; no text is shaped
// or drawn. TMP_InputField keeps its text and reads no keyboard input; the host raises its onEndEdit.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : Object
    {
        public Material material;
    }

    public class TMP_Text : Graphic
    {
        public string text = "";
        public TMP_FontAsset font;
        public Material fontSharedMaterial;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public string text = "";
        public UnityEngine.Events.UnityEvent<string> onEndEdit;
    }
}

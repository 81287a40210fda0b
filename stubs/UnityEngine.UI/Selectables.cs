// Stands in for UnityEngine.UI controls: Selectable, Button, Slider, Toggle, Scrollbar, ScrollRect,
// Dropdown. Values are kept and clamped, and setting a slider, toggle or dropdown to a new value fires
// onValueChanged as Unity does; no input is read (the host invokes onClick or sets values), nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick;
    }

    public class Slider : Selectable
    {
        public UnityEvent<float> onValueChanged;
        float min, max = 1f, val;

        public float minValue { get { return min; } set { min = value; Set(val); } }
        public float maxValue { get { return max; } set { max = value; Set(val); } }
        public float value { get { return val; } set { Set(value); } }

        void Set(float v)
        {
            v = Mathf.Clamp(v, min, max);
            if (v == val) return;
            val = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged;
        bool on;

        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public class Scrollbar : Selectable
    {
        float val;

        public float value { get { return val; } set { val = Mathf.Clamp01(value); } }
    }

    public class ScrollRect : MonoBehaviour
    {
        public Scrollbar verticalScrollbar;
    }

    public class Dropdown : Selectable
    {
        [System.Serializable]
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged;
        int val;

        public int value
        {
            get { return val; }
            set
            {
                int v = System.Math.Max(0, System.Math.Min(value, options.Count - 1));
                if (v == val || options.Count == 0) return;
                val = v;
                onValueChanged.Invoke(v);
            }
        }

        public void RefreshShownValue() { }
    }
}

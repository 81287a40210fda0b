// Stands in for Michsky.UI.ModernUIPack: ProgressBar, HorizontalSelector, ModalWindowManager and
// NotificationManager keep their values; nothing is animated or drawn. A notification logs its
// title and description when it starts.
using UnityEngine;

namespace Michsky.UI.ModernUIPack
{
    public class ProgressBar : MonoBehaviour
    {
        public float currentPercent;
        public void UpdateUI() { }
    }

    public class HorizontalSelector : MonoBehaviour { }

    public class ModalWindowManager : MonoBehaviour
    {
        public bool isOn;
        public void OpenWindow() { isOn = true; }
        public void CloseWindow() { isOn = false; }
    }

    public class NotificationManager : MonoBehaviour
    {
        public string title = "";
        public string description = "";
        public float timer = 4f;
        void Start() { Debug.Log("Notification: " + title + ": " + description); }
    }
}

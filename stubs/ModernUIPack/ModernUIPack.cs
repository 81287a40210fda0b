// Stands in for Michsky.UI.ModernUIPack: ProgressBar, HorizontalSelector, ModalWindowManager and
// NotificationManager keep their values; nothing is animated or drawn. A notification logs its
// title and description when it starts and closes (is deactivated) when its timer runs out.
using System.Collections;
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

        IEnumerator Start()
        {
            Debug.Log("Notification: " + title + ": " + description);
            yield return new WaitForSeconds(timer);
            gameObject.SetActive(false);
        }
    }
}

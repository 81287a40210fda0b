/*
 * Spawns notification popups from a prefab under spawnParentTransform and copies the title,
 * description and, optionally, a display time into the prefab's ModernUIPack NotificationManager.
 * Awake also makes the application keep running while in the background.
 */
using UnityEngine;
using UnityEngine.Networking;
using Michsky.UI.ModernUIPack;

public class NotificationController : MonoBehaviour
{
    public static NotificationController instance;
    public GameObject notificationObject;
    public Transform spawnParentTransform;

    void Awake()
    {
        instance = this;
        Application.runInBackground = true;
    }

        /// <summary>
        /// Any call with exactly two arguments binds here, because C# prefers an overload that
        /// needs no default values. Such notifications are dropped during the first 5 seconds after
        /// a level loads.
        /// </summary>
        public void SendNotification(string title, string description)
    {
        if(Time.timeSinceLevelLoad < 5)
        {
            return;
        }

        GameObject newObject = Instantiate(notificationObject, spawnParentTransform.transform);
        NotificationManager manager = newObject.GetComponent<NotificationManager>();
        manager.title = title;
        manager.description = description;
    }

    /// <summary>
    /// Used only when the time is passed explicitly. This form has no 5-second suppression and also
    /// sets the popup timer.
    /// </summary>
    public void SendNotification(string title, string description, float time = 1)
    {
        GameObject newObject = Instantiate(notificationObject, spawnParentTransform.transform);
        NotificationManager manager = newObject.GetComponent<NotificationManager>();
        manager.timer = time;
        manager.title = title;
        manager.description = description;
    }
}

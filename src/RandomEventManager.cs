/*
 * A singleton that picks a uniformly random RandomEventType and passes it to the typed
 * ActivateEvent overload.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomEventManager : MonoBehaviour
{
    public static RandomEventManager instance;
    void Awake()
    {
        instance = this;
    }

    List<RandomEvent> activeEvents = new List<RandomEvent>();

    public void ActivateEvent()
    {
        // Integer Random.Range excludes its max, so with four enum members r is 0 to 3.
        int r = Random.Range(0, System.Enum.GetValues(typeof(RandomEventType)).Length);
        ActivateEvent((RandomEventType)r);
    }

    public void ActivateEvent(RandomEventType type)
    {
    }
}

/*
 * Each frame prints rtt, truncated toward zero to whole milliseconds, into pingText; Awake exposes
 * this instance through a static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetworkPingDisplay : MonoBehaviour
{
    public static NetworkPingDisplay instance;

    public Text pingText;
    [HideInInspector]
    public float rtt;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        pingText.text = (int)rtt + " ms";
    }
}

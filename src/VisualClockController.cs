/*
 * Turns a wall clock's hour and minute hands from the day controller's currentTime every frame,
 * with no state of its own.
 */
using UnityEngine;

public class VisualClockController : MonoBehaviour
{
    public Transform hourHand;

    public Transform minuteHand;

    public DayAndNightControl controller;

    private float hoursToDegrees = 30f;

    private float minsToDegrees = 6f;

    private void Update()
    {
        float hours = 24f * controller.currentTime;
        float minutes = 60f * (hours - Mathf.Floor(hours));
        // At 30 degrees per hour the hour hand turns twice per game day. At 0.4 it reads 9.6 h,
        // giving 288 degrees, and the minute hand reads 36, giving 216 degrees.
        hourHand.localRotation = Quaternion.Euler(0f, 0f, hours * hoursToDegrees);
        minuteHand.localRotation = Quaternion.Euler(0f, 0f, minutes * minsToDegrees);
    }
}

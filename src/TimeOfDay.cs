/*
 * Holds an hour and minute of the day, starting at 12:00.
 */
using UnityEngine;

public class TimeOfDay : MonoBehaviour
{
    public int hour = 12;
    public int minute;
    float second;
    int lastSecond;

    void CheckDayNightState()
    {
    }
}

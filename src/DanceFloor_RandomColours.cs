/*
 * Joins the shared list that MusicChangeArea switches; while enabled it gives every material of
 * its renderer a random colour each changeDelay seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class DanceFloor_RandomColours : MonoBehaviour
{
    public static List<DanceFloor_RandomColours> danceFloor_RandomColours = new List<DanceFloor_RandomColours>();
    public float changeDelay = 0.5f;
    private Renderer _myRenderer;
    private float lastChangeTime;

    void Start()
    {
        _myRenderer = GetComponent<Renderer>();
        danceFloor_RandomColours.Add(this);
        enabled = false;
    }

    void Update()
    {
        if (Time.time > lastChangeTime + changeDelay)
        {
            lastChangeTime = Time.time;
            foreach (Material m in _myRenderer.materials)
            {
                m.color = Random.ColorHSV();
            }
        }
    }
}

/*
 * Draws a rope with a LineRenderer through a chain of transforms. OnStart must run first: it
 * collects the points and enables updating; each frame the line then follows their world
 * positions, and Disable empties the line and stops it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineRendererForPump : MonoBehaviour
{
    LineRenderer ln;
    List<Transform> positions = new List<Transform>();
    bool active;
    public void OnStart()
    {
        ln = GetComponent<LineRenderer>();
        positions = new List<Transform>();
        // A PumpableWheel uses its own children as rope points; otherwise a Vehicle is required,
        // and the children of its right-side or default rope object are used in child order.
        if (GetComponent<PumpableWheel>())
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                positions.Add(transform.GetChild(i));
            }
        }
        else
        {
            if (GetComponent<Vehicle>().isInRight)
            {
                for (int i = 0; i < GetComponent<Vehicle>().pumpRopeObjectForRight.transform.childCount; i++)
                {
                    positions.Add(GetComponent<Vehicle>().pumpRopeObjectForRight.transform.GetChild(i));
                }
            }
            else
            {
                for (int i = 0; i < GetComponent<Vehicle>().pumpRopeObject.transform.childCount; i++)
                {
                    positions.Add(GetComponent<Vehicle>().pumpRopeObject.transform.GetChild(i));
                }
            }
        }
        active = true;
    }

    void Update()
    {
        if (active)
        {
            // Reset every frame so the line always matches the collected points; with zero points
            // nothing is drawn.
            ln.positionCount = positions.Count;
            for (int i = 0; i < positions.Count; i++)
            {
                ln.SetPosition(i, positions[i].position);
            }
        }
    }

    public void Disable()
    {
        positions = new List<Transform>();
        // Covers Disable running before OnStart has fetched the renderer.
        if(ln)
        {
            ln.positionCount = 0;
        }
        active = false;
    }
}

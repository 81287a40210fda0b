/*
 * On start, points this object's spline follower at the game manager's plane spline at speed 15.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using EdyCommonTools;

public class BillboardPlane : NetworkBehaviour
{

    public Text text;

    private void Start()
    {
        GetComponent<SplineFollower>().spline = GameManager.instance.planeSpline;
        GetComponent<SplineFollower>().speed = 15;
    }
}

/*
 * Gives control to the bike at the given index in Bikes and points the camera at it, copying its
 * view settings and rider; every other bike loses control.
 */
using UnityEngine;

public class BikeSwitch : MonoBehaviour
{
    public Transform[] Bikes; 
    public Transform MyCamera;
    public void CurrentBikeActive(int current)
    {
        int i = 0;
        foreach (Transform t in Bikes) 
        {
            // An index outside the array leaves every bike inactive and the camera unchanged.
            if(current == i)
            {
                MyCamera.GetComponent<BikeCamera>().target = t;
                MyCamera.GetComponent<BikeCamera>().Switch = 0;
                MyCamera.GetComponent<BikeCamera>().cameraSwitchView = t.GetComponent<BikeControl>().bikeSetting.cameraSwitchView;
                MyCamera.GetComponent<BikeCamera>().BikerMan = t.GetComponent<BikeControl>().bikeSetting.bikerMan; 
                t.GetComponent<BikeControl>().activeControl = true;            
            }
            else
            {
                t.GetComponent<BikeControl>().activeControl = false;
            }
            i++;
        }
    }
}

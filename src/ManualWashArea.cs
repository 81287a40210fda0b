/*
 * Scene singleton holding the manual wash area's state: current vehicle, entry and AI interaction
 * points, attached character, washed flag and exit path.
 */
using UnityEngine;

public class ManualWashArea : MonoBehaviour
{
    public static ManualWashArea instance;
    
    public Vehicle curVehicle;
    public Transform enterPositionTransform;
    public Transform aiInteractPosition;
    [HideInInspector]
    public ControllableCharacter attachedCharacter;
    public bool washed;
    public FCGWaypointsContainer exitPath;

    private void Awake()
    {
        instance = this;
    }
}

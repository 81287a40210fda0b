/*
 * Animates the car wash's moving parts on the server and switches its particle effects on every
 * instance, both following the inherited interactable state. While the machine is on, each
 * WashMachineObject moves toward its target pose and back to its base pose, flipping direction
 * every stateChangeDelay seconds. When it is off, every part eases back to its base pose. Particle
 * systems are started or stopped in the same Update pass. Awake publishes the component through
 * the static instance.
 */
using UnityEngine;
using UnityEngine.Networking;

[System.Serializable]
public partial class WashMachineObject
{
    public Transform target;
    public bool positionState;

    [HideInInspector]
    public float lastStateChangeTime;
    /// <summary>
    /// Seconds between direction flips. With 2.0 a part heads toward its target for about 2 s, then
    /// back toward base for 2 s.
    /// </summary>
    public float stateChangeDelay = 2.0f;

    /// <summary>
    /// Rotation speed in degrees per second, used as RotateTowards' max step per frame. Position
    /// always moves at a fixed 2 units per second.
    /// </summary>
    public float objSpeed = 1.0f;
}
public class CarWashMachine : Interactable
{
    /// <summary>
    /// Set in Awake, so the last CarWashMachine to wake is the one referenced.
    /// </summary>
    public static CarWashMachine instance;

    public WashMachineObject[] washMachineObjects;
    public ParticleSystem[] particleSystems;

    public Vehicle curVehicle;

    public Transform enterPositionTransform;
    public Transform exitPositionTransform;
    public Transform aiInteractPosition;

    public FCGWaypointsContainer exitPath;

    [HideInInspector]
    public ControllableCharacter attachedCharacter;

    public bool isUnlocked;

    private void Awake()
    {
        instance = this;
    }

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        base.OnInteract(newState, playerID);
    }

    void Update()
    {
        // Only the server instance moves the part transforms. Particle playback further down runs
        // on every instance.
        if (isServer)
        {
            if (state)
            {
                foreach (WashMachineObject item in washMachineObjects)
                {
                    if (item.positionState)
                    {
                        item.target.localPosition = Vector3.MoveTowards(item.target.localPosition, item.targetPosition, Time.deltaTime * 2);
                        item.target.localRotation = Quaternion.RotateTowards(item.target.localRotation, Quaternion.Euler(item.rotateTarget), Time.deltaTime * item.objSpeed);
                    }
                    else
                    {
                        item.target.localPosition = Vector3.MoveTowards(item.target.localPosition, item.basePosition, Time.deltaTime * 2);
                        item.target.localRotation = Quaternion.RotateTowards(item.target.localRotation,  Quaternion.Euler(item.rotateBase), Time.deltaTime * item.objSpeed);
                    }

                    // The flip is timed, not tied to arrival, so a part that hasn't reached its
                    // goal within stateChangeDelay turns back partway.
                    if (Time.time > item.lastStateChangeTime + item.stateChangeDelay)
                    {
                        item.lastStateChangeTime = Time.time;
                        item.positionState = !item.positionState;
                    }
                }
            }
            else
            {
                foreach (WashMachineObject item in washMachineObjects)
                {
                    item.target.localPosition = Vector3.MoveTowards(item.target.localPosition, item.basePosition, Time.deltaTime * 2);
                    item.target.localRotation = Quaternion.RotateTowards(item.target.localRotation, Quaternion.Euler(item.rotateBase), Time.deltaTime * item.objSpeed);
                }
            }
        }

        // The isPlaying checks mean Play and Stop are only called on an actual change, not every
        // frame.
        if (state)
        {
            foreach (var item in particleSystems)
            {
                if(!item.isPlaying)
                    item.Play();
            }
        }
        else
        {
            foreach (var item in particleSystems)
            {
                if (item.isPlaying)
                    item.Stop();
            }
        }
    }
}

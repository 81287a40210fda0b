/*
 * Drives an AI customer car along a waypoint path (the child transforms of an FCGWaypointsContainer,
 * in order) on the server, one GameManager fixed tick at a time, and raises onStationReachEvent at
 * the path's end. Once sent off (OnFuelComplete) it drives on to VehicleSpawner's end point and is
 * destroyed there. Clients get its steering and door state through NetworkPlayer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

/// <summary>
/// Init or OnFuelComplete must run before FixedUpdateMe moves the car, since each sets enabled and
/// a path or leaving; Freeze and ResetAll only change how the next ticks behave.
/// </summary>
public class TrafficCar : NetworkBehaviour
{
    public UnityEvent onStationReachEvent;
    [HideInInspector]
    public StationPath curStationPath;
    public Transform[] wheel;
    public Transform mRayC;
    public Transform door;
    [HideInInspector]
    public Rigidbody myRigidbody;
    [HideInInspector]
    public bool rotateWheel;
    public float speed = 8f;
    public float turnSpeed = 120f;

    private Transform path;
    private int index;
    private bool leaving;
    /// <summary>
    /// Time.time until which FixedUpdateMe does nothing; Freeze sets it and ResetAll clears it.
    /// </summary>
    private float freezeEndTime;
    /// <summary>
    /// Holds -1, 0 or 1; Update yaws the first two wheels by steer times 30 degrees.
    /// </summary>
    private int steer;
    private float spin;
    private bool doorOpen;
    private Vector3 lastPosition;
    /// <summary>
    /// Wheel and door rest rotations captured in Awake; Update and ChangeDoorState build on them by
    /// index, so the wheel array must keep the length it had in Awake.
    /// </summary>
    private Quaternion[] wheelBaseRotations;
    private Quaternion doorBaseRotation;

    private void Awake()
    {
        myRigidbody = GetComponent<Rigidbody>();
        wheelBaseRotations = new Quaternion[wheel.Length];
        for (int i = 0; i < wheel.Length; i++)
        {
            wheelBaseRotations[i] = wheel[i].localRotation;
        }
        if (door)
        {
            doorBaseRotation = door.localRotation;
        }
    }

    private void Start()
    {
        lastPosition = transform.position;
        GetComponent<Vehicle>().OnStart();
    }

    /// <summary>
    /// Restarts from the path's first child and clears leaving, so a car given a new path stops at
    /// its end instead of going on to the spawner's end point.
    /// </summary>
    public void Init(GameObject pathObject)
    {
        path = pathObject.transform;
        index = 0;
        leaving = false;
        enabled = true;
        SendWheels(true, 0);
    }

    /// <summary>
    /// With fromGasPoint the path is dropped, so the next tick heads straight for the end point;
    /// otherwise the car first finishes its current path. Removing the listeners keeps a later path
    /// end from firing the station logic again.
    /// </summary>
    public void OnFuelComplete(bool fromGasPoint)
    {
        Vehicle vehicle = GetComponent<Vehicle>();
        vehicle.GoExit();
        if (fromGasPoint)
        {
            vehicle.gasPoint.isInUse = false;
            path = null;
        }
        onStationReachEvent.RemoveAllListeners();
        leaving = true;
        enabled = true;
        SendWheels(true, 0);
    }

    public void FixedUpdateMe()
    {
        // this == null catches a destroyed component that is still being ticked, because Unity's
        // equality operator reports destroyed objects as null.
        if (this == null || !enabled || Time.time < freezeEndTime)
        {
            return;
        }
        // toEnd is true once every waypoint is passed or no path is set; a car that is not leaving
        // then just waits.
        bool toEnd = !path || index >= path.childCount;
        if (toEnd && !leaving)
        {
            return;
        }
        Vector3 target = toEnd ? VehicleSpawner.instance.endPositionTransform.position : path.GetChild(index).position;
        // Flattening the target to the car's height keeps the car level and makes the 1-unit
        // arrival check horizontal.
        target.y = transform.position.y;
        Vector3 dir = target - transform.position;
        // An arrival tick does not move the car. If Time.fixedDeltaTime is 0.02 and speed is 8,
        // each tick covers 0.16, so the car always comes to rest inside the 1-unit radius.
        if (dir.magnitude < 1f)
        {
            if (toEnd)
            {
                NetworkServer.Destroy(gameObject);
                return;
            }
            index++;
            // Passing the last waypoint zeroes the velocity and fires onStationReachEvent; a
            // leaving car keeps its wheels turning because it drives on to the end point on the
            // next tick.
            if (index == path.childCount)
            {
                myRigidbody.velocity = Vector3.zero;
                if (!leaving)
                {
                    SendWheels(false, 0);
                }
                onStationReachEvent.Invoke();
            }
            return;
        }
        // Turning is capped at turnSpeed degrees per second, but the step below goes straight at
        // the target, so the car can slide sideways while it is still turning.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir), turnSpeed * Time.fixedDeltaTime);
        Vector3 step = Vector3.MoveTowards(transform.position, target, speed * Time.fixedDeltaTime) - transform.position;
        transform.position += step;
        // The transform is moved directly, and the velocity is matched to the step so the
        // Rigidbody reports the real speed: a 0.16 step over 0.02 s gives 8.
        myRigidbody.velocity = step * (1f / Time.fixedDeltaTime);
        // A side value above 0.1 means the target lies to the right and one below -0.1 means it
        // lies to the left; between them the wheels point straight. Steering is sent only when it
        // changes.
        float side = Vector3.Dot(transform.right, dir.normalized);
        int newSteer = side > 0.1f ? 1 : (side < -0.1f ? -1 : 0);
        if (newSteer != steer)
        {
            SendWheels(true, newSteer);
        }
    }

    private void Update()
    {
        if (rotateWheel)
        {
            // Spin grows by 160 degrees per unit moved, so a frame covering 0.5 units adds 80.
            spin += Vector3.Distance(transform.position, lastPosition) * 160f;
        }
        // This is updated even while the wheels are not rotating, so turning rotateWheel on adds
        // no jump for the distance covered in the meantime.
        lastPosition = transform.position;
        for (int i = 0; i < wheel.Length; i++)
        {
            // Only wheels 0 and 1 steer; every wheel gets the spin, applied after the steer yaw so
            // it rolls about the steered axle.
            wheel[i].localRotation = wheelBaseRotations[i] * Quaternion.Euler(0f, i < 2 ? steer * 30f : 0f, 0f) * Quaternion.Euler(spin, 0f, 0f);
        }
    }

    /// <summary>
    /// Applies the wheel state locally, then sends it through NetworkPlayer with this car's netId.
    /// </summary>
    private void SendWheels(bool state, int rotateIndex)
    {
        UpdateWheelPositionAndRotation(state, rotateIndex);
        GameManager.instance.networkPlayer.SendTrafficCarWheelPositionAndRotation(netId, state, rotateIndex);
    }

    /// <summary>
    /// Only sets the fields that Update reads every frame.
    /// </summary>
    public void UpdateWheelPositionAndRotation(bool state, int rotateIndex)
    {
        rotateWheel = state;
        steer = rotateIndex;
    }

    public void ResetWheelColliders()
    {
        steer = 0;
        spin = 0f;
    }

    public void OnJumpedToCar()
    {
        GameManager.instance.networkPlayer.ChangeTrafficCarDoorState(netId);
    }

    /// <summary>
    /// Flips doorOpen even without a door. The swing to 70 degrees or back starts from the current
    /// angle, takes half a second and ends early if the door is destroyed.
    /// </summary>
    public IEnumerator ChangeDoorState()
    {
        doorOpen = !doorOpen;
        if (!door)
        {
            yield break;
        }
        Quaternion from = door.localRotation;
        Quaternion to = doorBaseRotation * Quaternion.Euler(0f, doorOpen ? 70f : 0f, 0f);
        for (float t = 0f; t < 1f && door; t += Time.deltaTime * 2f)
        {
            door.localRotation = Quaternion.Slerp(from, to, t);
            yield return null;
        }
        if (door)
        {
            door.localRotation = to;
        }
    }

    /// <summary>
    /// Holds the car for one second from now; a second call restarts that second rather than adding
    /// to it.
    /// </summary>
    public void Freeze()
    {
        freezeEndTime = Time.time + 1f;
        myRigidbody.velocity = Vector3.zero;
    }

    /// <summary>
    /// Lifts the freeze and puts the car on the waypoint it was heading for, keeping its rotation;
    /// the car stays put if the path is finished or unset.
    /// </summary>
    public void ResetAll()
    {
        freezeEndTime = 0f;
        if (path && index < path.childCount)
        {
            transform.position = path.GetChild(index).position;
        }
    }
}

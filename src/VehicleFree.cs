/*
 * Drives a bought vehicle from the Vertical/Horizontal axes while the local player controls it
 * through its VehicleEnter; leaving is sent to every peer as VehicleExit. On a tow truck, Mouse0
 * switches the hook (TowTruckController.state) on every peer.
 */
using UnityEngine;
using UnityEngine.Networking;

public class VehicleFree : NetworkBehaviour
{
    public bool isUsing;
    [HideInInspector]
    public int passengerCount;
    [HideInInspector]
    public Rigidbody rb;
    public float speed = 10f;
    public float turnSpeed = 60f;

    private bool driving;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        bool controlling = GetComponent<VehicleEnter>().isControlling;
        if (controlling)
        {
            isUsing = true;
            float v = Input.GetAxis("Vertical");
            transform.Rotate(new Vector3(0f, Input.GetAxis("Horizontal") * v * turnSpeed * Time.deltaTime, 0f));
            transform.position += transform.forward * (v * speed * Time.deltaTime);
            TowTruckController tow = GetComponent<TowTruckController>();
            if (tow && Input.GetKeyDown(KeyCode.Mouse0))
            {
                GameManager.instance.networkPlayer.OnTowTruckControllerStateChange(netId, !tow.state);
            }
        }
        else if (driving)
        {
            GameManager.instance.networkPlayer.VehicleExit(netId);
        }
        driving = controlling;
    }

    public void TargetPosRotUpdate(Vector3 pos, Quaternion rot)
    {
        if (!driving)
        {
            transform.position = pos;
            transform.rotation = rot;
        }
    }
}

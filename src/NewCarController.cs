/*
 * Drives a bought car from the Vertical/Horizontal axes while the local player controls it through
 * its VehicleEnter. Taking and leaving it is sent to every peer (OnLiftStateChanged), which sets
 * isUsing and shows passengerObject.
 */
using UnityEngine;
using UnityEngine.Networking;

public class NewCarController : NetworkBehaviour
{
    [HideInInspector]
    public bool isUsing;
    public GameObject passengerObject;
    public float speed = 12f;
    public float turnSpeed = 60f;

    private bool driving;

    private void Update()
    {
        bool controlling = GetComponent<VehicleEnter>().isControlling;
        if (controlling != driving)
        {
            driving = controlling;
            GameManager.instance.networkPlayer.OnLiftStateChanged(netId, controlling);
        }
        if (driving)
        {
            float v = Input.GetAxis("Vertical");
            transform.Rotate(new Vector3(0f, Input.GetAxis("Horizontal") * v * turnSpeed * Time.deltaTime, 0f));
            transform.position += transform.forward * (v * speed * Time.deltaTime);
        }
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

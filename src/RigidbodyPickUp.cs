/*
 * Lets the local player pick up a Carriable hit by the camera ray, hold it in front of the camera,
 * and then drop or throw it, keeping other peers informed. Update reads the mouse only on the
 * local player, and FixedUpdate keeps the held object at holdDistance along the camera's forward.
 * Carrying state and the release pose go from this peer through a Command to the server, then by
 * ClientRpc to every client, where the object is looked up by its network id.
 */
using UnityEngine;
using UnityEngine.Networking;

public class RigidbodyPickUp : NetworkBehaviour
{
    public float pickUpDistance = 3f;
    public float holdDistance = 1.5f;
    public float throwForce = 10f;

    [HideInInspector]
    public GameObject objectHeld;

    void Update()
    {
        if (!isLocalPlayer)
            return;

        // Left click picks up the carriable under the crosshair and drops it again; right click throws it.
        if (objectHeld)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                ResetPickUp(true);
            }
            else if (Input.GetKeyDown(KeyCode.Mouse1))
            {
                Rigidbody rb = objectHeld.GetComponent<Rigidbody>();
                // ResetPickUp clears objectHeld, so the Rigidbody is fetched first. The throw
                // velocity is set afterwards, so peers receive the release pose but not the
                // velocity.
                ResetPickUp(false);
                rb.velocity = GetComponent<NetworkPlayer>().myCamera.transform.forward * throwForce;
            }
        }
        else if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            Transform cam = GetComponent<NetworkPlayer>().myCamera.transform;
            // Only hits on GameManager's interactable layer within pickUpDistance count.
            // GetComponentInParent lets a hit on a child collider find the Carriable above it.
            if (Physics.Raycast(new Ray(cam.position, cam.forward), out RaycastHit hit, pickUpDistance, GameManager.instance.interactableLayer))
            {
                Carriable carriable = hit.transform.GetComponentInParent<Carriable>();
                // isCarrying is set on every client by RpcSetIsCarrying, so this refuses an object
                // that a peer has marked as carried.
                if (carriable && !carriable.isCarrying)
                {
                    PickUp(carriable);
                }
            }
        }
    }

    void FixedUpdate()
    {
        // Sets the transform directly each physics step; gravity is off while the object is held,
        // so the body does not sag between steps.
        if (objectHeld)
        {
            Transform cam = GetComponent<NetworkPlayer>().myCamera.transform;
            objectHeld.transform.position = cam.position + cam.forward * holdDistance;
        }
    }

    void PickUp(Carriable carriable)
    {
        objectHeld = carriable.gameObject;
        // Held as a moving body (as Truck and MarketStall expect): not kinematic, without gravity.
        objectHeld.GetComponent<Rigidbody>().isKinematic = false;
        objectHeld.GetComponent<Rigidbody>().useGravity = false;
        if (carriable.setTriggerWhileCarrying)
        {
            objectHeld.GetComponent<Collider>().isTrigger = true;
        }
        carriable.OnCarryStart();
        SetIsCarrying(carriable.netId, true);
    }

    public void ResetPickUp(bool stopMotion)
    {
        // Returns at once when nothing is held, so a second call does nothing.
        if (!objectHeld)
            return;

        Carriable carriable = objectHeld.GetComponent<Carriable>();
        Rigidbody rb = objectHeld.GetComponent<Rigidbody>();
        rb.isKinematic = false;
        rb.useGravity = true;
        if (stopMotion)
        {
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
        }
        if (carriable.setTriggerWhileCarrying)
        {
            objectHeld.GetComponent<Collider>().isTrigger = false;
        }
        // The pose is broadcast with force set to true while objectHeld is still valid, before
        // OnCarryEnd runs.
        SetRigidbodyPosition(carriable.netId, objectHeld.transform.position, objectHeld.transform.rotation, true);
        carriable.OnCarryEnd();
        objectHeld = null;
    }

    public void SetIsCarrying(NetworkInstanceId id, bool state)
    {
        CmdSetIsCarrying(id, state);
    }

    [Command]
    void CmdSetIsCarrying(NetworkInstanceId id, bool state)
    {
        RpcSetIsCarrying(id, state);
    }

    [ClientRpc]
    void RpcSetIsCarrying(NetworkInstanceId id, bool state)
    {
        // A client that has no local instance of the id gets null and skips the update.
        GameObject obj = ClientScene.FindLocalObject(id);
        if (obj)
        {
            obj.GetComponent<Carriable>().isCarrying = state;
        }
    }

    public void SetRigidbodyPosition(NetworkInstanceId id, Vector3 pos, Quaternion rot, bool force)
    {
        CmdSetRigidbodyPosition(id, pos, rot, force);
    }

    [Command]
    void CmdSetRigidbodyPosition(NetworkInstanceId id, Vector3 pos, Quaternion rot, bool force)
    {
        RpcSetRigidbodyPosition(id, pos, rot, force);
    }

    [ClientRpc]
    void RpcSetRigidbodyPosition(NetworkInstanceId id, Vector3 pos, Quaternion rot, bool force)
    {
        // The sender's own peer already holds this pose.
        if (isLocalPlayer)
            return;

        GameObject obj = ClientScene.FindLocalObject(id);
        if (!obj)
            return;
        // Carriable is checked before VehicleEnter, so an object that has both gets only the
        // Carriable update, and only Carriable receives force.
        if (obj.GetComponent<Carriable>())
        {
            obj.GetComponent<Carriable>().TargetPosRotUpdate(pos, rot, force);
        }
        else if (obj.GetComponent<VehicleEnter>())
        {
            obj.GetComponent<VehicleEnter>().TargetPosRotUpdate(pos, rot);
        }
    }
}

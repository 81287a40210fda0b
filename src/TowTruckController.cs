/*
 * Drives a tow truck's hook: while state is true, the hand is lowered and the server attaches the
 * first other vehicle found near the hand to a joint. When state is false, the server releases the
 * joint and the hand goes back up. A broken joint is replaced with a new unbreakable FixedJoint.
 */
using UnityEngine;
using UnityEngine.Networking;

public class TowTruckController : NetworkBehaviour
{
    public Transform truckHand;

    public bool state;
    /// <summary>
    /// Last attach or joint rebuild time; a new attach must wait 2.5 s after it.
    /// </summary>
    private float lastColTime;

    public Joint joint;
    private Transform jointTransform;
    private VehicleFree attachedVehicle;

    void Start()
    {
        jointTransform = joint.transform;
    }

    void Update()
    {
        // A broken joint is destroyed, so joint reads as null while jointTransform still exists; a
        // new FixedJoint with infinite breakForce is made on the same object.
        if (!joint && jointTransform)
        {
            lastColTime = Time.time;
            var fixedJoint = jointTransform.gameObject.AddComponent<FixedJoint>();
            fixedJoint.breakForce = Mathf.Infinity;
            fixedJoint.enablePreprocessing = false;
            joint = fixedJoint;
        }

        if (state)
        {
            // While the towed vehicle is being used, the hand angle and the search are both
            // skipped.
            if (attachedVehicle != null && attachedVehicle.isUsing)
                return;
            
            truckHand.localEulerAngles = new Vector3(110, 0, 0);

            if (isServer)
            {
                if (joint && joint.connectedBody == null)
                {
                    var cache = Physics.OverlapSphere(truckHand.position, 2f, GameManager.instance.interactableLayer);

                    foreach (var veh in cache)
                    {
                        if (veh.GetComponentInParent<VehicleFree>())
                        {
                            // The truck's own VehicleFree is excluded. Setting lastColTime on a
                            // match makes the remaining colliders in this loop fail the cooldown,
                            // so only one vehicle is attached.
                            if (veh.GetComponentInParent<VehicleFree>() != GetComponentInParent<VehicleFree>() && Time.time > lastColTime + 2.5f)
                            {
                                attachedVehicle = veh.GetComponentInParent<VehicleFree>();

                                lastColTime = Time.time;
                                joint.connectedBody = veh.GetComponentInParent<VehicleFree>().rb;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            if (isServer)
            {
                if (joint && joint.connectedBody)
                {
                    // Released on the server only; attachedVehicle is still kept after release.
                    joint.connectedBody = null;
                }
            }

            truckHand.localEulerAngles = new Vector3(0, 0, 0);
        }
    }
}

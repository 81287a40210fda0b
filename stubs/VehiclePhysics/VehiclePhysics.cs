// Stands in for the vehicle physics kit's components the game switches on and off: no physics, input or effects.
using UnityEngine;

namespace VehiclePhysics
{
    public class VPVehicleController : MonoBehaviour { }
    public class VPStandardInput : MonoBehaviour { }
    public class VPVisualEffects : MonoBehaviour { }
    public class VPResetVehicle : MonoBehaviour { }
}

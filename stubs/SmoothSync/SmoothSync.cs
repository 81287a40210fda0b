// Stands in for Smooth.SmoothSync: a component the game only switches off; it syncs nothing.
using UnityEngine;

namespace Smooth
{
    public class SmoothSync : MonoBehaviour { }
}

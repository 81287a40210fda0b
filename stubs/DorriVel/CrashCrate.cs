// Stands in for DorriVel.CrashCrate: a breakable crate the game only finds; it never breaks.
using UnityEngine;

namespace DorriVel
{
    public class CrashCrate : MonoBehaviour { }
}

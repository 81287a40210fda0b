// Stands in for DigitalRuby.RainMaker.RainScript: the instance and its camera; makes no rain or sound.
using UnityEngine;

namespace DigitalRuby.RainMaker
{
    public class RainScript : MonoBehaviour
    {
        public static RainScript instance;
        public Camera Camera;

        void Awake() { instance = this; }
    }
}

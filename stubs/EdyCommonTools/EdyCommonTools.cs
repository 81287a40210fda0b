// Stands in for EdyCommonTools' Spline and SplineFollower: fields only; nothing follows the spline.
using UnityEngine;

namespace EdyCommonTools
{
    public class Spline : MonoBehaviour { }

    public class SplineFollower : MonoBehaviour
    {
        public Spline spline;
        public float speed;
    }
}

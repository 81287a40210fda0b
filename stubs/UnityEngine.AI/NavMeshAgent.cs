// Stands in for UnityEngine.AI: there is no navigation mesh. NavMeshAgent moves its transform in a
// straight line toward its destination at its speed each frame (turning to face its way) and stops
// on it; no paths around obstacles, no acceleration, no avoidance. NavMesh answers every point as on the mesh.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public int avoidancePriority = 50;
        public bool isStopped;
        public bool hasPath { get; private set; }
        public bool isOnNavMesh { get { return true; } }
        public Vector3 velocity { get; private set; }
        public Vector3 nextPosition { get { return transform.position; } }
        Vector3 dest;

        public Vector3 destination { get { return dest; } set { SetDestination(value); } }

        public bool SetDestination(Vector3 target)
        {
            dest = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            velocity = Vector3.zero;
            if (isStopped || !hasPath) return;
            Vector3 pos = transform.position;
            Vector3 way = dest - pos;
            float step = speed * Time.deltaTime;
            if (way.magnitude <= step)
            {
                transform.position = dest;
                hasPath = false;
            }
            else
            {
                transform.position = pos + way.normalized * step;
            }
            velocity = (transform.position - pos) / Time.deltaTime;
            Vector3 flat = new Vector3(way.x, 0f, way.z);
            if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
        }

        void OnDisable()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }
    }
}

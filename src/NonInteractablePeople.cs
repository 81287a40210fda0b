/*
 * Walks a pedestrian round a loop of waypoints, turning to face the current one and sometimes
 * pausing when it arrives. The Move animator bool follows the waiting state.
 */
using UnityEngine;

public class NonInteractablePeople : MonoBehaviour
{
    public Transform[] waypointTransforms;

    public int index;

    bool waiting;
    float waitStartTime;

    float delay = 4;

    /// <summary>
    /// Returns the closest waypoint's index. Waypoints 10009 or more units away are never picked,
    /// and if none is nearer, 0 is returned.
    /// </summary>
    int GetNearestWaypoint() {
        int index = 0;
        float dist = 10009;

        for (int i = 0; i < waypointTransforms.Length; i++) {
            float dist2 = Vector3.Distance(transform.position, waypointTransforms[i].position);

            if (dist2 < dist) {
                dist = dist2;

                index = i;
            }
        }

        return index;
    }

    Animator animator;

    private void Awake() {
        animator = GetComponent<Animator>();
    }

    void Start()
    {
        index = GetNearestWaypoint();

        Transform target = waypointTransforms[index];

        transform.position = target.position;

    }

    private void FixedUpdate() {
        if (waiting) {
            // A pause lasts 4 seconds the first time, then a random 2 to 4 seconds drawn as each
            // pause ends.
            if (Time.time > waitStartTime + delay) {

                delay = Random.Range(2f, 4f);

                waiting = false;

                animator.SetBool("Move", !waiting);

            }
            return;
        }



        Transform target = waypointTransforms[index];

        Vector3 pos = transform.position;
        Vector3 targetPos = target.position;

        Vector3 direction = targetPos - pos;
        direction.Normalize();

        //waypoint reach logic
        pos.y = 0;
        targetPos.y = 0;
        // Arrival is checked on the flat plane within 0.5 units, so height differences never block
        // it; the index wraps back to 0 after the last waypoint.
        if (Vector3.Distance(pos, targetPos) <= 0.5f) {
            //last waypoint reached

            index++;

            if (index >= waypointTransforms.Length) {
                index = 0;
            }

            //random wait
            if (Random.Range(0, 10) > 3) {
                waiting = true;
                waitStartTime = Time.time;

                animator.SetBool("Move", !waiting);
            }
        }

        //movement
        if (direction != Vector3.zero) {
            //for rotation
            transform.rotation = Quaternion.LookRotation(direction);
        }
    }

}

/*
 * Drives ambient traffic on the server with a NavMeshAgent. Each car gets a random starting
 * waypoint and body colour, then loops the waypoints and randomly stops for 4 seconds.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.AI;

public class NonInteractableVehicle : NetworkBehaviour {
    public Transform[] waypointTransforms;
    public int index;

    private NavMeshAgent agent;

    private bool waiting;
    private float waitStartTime;

    public MeshRenderer mesh;

    public override void OnStartServer() {
        index = Random.Range(0, waypointTransforms.Length);

        // Full saturation with brightness 0.5 to 1 keeps the colour vivid; only the server runs
        // this.
        Color randomColor = Random.ColorHSV(0, 1, 1, 1, 0.5f, 1);
        mesh.materials[0].color = randomColor;

        agent = GetComponent<NavMeshAgent>();
        agent.enabled = true;

        agent.SetDestination(waypointTransforms[index].position);
    }

    void Update() {
        if (!isServer) {
            return;
        }

        if (waiting) {
            if (Time.time > waitStartTime + 4) {
                waiting = false;

                agent.isStopped = false;
                agent.speed = Random.Range(4f, 5f);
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
        // Arrival uses the agent's stopping distance on the flat plane. The next destination is
        // set before any pause, so the car resumes toward it.
        if (Vector3.Distance(pos, targetPos) <= agent.stoppingDistance) {
            //last waypoint reached

            index++;

            if (index >= waypointTransforms.Length) {
                index = 0;
            }

            agent.SetDestination(waypointTransforms[index].position);


            //random wait
            if (Random.Range(0, 10) > 3) {
                waiting = true;
                waitStartTime = Time.time;

                agent.isStopped = true;
            }
        }
    }
}

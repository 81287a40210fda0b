/*
 * Ball physics live on the server. On server start the ball records its base position and becomes
 * non-kinematic. Any time it strays more than 35 units away, it is snapped back with its motion
 * cleared. Push accepts at most one impulse per second.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class SoccerBall : NetworkBehaviour
{
    public static SoccerBall instance;
    float lastPushTime;

    void Awake()
    {
        instance = this;
    }

    public override void OnStartServer()
    {
        basePos = transform.position;
        GetComponent<Rigidbody>().isKinematic = false;
    }

    private void Update()
    {
        if (!isServer)
        {
            return;
        }
        if (Vector3.Distance(transform.position, basePos) > 35)
        {
            transform.position = basePos;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
    }

    public void Push(Vector3 dir)
    {
        if (Time.time > lastPushTime + 1)
        {
            lastPushTime = Time.time;
            // VelocityChange applies dir directly as a change in velocity, regardless of mass.
            GetComponent<Rigidbody>().AddForce(dir, ForceMode.VelocityChange);
        }
    }
}

/*
 * On the server only, spins the object about its Y axis each physics step. The spin starts from
 * zero on enable and ramps up.
 */
using UnityEngine;
using UnityEngine.Networking;

public class RotateAlways : NetworkBehaviour
{
    float speed;
    private void OnEnable()
    {
        speed = 0;
    }

    private void FixedUpdate()
    {
        if (isServer)
        {
            // Speed grows by 0.5 per second of physics time, so it reaches the cap of 3 degrees
            // per step after about 6 seconds. It can overshoot by one increment.
            if(speed < 3)
                speed += (Time.fixedDeltaTime * 0.5f);

            transform.Rotate(new Vector3(0, speed, 0));
        }
    }
}

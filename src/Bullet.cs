/*
 * Moves the bullet along its forward direction at speed units per second, stepping only on the
 * server instance.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Bullet : NetworkBehaviour
{

    public float speed;
    bool hitted = false;

    void FixedUpdate()
    {
        if (isServer)
        {
            transform.position += transform.forward * Time.fixedDeltaTime * speed;
        }
    }
}

/*
 * On the server only, a ball collision with anything tagged Paddle is passed on to
 * PingPong.OnCollision.
 */
using UnityEngine;

public class PingPongBall : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        if (GameManager.instance.networkPlayer.isServer)
        {
            if (collision.collider.CompareTag("Paddle"))
            {
                PingPong.instance.OnCollision();
            }
        }
    }
}

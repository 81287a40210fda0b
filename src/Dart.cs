/*
 * Makes a thrown dart stick to anything tagged DartBoard by freezing its physics, then sends its
 * final position through the local network player.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Dart : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        // Darts being aimed or already stuck are kinematic and ignore further hits.
        if (GetComponent<Rigidbody>().isKinematic)
        {
            return;
        }

        if (collision.collider.CompareTag("DartBoard"))
        {
            GetComponent<Collider>().enabled = false;
            GetComponent<Rigidbody>().isKinematic = true;
            // Update position
            GameManager.instance.networkPlayer.MoveObjectWithSender(GetComponent<NetworkIdentity>().netId, transform.position, GameManager.instance.networkPlayer.netId);
        }
    }
}

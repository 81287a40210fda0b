/*
 * One row of the kick list: a click asks the local player to kick the stored network id and then
 * removes the row.
 */
using UnityEngine;
using UnityEngine.Networking;

public class KickUI : MonoBehaviour
{
    public NetworkInstanceId id;
    public void OnClick()
    {
        GameManager.instance.networkPlayer.KickPlayer(id);
        Destroy(gameObject);
    }
}

/*
 * Keeps this object above the local player at height 200. It follows the current vehicle when
 * there is one, otherwise the player.
 */
using UnityEngine;

public class MinimapTracker : MonoBehaviour {

    // Update is called once per frame
	void Update () {
        if (GameManager.instance.networkPlayer) {

            if (GameManager.instance.networkPlayer.curVehicle) {
                // The player's own map icon is hidden while driving and shown on foot; SetActive
                // is called only when the state actually differs.
                if (GameManager.instance.networkPlayer.myMapVisualObject.activeSelf == true) {
                    GameManager.instance.networkPlayer.myMapVisualObject.SetActive(false);
                }

                transform.position = new Vector3(GameManager.instance.networkPlayer.curVehicle.transform.position.x, 200, GameManager.instance.networkPlayer.curVehicle.transform.position.z);
            }
            else {
                if (GameManager.instance.networkPlayer.myMapVisualObject.activeSelf == false) {
                    GameManager.instance.networkPlayer.myMapVisualObject.SetActive(true);
                }

                transform.position = new Vector3(GameManager.instance.networkPlayer.transform.position.x, 200, GameManager.instance.networkPlayer.transform.position.z);
            }
        }
	}
}

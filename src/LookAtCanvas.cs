/*
 * Turns this object toward the main camera each frame; with onlyY it targets its own x and z at
 * the camera's height.
 */
using UnityEngine;

public class LookAtCanvas : MonoBehaviour {

	public bool onlyY;

	// Update is called once per frame
	void Update () {
		if (Camera.main) {
			if (onlyY) {
				transform.LookAt (new Vector3 (transform.position.x, Camera.main.transform.position.y, transform.position.z));
			} else {
				transform.LookAt (Camera.main.transform);
			}
		}
	}
}

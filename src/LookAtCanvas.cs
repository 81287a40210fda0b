/*
 * Turns this object toward the main camera each frame; with onlyY it turns only around its
 * vertical axis, toward the camera's x and z at its own height.
 */
using UnityEngine;

public class LookAtCanvas : MonoBehaviour {

	public bool onlyY;

	// Update is called once per frame
	void Update () {
		if (Camera.main) {
			if (onlyY) {
				transform.LookAt (new Vector3 (Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
			} else {
				transform.LookAt (Camera.main.transform);
			}
		}
	}
}

/*
 * Hides the note as soon as Space, F, either mouse button or Enter is pressed.
 */
using UnityEngine;

public class Note_Panel : MonoBehaviour {
    void Update() {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Mouse1) || Input.GetKeyDown(KeyCode.Return)) {
            gameObject.SetActive(false);
        }
    }
}

/*
 * Opens the address through the system handler.
 */
using UnityEngine;

public class OpenLink : MonoBehaviour {

    public string address;

    public void Open() {
        Application.OpenURL(address);
    }

}

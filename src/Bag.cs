/*
 * On the server only, each frame checks the bag's children for any Rigidbody, pins each one found
 * to its parent's origin, and destroys the bag across the network once none is found.
 */
using UnityEngine.Networking;
using System.Collections.Generic;
using UnityEngine;

public class Bag : NetworkBehaviour
{
    private void Update()
    {
        if(!isServer) { return; }
        List<Transform> items = new List<Transform>();
        bool bagEmpty = true;
        // Starting at index 1 skips the first child, so it never counts as contents.
        for (int i = 1; i < transform.childCount; i++)
        {
            items.Add(transform.GetChild(i));
           
        }
        foreach (Transform item in items)
        {
            // GetComponentInChildren also checks the item itself.
            if(item.GetComponentInChildren<Rigidbody>())
            {
                // There is an item inside the bag, setting to false
                item.GetComponentInChildren<Rigidbody>().transform.localPosition = Vector3.zero;
                bagEmpty = false;
            }
        }
        if (bagEmpty)
        {
            // Destroying bag object
            NetworkServer.Destroy(gameObject);
        }
    }
}

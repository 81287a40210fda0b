/*
 * Eases a set of doors open while any character is within 6 units, and closed otherwise, by moving
 * each door's local Y rotation toward its target every frame.
 */
using UnityEngine;
using UnityEngine.Networking;

public class AutomaticDoor : MonoBehaviour
{

    public OpenableDoor[] openableDoors;

    bool IsAnyPlayerNearby()
    {
        for (int i = 0; i < Character.characters.Count; i++)
        {
            if (Vector3.Distance(transform.position, Character.characters[i].transform.position) <= 6)
            {
                return true;
            }
        }

        return false;
    }

    private void Update()
    {
        bool open = IsAnyPlayerNearby();

        for (int x = 0; x < openableDoors.Length; x++)
        {
            // Lerping by deltaTime closes about that fraction of the remaining angle each frame,
            // so the doors ease in.
            Vector3 newEuler = Vector3.Lerp(openableDoors[x].doorTransform.localEulerAngles, new Vector3(0, open ? openableDoors[x].openAxis : 0, 0), Time.deltaTime * 1);

            openableDoors[x].doorTransform.localEulerAngles = openableDoors[x].reverse ? -newEuler : newEuler;
        }
    }

   
}

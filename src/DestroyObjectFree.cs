/*
 * Destroys its own GameObject a set number of seconds after it starts.
 */
using UnityEngine;

public class DestroyObjectFree : MonoBehaviour
{
    public float time = 10f;

    private void Start()
    {
        Destroy(gameObject, time);
    }
}

/*
 * Destroys its GameObject destroyTime seconds after Start, which runs as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    public float destroyTime = 1f;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(destroyTime);
        Destroy(gameObject);
    }
}

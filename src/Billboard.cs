/*
 * Keeps a static registry of live billboards: each adds itself on Start and removes itself when
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Billboard : MonoBehaviour
{

    public static List<Billboard> billboards = new List<Billboard>();

    public Text text;

    private void Start()
    {
        billboards.Add(this);
    }

    private void OnDestroy()
    {
        billboards.Remove(this);
    }
}

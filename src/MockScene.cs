/*
 * Hides its object behind a fully transparent canvas group at start. After the object is
 * reactivated and FadeIn is called, Update raises the alpha by frame time, reaching full opacity
 * in about one second.
 */
using UnityEngine;

public class MockScene : MonoBehaviour {

    public CanvasGroup cgAlpha;
    private bool fadeIn;

    // Use this for initialization
    void Start () {
        //initially hide the parent and set the alpha of the Canvas Group to 0
        cgAlpha.alpha = 0;
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update ()
    {
        if(fadeIn)
        {
            cgAlpha.alpha += Time.deltaTime;

            if (cgAlpha.alpha >= 1)
                fadeIn = false;
        }
    }

    public void FadeIn()
    {
        fadeIn = true;
    }
}

/*
 * Starts a second splash screen when StartSecondSplash is called. Its handlers stage the test
 * scene the same way: the fade-in callback activates the scene object, and the completion callback
 * starts that scene's own fade.
 */
using UnityEngine;

using EdgeWay.Unity.EZSplashScreen;

public class DoubleSplash : MonoBehaviour {

    public EZSplashScreen ezSplashScreen2;
    public GameObject mockScene;

    // Use this for initialization
    void Start () {
        ezSplashScreen2.onFadedIn += new System.Action (OnFadedInSplash);
        ezSplashScreen2.onComplete += new System.Action (OnCompletedSplash);
    }

    // Update is called once per frame
    void Update () {

    }

    public void StartSecondSplash ()
    {
        ezSplashScreen2.StartSplashScreen ();
    }

    //Will be called after the Splash has faded in
    public void OnFadedInSplash()
    {
        mockScene.SetActive(true);
    }

    //Will be called after the Splash is completely hidden
    public void OnCompletedSplash()
    {
        mockScene.GetComponent<MockScene>().FadeIn();
    }
}

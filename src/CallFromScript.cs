/*
 * Starts a splash screen at launch and uses its events to stage a test scene. Once the splash has
 * faded in, the hidden scene is activated behind it; once the splash is gone, the scene starts
 * fading in.
 */
using UnityEngine;

using EdgeWay.Unity.EZSplashScreen; //Use this namespace

public class CallFromScript : MonoBehaviour {

    public GameObject mockScene;

    // Use this for initialization
    void Start () {

        // Both handlers are subscribed before the splash starts, so its events reach them.
        ezSplashScreen.onFadedIn += new System.Action (OnFadedInSplash);
        ezSplashScreen.onComplete += new System.Action (OnCompletedSplash);

        ezSplashScreen.StartSplashScreen ();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public EZSplashScreen ezSplashScreen;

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

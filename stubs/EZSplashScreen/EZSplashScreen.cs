// Stands in for the EZ Splash Screen component: StartSplashScreen fades in for 1 s, holds and fades out
// for 2 s on the loop's clock, raising onFadedIn and then onComplete. Nothing is drawn.
using System.Collections;
using UnityEngine;

namespace EdgeWay.Unity.EZSplashScreen
{
    public class EZSplashScreen : MonoBehaviour
    {
        public event System.Action onFadedIn;
        public event System.Action onComplete;

        public void StartSplashScreen() { StartCoroutine(Splash()); }

        IEnumerator Splash()
        {
            yield return new WaitForSeconds(1f);
            onFadedIn?.Invoke();
            yield return new WaitForSeconds(2f);
            onComplete?.Invoke();
        }
    }
}

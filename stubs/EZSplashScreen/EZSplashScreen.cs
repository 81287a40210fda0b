// Stands in for the EZ Splash Screen component: StartSplashScreen fades in, holds and fades out on
// the loop's clock (fadeInTime, holdTime, fadeOutTime) and raises onFadedIn and onComplete.
// Nothing is drawn; alpha is the splash's current opacity.
using System.Collections;
using UnityEngine;

namespace EdgeWay.Unity.EZSplashScreen
{
    public class EZSplashScreen : MonoBehaviour
    {
        public float fadeInTime = 1f, holdTime = 1f, fadeOutTime = 1f;
        public float alpha;
        public event System.Action onFadedIn;
        public event System.Action onComplete;

        public void StartSplashScreen() { StartCoroutine(Splash()); }

        IEnumerator Splash()
        {
            for (float t = 0f; t < fadeInTime; t += Time.deltaTime) { alpha = t / fadeInTime; yield return null; }
            alpha = 1f;
            onFadedIn?.Invoke();
            yield return new WaitForSeconds(holdTime);
            for (float t = 0f; t < fadeOutTime; t += Time.deltaTime) { alpha = 1f - t / fadeOutTime; yield return null; }
            alpha = 0f;
            onComplete?.Invoke();
        }
    }
}

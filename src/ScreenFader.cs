/*
 * A single screen fader that persists across scene loads. The image starts opaque. Update eases
 * its alpha quickly toward 1 while fade is set and slowly toward 0 otherwise, so each scene opens
 * by fading in from black. Fade(time) holds the screen dark for time seconds through a coroutine
 * and then lets it clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour
{
    public static ScreenFader instance;
    public Image fadeImage;
    private bool fade;
    private Coroutine fadeCoroutine;
    private float duration;

    private void Awake()
    {

        // A copy that arrives with a later scene destroys itself before touching the image,
        // leaving the first instance in charge.
        if (instance)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);

        Color c = fadeImage.color;
        c.a = 1;
        fadeImage.color = c;
    }

    void Start()
    {
        Color c = fadeImage.color;
        c.a = 1;
        fadeImage.color = c;
    }

    public void Fade(float time)
    {
        // Calls made while a fade is running are ignored; they do not extend it.
        if (fadeCoroutine == null)
        {
            duration = time;
            fadeCoroutine = StartCoroutine(FadeEffect(time));
        }
    }

    void Update()
    {
        if (fade)
        {
            Color c = fadeImage.color;
            // At 60 fps, a factor of 20 closes about a third of the gap to opaque each frame. Lerp
            // clamps its factor at 1, so frames longer than 0.05 s snap straight to opaque.
            c.a = Mathf.Lerp(c.a, 1, Time.deltaTime * 20);
            fadeImage.color = c;
        }
        else
        {
            Color c = fadeImage.color;
            // A factor of 1 closes only about 1.7% of the remaining gap per frame at 60 fps, so
            // clearing takes a few seconds.
            c.a = Mathf.Lerp(c.a, 0, Time.deltaTime * 1);
            fadeImage.color = c;
        }
    }

    IEnumerator FadeEffect(float time)
    {
        fade = true;
        yield return new WaitForSeconds(time);
        fade = false;
        // Clearing the handle is what lets the next Fade call start.
        fadeCoroutine = null;
    }
}

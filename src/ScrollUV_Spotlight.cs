/*
 * Scrolls the renderer's main texture with elapsed time on each physics step. Instances that have
 * a renderer join a shared static list, and DoActivateTrigger pauses or resumes the scrolling.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollUV_Spotlight : MonoBehaviour {

    public float horizontalScrollSpeed = 0.5f;
    public float verticalScrollSpeed = 0.5f;
    private bool scroll = true;

    public static List<ScrollUV_Spotlight> scrollUV_Spotlights = new List<ScrollUV_Spotlight>();

    private Renderer _myRenderer;

    void Start() {
        _myRenderer = GetComponent<Renderer>();
        if (_myRenderer != null) {
            scrollUV_Spotlights.Add(this);
        }

        // The component starts disabled, so FixedUpdate runs only after something re-enables it.
        enabled = false;
    }

    void OnDestroy() {
        scrollUV_Spotlights.Remove(this);
    }

    public void FixedUpdate() {
        if (scroll) {
            // The offset is total time times speed rather than an accumulated sum. At 4 seconds
            // and speed 0.5 it is 2, so resuming after a pause jumps ahead instead of continuing.
            float vertical = Time.time * verticalScrollSpeed;
            float horizontal = Time.time * horizontalScrollSpeed;
            _myRenderer.material.mainTextureOffset = new Vector2(horizontal, vertical);
        }
    }

    public void DoActivateTrigger() {
        scroll = !scroll;
    }
}

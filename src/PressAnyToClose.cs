/*
 * Shows a start prompt once the local player exists. The first key pressed after that fades it out
 * and sends the start notification.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;

public class PressAnyToClose : MonoBehaviour
{

    float startTime;

    bool disabled;
    bool pressed;

    public TextMeshProUGUI text;
    
    void Start()
    {
        startTime = Time.time;
    }

    void Update()
    {
        if (Input.anyKeyDown) {
            if (!pressed) {
                if (GameManager.instance.networkPlayer) {
                    pressed = true;

                    disabled = true;
                }
            }
        }

        if (disabled) {
            // Lerping by deltaTime×4 at 60 fps keeps about 93% of alpha per frame, reaching below
            // 0.05 after about 43 frames; keys pressed before the player exists are ignored.
            GetComponent<CanvasGroup>().alpha = Mathf.Lerp(GetComponent<CanvasGroup>().alpha, 0, Time.deltaTime * 4);

            if (GetComponent<CanvasGroup>().alpha < 0.05f) {
                StartNotification();
            }
        }
        else {
            if (GameManager.instance.networkPlayer) {
                text.enabled = true;
            }
        }
    }

    IEnumerator Wait() {
        while (!GameManager.instance.networkPlayer) {
            yield return null;
        }

        disabled = true;
    }

    public void StartNotification() {
        NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Info_StartHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Info_Start"), 10);

        gameObject.SetActive(false);
    }
}

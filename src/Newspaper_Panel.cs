/*
 * Runs the newspaper panel where an employee is hired. When the panel opens and a hire is already
 * active or everything is bought, it replays the Hire animation after one second. Space, F, right
 * click or Enter play Close, and the panel deactivates one second later.
 */
using UnityEngine;
using System.Collections;
using Michsky.UI.ModernUIPack;

public class Newspaper_Panel : MonoBehaviour {
    private Animator animator;
    private float hireHour;


    private bool closing;

    private void Awake() {
        animator = GetComponent<Animator>();
    }

    private void OnEnable() {
        closing = false;

        if (GameManager.instance.hired || GameManager.instance.IsAllBuyed()) {
            Invoke("DelayedHireAnimation", 1);
        }
    }

    void DelayedHireAnimation() {
        animator.SetTrigger("Hire");
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Mouse1) || Input.GetKeyDown(KeyCode.Return)) {
            CloseAnimation();
        }
        else {
            // While the panel stays open, the cursor state is forced to false every frame.
            GameManager.instance.OnCursorState(false);
        }
    }

    /// <summary>
    /// Refused while a hire is active or IsAllBuyed is true. Cash must be at least the payout, so
    /// cash equal to the payout succeeds.
    /// </summary>
    public void Hire() {
        if (!GameManager.instance.hired && !GameManager.instance.IsAllBuyed()) {
            if (GameManager.instance.cashAmount >= GameManager.instance.payoutForEmployee) {
                GameManager.instance.hired = true;
                GameManager.instance.networkPlayer.OnHiredStateChanged(true);

                hireHour = Time.time;

                animator.SetTrigger("Hire");

                GameManager.instance.networkPlayer.OnAddCash(-GameManager.instance.payoutForEmployee);

                // Started on GameManager so the 30-second timer keeps running after this panel
                // deactivates.
                GameManager.instance.StartCoroutine(ResetHireState());

                NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_NewEmployeeHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_EmployeeJobStart"));
            }
            else {
                NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThisHeader"), string.Format(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThis"), GameManager.instance.payoutForEmployee + "$"));
            }
        }
        else {
            if (GameManager.instance.hired) {
                NotificationController.instance.SendNotification("Newspaper", "Employee hired already");
            }

            else {
                NotificationController.instance.SendNotification("Newspaper", "Employee limit reached");
            }
        }
    }
    IEnumerator ResetHireState() {
        // Waits 30 seconds from the hire. It then buys the NPC through the network player and
        // clears the hired state, which allows the next hire.
        while (Time.time < hireHour + 30) {
            yield return null;
        }

        GameManager.instance.networkPlayer.BuyNPC(true);
        GameManager.instance.networkPlayer.OnHiredStateChanged(false);
    }

    public void CloseAnimation() {
        // The flag makes repeated key presses start only one close; OnEnable clears it.
        if (!closing) {
            closing = true;

            GameManager.instance.OnCursorState(true);
            animator.SetTrigger("Close");

            Invoke("Close", 1);
        }
    }
    void Close() {
        GameManager.instance.OnCursorState(true);
        gameObject.SetActive(false);
    }
}

/*
 * A street character that demands money from the first nearby player and attacks if they don't
 * pay. Update runs a 120-second cooldown cycle: when a player comes within 5 units it shows a
 * demand, turns toward them, and after 5 seconds without payment triggers a networked attack.
 * OnInteract handles payment for the local player. TakeDamage switches the character to a physics
 * ragdoll. Once ragdolled or cooling down, it deactivates itself when no player is within 30
 * units.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Punk : Interactable, IHittable
{
    public TextMesh text;

    public float cost = 100;

    /// <summary>
    /// Time the last encounter ended; the next demand waits until 120 seconds after it.
    /// </summary>
    float resetTime;
    /// <summary>
    /// Time the current demand started; the 5-second payment window is measured from it.
    /// </summary>
    float triggerTime;

    void Awake()
    {
        // Starting at -100 lets the first demand happen once Time.time passes 20, since -100 + 120
        // = 20.
        resetTime = -100;
    }

    /// <summary>
    /// Returns the first player in list order within distance, or null, so only that player is
    /// faced and threatened.
    /// </summary>
    NetworkPlayer IsAnyPlayerNearby(float distance = 5)
    {
        for (int i = 0; i < GameManager.instance.networkPlayers.Count; i++)
        {
            if (Vector3.Distance(transform.position, GameManager.instance.networkPlayers[i].transform.position) <= distance)
            {
                return GameManager.instance.networkPlayers[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Each re-activation restores the animated, non-ragdoll state that TakeDamage replaces.
    /// </summary>
    void OnEnable()
    {
        canInteractable = false;
        DisableText();

        GetComponent<Animator>().enabled = true;
        foreach (var item in GetComponentsInChildren<Rigidbody>())
        {
            item.isKinematic = true;
        }
    }


    void Update()
    {
        // A disabled Animator means the ragdoll state set by TakeDamage.
        if (!GetComponent<Animator>().enabled)
        {
            if (!IsAnyPlayerNearby(30))
            {
                gameObject.SetActive(false);
            }
            return;
        }

        if (Time.time > resetTime + 120)
        {
            var player = IsAnyPlayerNearby();
            // Entering this branch only while canInteractable is false restarts the timer once per
            // encounter, not every frame.
            if (player && !canInteractable)
            {
                triggerTime = Time.time;
                canInteractable = true;
                DoText("Punk_GiveMeMoney");
            }

            if (player && text.gameObject.activeSelf)
            {
                Vector3 dir = (player.transform.position - transform.position);
                // Zeroing y keeps the rotation upright when the player stands higher or lower.
                dir.y = 0;
                transform.rotation = Quaternion.LookRotation(dir);

                if (Time.time > triggerTime + 5)
                {
                    canInteractable = false;
                    // Setting resetTime starts the 120-second cooldown, so the else branch runs
                    // until it ends.
                    resetTime = Time.time;
                    GetComponent<Outline>().enabled = false;
                    GameManager.instance.networkPlayer.AnimationUpdateTriggerForAnimator(netId, "Attack");
                    DoText("Punk_YouAreDead");
                }
            }
        }
        else
        {
            canInteractable = false;
            if (!IsAnyPlayerNearby(30))
            {
                gameObject.SetActive(false);
            }
        }

    }

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        base.OnInteract(newState, playerID);

        // Every client runs this method, but only the paying player's client charges cash and sets
        // the cooldown.
        bool local = GameManager.instance.networkPlayer.netId == playerID;

        canInteractable = false;
        GetComponent<Outline>().enabled = false;

        if (local)
        {
            resetTime = Time.time;
            // For example, with cost 100, a player holding exactly 100 pays and drops to 0; with
            // 99 they are attacked instead.
            if (GameManager.instance.myCash >= cost)
            {
                GameManager.instance.networkPlayer.OnAddCashToMe(-cost);
                EffectManager.instance.GetEffect(EffectType.SpendCash, GameManager.instance.networkPlayer.transform.position + Vector3.up * 0.5f, Quaternion.LookRotation(GameManager.instance.networkPlayer.transform.forward));
                DoText("Punk_GoodBoy");
                // Hides the thank-you text after 3 seconds; the attack branch leaves its text
                // until OnAttack or TakeDamage hides it.
                Invoke("DisableText", 3);
            }
            else
            {
                GameManager.instance.networkPlayer.AnimationUpdateTriggerForAnimator(netId, "Attack");
                DoText("Punk_YouAreDead");
            }
        }
    }

    public void OnAttack()
    {
        GameManager.instance.SendToHospital();
        DisableText();
    }

    void DoText(string key)
    {
        text.text = LocalizationManager.instance.GetLocalizedTextWithKey(key);
        text.gameObject.SetActive(true);
    }

    void DisableText()
    {
        text.gameObject.SetActive(false);
    }


    public void TakeDamage()
    {
        // Repeated hits while already ragdolled do nothing.
        if (!GetComponent<Animator>().enabled) return;

        canInteractable = false;
        DisableText();

        GetComponent<Animator>().enabled = false;
        foreach (var item in GetComponentsInChildren<Rigidbody>())
        {
            item.isKinematic = false;
        }
    }

}

/*
 * Interactable taxi stand that offers paid rides to every other registered stand that has a
 * destination, then moves the local player and any held object there. All stands share the static
 * taxis list, which Start and OnDestroy keep up to date. OnInteract fills the UIManager taxi list
 * with prices. A click goes to OnTeleport, which checks and deducts cash before OnTeleportAction
 * fades the screen and moves the player.
 */
using BayatGames.SaveGameFree;
using EdyCommonTools;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Taxi : Interactable
{
    public static List<Taxi> taxis = new List<Taxi>();
    public string destinationName = "Station";
    public Transform destinationTransform;
    private GameObject carryObject;

    void Start()
    {
        taxis.Add(this);
    }

    void OnDestroy()
    {
        taxis.Remove(this);
    }

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        base.OnInteract(newState, playerID);
        // Only the player who interacted builds and sees the menu.
        if (GameManager.instance.networkPlayer.netId == playerID)
        {
            // The held object is remembered now so that it can be moved after the teleport.
            carryObject = null;
            if (GameManager.instance.networkPlayer && GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>().objectHeld)
                carryObject = GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>().objectHeld;

            SoundManager.instance.PlaySound(SoundType.Taxi, Vector3.zero);

            this.Clear(UIManager.instance.taxiContent);
            foreach (Taxi t in taxis)
            {
                if (t != this)
                {
                    if (t.destinationTransform)
                    {
                        GameObject o = Instantiate(UIManager.instance.taxiUIObject, UIManager.instance.taxiContent);
                        o.GetComponent<UIContent>().nameText.text = LocalizationManager.instance.GetLocalizedTextWithKey("Taxi_" + t.destinationName);
                        float distance = Vector3.Distance(GameManager.instance.networkPlayer.transform.position, t.destinationTransform.position);
                        // The price is a tenth of the distance from the player to the destination,
                        // kept between 15 and 100. A distance of 80 gives 8, raised to 15; 500
                        // gives 50; 2000 gives 200, capped at 100.
                        float payout = Mathf.Clamp(distance * 0.1f, 15f, 100f);
                        // The label drops the fraction, but the charge uses the exact value, so a
                        // price of 47.6 shows as $47 and costs 47.6.
                        o.GetComponent<UIContent>().descriptionText.text = "$" + ((int)payout).ToString();

                        // t from foreach and payout declared inside the loop are both new on each
                        // iteration, so each button keeps its own destination and price.
                        o.GetComponent<UIContent>().onClickEvent.AddListener(() => this.OnTeleport(t, payout));
                    }
                }
            }
            UIManager.instance.taxiPanel.SetActive(true);
            GameManager.instance.OnCursorState(false);
        }
    }

    /// <summary>
    /// Compares and deducts the exact float payout. When cash is short, the notification shows the
    /// unrounded price followed by $.
    /// </summary>
    public void OnTeleport(Taxi t, float payout)
    {
        if (GameManager.instance.myCash >= payout)
        {
            GameManager.instance.networkPlayer.OnAddCashToMe(-payout);
            StartCoroutine(OnTeleportAction(t));
        }
        else
        {
            NotificationController.instance.SendNotification(
                LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThisHeader"),
                string.Format(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThis"), (payout + "$")));
        }
    }

    IEnumerator OnTeleportAction(Taxi t)
    {
        UIManager.instance.taxiPanel.SetActive(false);
        GameManager.instance.OnCursorState(true);
        ScreenFader.instance.Fade(1.25f);

        GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>().ResetPickUp(true);

        yield return new WaitForSeconds(1f);
        // The CharacterController is disabled while the transform is set, because an enabled
        // controller can override a direct position change.
        GameManager.instance.networkPlayer.GetComponent<CharacterController>().enabled = false;
        GameManager.instance.networkPlayer.transform.position = t.destinationTransform.position;
        // Facing is reset to the world default, not to the destination's rotation.
        GameManager.instance.networkPlayer.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        GameManager.instance.networkPlayer.GetComponent<CharacterController>().enabled = true;

        if (this.carryObject)
        {
            // The carried object is placed 1.5 units above the destination with physics and
            // gravity on, so it falls onto the spot.
            this.carryObject.transform.position = t.destinationTransform.position + Vector3.up * 1.5f;
            if (this.carryObject.GetComponent<Rigidbody>())
            {
                this.carryObject.GetComponent<Rigidbody>().isKinematic = false;
                this.carryObject.GetComponent<Rigidbody>().useGravity = true;
            }
        }
    }

    private void Clear(Transform target)
    {
        List<GameObject> children = new List<GameObject>();
        for (int i = 0; i < target.childCount; i++)
            children.Add(target.GetChild(i).gameObject);

        foreach (GameObject o in children)
            Destroy(o);
    }
}

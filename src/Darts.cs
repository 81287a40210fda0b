/*
 * Runs a darts minigame in which the local player aims darts with the mouse and throws them one at
 * a time. Start saves each dart's scene pose, and Reset returns a dart to that pose. OnGameStarted
 * and the paid repeat path both reset all darts and place the first one in front of the camera.
 * The index field tracks the dart being aimed and becomes -1 once all are thrown, which switches
 * Update into the repeat state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

[System.Serializable]
public partial class DartData
{
    public Rigidbody rb;
    /// <summary>
    /// Makes the body kinematic, then restores the pose captured in Darts.Start; the collider state
    /// is left as it is.
    /// </summary>
    public void Reset()
    {
        rb.isKinematic = true;
        rb.transform.position = basePos;
        rb.transform.rotation = baseRot;
    }
}

public class Darts : Minigame
{
    public float speed = 1f;
    public float throwForce = 10f;

    public static Darts instance;

    /// <summary>
    /// Index of the dart being aimed; -1 means every dart has been thrown, and the next click asks
    /// for payment to repeat.
    /// </summary>
    int index = 0;
    public DartData[] darts;
    void Start()
    {
        instance = this;
        // Every dart starts frozen with its collider off, and its scene pose is stored as its
        // reset pose.
        foreach (var d in darts)
        {
            d.rb.GetComponent<Collider>().enabled = false;
            d.rb.isKinematic = true;
            d.basePos = d.rb.transform.position;
            d.baseRot = d.rb.transform.rotation;
        }
    }
    public override void OnPlayerJoin(NetworkInstanceId id)
    {
        base.OnPlayerJoin(id);
    }
    public override void OnPlayerExit(NetworkInstanceId id)
    {
        base.OnPlayerExit(id);
    }
    public override void OnGameStarted()
    {
        base.OnGameStarted();
        foreach (var d in darts)
        {
            d.Reset();
        }
        index = 0;
        // Only the first dart gets a collider and is moved one unit in front of the camera, ready
        // to aim.
        darts[index].rb.GetComponent<Collider>().enabled = true;
        darts[index].rb.transform.position = cameraObject.transform.position + cameraObject.transform.forward;
    }
    public override void OnGameFinished()
    {
        base.OnGameFinished();
        StopAllCoroutines();
        foreach (var d in darts)
        {
            // A dart with an enabled collider was taken but not stuck, because Dart turns the
            // collider off on a board hit, so it goes back to its start; the others stay where
            // they are, frozen.
            if (d.rb.GetComponent<Collider>().enabled)
            {
                // Re-organize
                d.Reset();
            }
            else
            {
                // Stopped
                d.rb.GetComponent<Collider>().enabled = false;
                d.rb.isKinematic = true;
            }
        }
    }
    IEnumerator GameAwake()
    {
        yield return new WaitForSeconds(1f);
    }

    public override void Update()
    {
        base.Update();
        if (playing)
        {
            if (players.Count > 0)
            {
                GameManager.instance.OnCursorState(true);

                // Zoom changes the field of view by 5 degrees per unit of scroll, clamped to 45 to
                // 90; the sign is flipped so scrolling forward narrows the view.
                float scroll = -Input.GetAxis("Mouse ScrollWheel");
                if (scroll != 0.0f)
                {
                    cameraObject.GetComponent<Camera>().fieldOfView += scroll * 5;
                    cameraObject.GetComponent<Camera>().fieldOfView = Mathf.Clamp(cameraObject.GetComponent<Camera>().fieldOfView, 45f, 90f);
                }

                if (index < 0)
                {
                    if (Input.GetKeyDown(KeyCode.Mouse0))
                    {
                        // Repeat
                        if (GameManager.instance.myCash >= requiredCash)
                        {
                            GameManager.instance.networkPlayer.OnAddCashToMe(-requiredCash);
                            foreach (var d in darts)
                            {
                                d.Reset();
                            }
                            index = 0;
                            darts[index].rb.GetComponent<Collider>().enabled = true;
                            darts[index].rb.transform.position = cameraObject.transform.position + cameraObject.transform.forward;
                        }
                        else
                        {
                            GameManager.instance.networkPlayer.OnMinigamePlayerExit(netId, GameManager.instance.networkPlayer.netId);
                            NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThisHeader"), string.Format(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThis"), requiredCash + "$"));
                        }
                    }
                    // Returning here keeps darts[-1] from being read below.
                    return;
                }

                float mouseX = Input.GetAxis("Mouse X");
                float mouseY = Input.GetAxis("Mouse Y");

                DartData activeDart = darts[index];
                if (activeDart.rb.isKinematic)
                {
                    // While the dart is kinematic it follows mouse movement in world X and Y,
                    // scaled by speed.
                    activeDart.rb.transform.position += new Vector3(mouseX, mouseY, 0f) * Time.fixedDeltaTime * speed;
                    if (Input.GetKeyDown(KeyCode.Mouse0))
                    {
                        // The index advances before the throw so the next dart is placed at once;
                        // past the last dart it becomes -1.
                        index++;
                        if (index >= darts.Length)
                        {
                            index = -1;
                        }
                        else
                        {
                            // Spawn another one
                            darts[index].rb.GetComponent<Collider>().enabled = true;
                            darts[index].rb.transform.position = cameraObject.transform.position + cameraObject.transform.forward;
                        }
                        // Throw
                        activeDart.rb.GetComponent<Collider>().enabled = true;
                        activeDart.rb.isKinematic = false;
                        // The impulse pushes along the dart's local negative X axis.
                        activeDart.rb.AddForce(-activeDart.rb.transform.right * throwForce, ForceMode.Impulse);
                    }
                }

                // Every dart, thrown or not, has its physics position sent each frame.
                foreach (var d in darts)
                {
                    GameManager.instance.networkPlayer.MoveObjectWithSender(d.rb.GetComponent<NetworkIdentity>().netId, d.rb.position, GameManager.instance.networkPlayer.netId);
                }
            }
        }
    }
}

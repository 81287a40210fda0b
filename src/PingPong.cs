/*
 * Runs a two-paddle ping-pong minigame on top of Minigame. The first player in players moves
 * player1 and the other moves player2, each paddle following the mouse on the table. Activate runs
 * a countdown, after which the server launches the ball along dir. The player1 client restarts the
 * round when the ball strays more than 2 units from its start or has been nearly still for over 2
 * seconds in total. Paddle hits handled on the server push the ball back the other way.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;

public partial class PingPong : Minigame
{
    public static PingPong instance;
    public GameObject pingPongPanel;
    public TextMeshProUGUI infoText;
    public Transform ball;
    public Rigidbody player1;
    public Rigidbody player2;
    /// <summary>
    /// Launch and hit direction along world X, flipped after each push so the ball alternates
    /// sides.
    /// </summary>
    Vector3 dir = new Vector3(1f, 0f, 0f);

    float ballResetTime;

    void Start()
    {
        instance = this;
        // Only player1's starting height and the ball's start are stored; both paddles use that
        // height.
        basePosition = player1.transform.position;
        ballPosition = ball.position;
    }
    bool IsPlayer1()
    {
        // The first player to join is player1.
        if (players[0] == GameManager.instance.networkPlayer.netId)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public override void OnPlayerJoin(NetworkInstanceId id)
    {
        base.OnPlayerJoin(id);
        if (id == GameManager.instance.networkPlayer.netId)
        {
            pingPongPanel.SetActive(true);
            infoText.text = "Waiting for other player";
            if (IsPlayer1())
            {
                player1.GetComponent<NetworkIdentity>().AssignClientAuthority(GameManager.instance.networkPlayer.connectionToClient);
            }
            else
            {
                player2.GetComponent<NetworkIdentity>().AssignClientAuthority(GameManager.instance.networkPlayer.connectionToClient);
            }
        }
    }
    public override void OnPlayerExit(NetworkInstanceId id)
    {
        // Which paddle to release is read before base removes the id, since removing it can change
        // who is first.
        bool wasPlayer1 = players.Count > 0 && IsPlayer1();
        base.OnPlayerExit(id);
        if (id == GameManager.instance.networkPlayer.netId)
        {
            pingPongPanel.SetActive(false);
            if (wasPlayer1)
            {
                player1.GetComponent<NetworkIdentity>().RemoveClientAuthority(GameManager.instance.networkPlayer.connectionToClient);
            }
            else
            {
                player2.GetComponent<NetworkIdentity>().RemoveClientAuthority(GameManager.instance.networkPlayer.connectionToClient);
            }
        }
    }
    public override void OnGameStarted()
    {
        base.OnGameStarted();
        GameManager.instance.networkPlayer.ActivatePingPong(netId);
    }
    public override void OnGameFinished()
    {
        base.OnGameFinished();
        StopAllCoroutines();
    }
    public void Activate()
    {
        StartCoroutine(GameAwake());
    }

    IEnumerator GameAwake()
    {
        // The ball and both paddles are frozen and the ball goes back to its start before the
        // countdown.
        ball.GetComponent<Rigidbody>().isKinematic = true;
        ball.position = ballPosition;
        player1.isKinematic = true;
        player2.isKinematic = true;
        // Notify
        {
            infoText.text = "3";
            // Realtime waits keep the countdown at four seconds even if the time scale changes.
            yield return new WaitForSecondsRealtime(1f);

            infoText.text = "2";
            yield return new WaitForSecondsRealtime(1f);

            infoText.text = "1";
            yield return new WaitForSecondsRealtime(1f);

            infoText.text = "START";
            yield return new WaitForSecondsRealtime(1f);
        }
        infoText.text = "";

        // Flip
        if (GameManager.instance.networkPlayer.isServer)
        {
            ball.GetComponent<Rigidbody>().isKinematic = false;
            ball.GetComponent<Rigidbody>().AddForce(dir * 6f, ForceMode.Impulse);
            dir *= -1;
        }
    }
    void FixedUpdate()
    {
        if (playing)
        {
            if (players.Count > 0)
            {
                Vector3 mousePosition = Input.mousePosition;
                // The mouse is projected one unit in front of the minigame camera, then moved to
                // the paddles' height.
                mousePosition.z = 1f;
                Vector3 dest = cameraObject.GetComponent<Camera>().ScreenToWorldPoint(mousePosition);
                dest.y = basePosition.y;
                if (IsPlayer1())
                {
                    player1.transform.position = dest;
                    // The still-ball timer runs only on player1's client, and only on frames where
                    // the ball is free and its squared speed is under 0.0001.
                    if (!ball.GetComponent<Rigidbody>().isKinematic && ball.GetComponent<Rigidbody>().velocity.sqrMagnitude < 0.0001f)
                    {
                        ballResetTime += Time.fixedDeltaTime;
                    }
                    if (Vector3.Distance(ball.position, ballPosition) > 2f || ballResetTime > 2f)
                    {
                        ballResetTime = 0f;
                        GameManager.instance.networkPlayer.ActivatePingPong(netId);
                    }
                }
                else
                {
                    player2.transform.position = dest;
                }
            }
        }
    }

    public void OnCollision()
    {
        if (ball.GetComponent<Rigidbody>().isKinematic)
        {
            return;
        }
        // A hit adds an 11-unit impulse along dir on top of the ball's current velocity, then
        // flips dir.
        ball.GetComponent<Rigidbody>().AddForce(dir * 11f, ForceMode.Impulse);
        dir *= -1;
    }
}

/*
 * Base class for paid minigames with a fixed number of seats, built on Interactable. A local
 * interaction checks for a free seat and requiredCash before asking the network player to join.
 * OnPlayerJoin and OnPlayerExit then maintain the players list, and the server starts the game
 * once requiredPlayer seats are filled. A local player who joins gets the minigame camera, an
 * invisible character and a new cursor state, and any exit finishes the game. Update lets a
 * playing user leave with Escape or Space.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Minigame : Interactable
{
    public GameObject cameraObject;
    public float requiredCash = 10f;
    public int requiredPlayer = 2;

    [HideInInspector]
    public List<NetworkInstanceId> players = new List<NetworkInstanceId>();

    [HideInInspector]
    public bool playing = false;

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        base.OnInteract(newState, playerID);
        // Only the player who interacted runs these checks.
        if (GameManager.instance.networkPlayer.netId == playerID)
        {
            if (players.Count < requiredPlayer)
            {
                if (GameManager.instance.myCash >= requiredCash)
                {
                    // Interact
                    GameManager.instance.networkPlayer.OnMinigameInteract(netId);
                }
                else
                {
                    NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThisHeader"), string.Format(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThis"), requiredCash + "$"));
                }
            }
            else
            {
                // Can't join as new player
                NotificationController.instance.SendNotification("Full", "Can't join");
            }
        }
    }

    public virtual void OnPlayerJoin(NetworkInstanceId id)
    {
        bool isFull = players.Count >= requiredPlayer;
        // Duplicate joins and joins past requiredPlayer are ignored.
        if (players.Contains(id) || isFull)
        {
            return;
        }
        players.Add(id);
        // With requiredPlayer 2, the second join on the server starts the game.
        if (players.Count >= requiredPlayer && GameManager.instance.networkPlayer.isServer)
        {
            OnGameStarted();
        }
        if (id == GameManager.instance.networkPlayer.netId)
        {
            playing = true;
            cameraObject.SetActive(true);
            GameManager.instance.networkPlayer.controllableCharacter.InvisibleState(true);
            GameManager.instance.OnCursorState(false);
        }
    }
    public virtual void OnPlayerExit(NetworkInstanceId id)
    {
        if (!players.Contains(id))
        {
            return;
        }
        players.Remove(id);

        // Any player leaving finishes the game, even if others remain.
        OnGameFinished();

        if (id == GameManager.instance.networkPlayer.netId)
        {
            playing = false;
            GameManager.instance.OnCursorState(true);
        }
    }

    public virtual void OnGameStarted()
    {
        // Starting the game takes requiredCash from the local player's cash if they can afford it;
        // otherwise that player is removed and told the price.
        if (GameManager.instance.myCash >= requiredCash)
        {
            GameManager.instance.networkPlayer.OnAddCashToMe(-requiredCash);
        }
        else
        {
            // That's not supposed to happen but in any case
            GameManager.instance.networkPlayer.OnMinigamePlayerExit(netId, GameManager.instance.networkPlayer.netId);
            NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThisHeader"), string.Format(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThis"), requiredCash + "$"));
        }
    }

    public virtual void OnGameFinished()
    {
        // Hides the minigame camera and makes the local character visible again.
        cameraObject.SetActive(false);
        GameManager.instance.networkPlayer.controllableCharacter.InvisibleState(false);
    }

    public virtual void Update()
    {
        if (playing)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
            {
                // Exit
                GameManager.instance.networkPlayer.OnMinigamePlayerExit(netId, GameManager.instance.networkPlayer.netId);
            }
        }
    }
}

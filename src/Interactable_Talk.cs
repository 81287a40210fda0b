/*
 * NPC chatter. For the local player who interacts, a random localized line appears on a text mesh
 * for 3 seconds, while its parent turns to face that player's camera each frame.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

public class Interactable_Talk : Interactable
{
    static string[] chatMessages = new string[4] { "Talk_HowAreYou", "Talk_Boss", "Talk_WhatAreUDoing", "Talk_Busy"};

    public TextMesh text;

    float lastInteractTime;

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        // Interactions by other players return here and also skip base.OnInteract.
        if (GameManager.instance.networkPlayer.netId != playerID) 
            return;

        if (!canInteractable)
            return;

        // The 3.5 s cooldown outlasts the 3 s display, so bubbles never overlap.
        if (Time.time > lastInteractTime + 3.5f)
        {
            lastInteractTime = Time.time;

            // Random.Range with int bounds excludes the upper bound, giving an index from 0 to 3.
            text.text = LocalizationManager.instance.GetLocalizedTextWithKey(chatMessages[Random.Range(0, chatMessages.Length)]);
            text.gameObject.SetActive(true);
            StartCoroutine(ChatTracking());
        }

        base.OnInteract(newState, playerID);
    }

    IEnumerator ChatTracking()
    {
        float t = 0.0f;
        while (t < 3.0f)
        {
            t += Time.deltaTime;
            text.transform.parent.LookAt(GameManager.instance.networkPlayer.myCamera.transform);
            yield return new WaitForEndOfFrame();
        }
        text.gameObject.SetActive(false);
    }
}

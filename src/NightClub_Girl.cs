/*
 * Charges the local player a fixed cost each time they interact with the club character, and on
 * every third payment starts one of two timed coroutines, depending on whether the player owns a
 * bed. Both coroutines turn off canInteractable while they run and turn it back on at the end.
 * Both also write to the floating TextMesh built in Start. The bed sequence locks player movement,
 * fades the screen, sends the last entered vehicle and the player home, and refills hunger and
 * thirst. It then parks the character in a sleep pose before returning her to the position saved
 * in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityStandardAssets.Characters.FirstPerson;

public class NightClub_Girl : Interactable
{
    /// <summary>
    /// Counts successful payments and is reset to zero only when the bed sequence starts, so after
    /// a third payment without a bed, every further payment shows the no-bed message again.
    /// </summary>
    private int cashThrowCount;

    public float cost = 10f;

    public TextMesh textMesh;

    private void Start()
    {
        // Saved so the bed sequence can put the character back here after her sleep.
        basePos = transform.position;
        baseRot = transform.rotation;
        // The label is created at runtime and parented 1.5 units above the character, so it moves
        // with her.
        textMesh = new GameObject("Text").AddComponent<TextMesh>();
        textMesh.transform.SetParent(transform);
        textMesh.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
        textMesh.transform.localPosition = Vector3.up * 1.5f;
        textMesh.anchor = TextAnchor.MiddleCenter;
        textMesh.characterSize = 0.04f;
        textMesh.fontSize = 35;
    }

    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        // Only the player whose netId matches acts, and only with at least cost cash. With cost 10
        // and 25 cash, two payments succeed and the third is skipped. The base call below runs in
        // every case.
        if (GameManager.instance.networkPlayer.netId == playerID && GameManager.instance.myCash >= cost)
        {
            GameManager.instance.networkPlayer.OnAddCashToMe(-cost);
            EffectManager.instance.GetEffect(EffectType.SpendCash, GameManager.instance.networkPlayer.transform.position + Vector3.up * 0.5f, Quaternion.LookRotation(GameManager.instance.networkPlayer.transform.forward));
            cashThrowCount++;
            if (cashThrowCount >= 3)
            {
                if (!GameManager.instance.playerHasBed)
                {
                    StartCoroutine(NoBed());
                }
                else
                {
                    cashThrowCount = 0;
                    StartCoroutine(Bed());
                }
            }
        }
        base.OnInteract(newState, playerID);
    }

    private IEnumerator NoBed()
    {
        canInteractable = false;
        textMesh.text = LocalizationManager.instance.GetLocalizedTextWithKey("NİghtClub_Girl_NoBed");
        yield return new WaitForSeconds(6f);
        textMesh.text = "";
        canInteractable = true;
    }

    private IEnumerator Bed()
    {
        canInteractable = false;
        // Movement stays off from here until the player has been moved to the spawn point.
        GameManager.instance.networkPlayer.GetComponent<CharacterController>().enabled = false;
        GameManager.instance.networkPlayer.GetComponent<FirstPersonController>().enabled = false;
        Vector3 playerLookDirection = transform.position - GameManager.instance.networkPlayer.transform.position;
        playerLookDirection.y = 0;
        textMesh.text = LocalizationManager.instance.GetLocalizedTextWithKey("NightClub_Girl_HaveSex");
        float t = 0f;
        while (t < 4f)
        {
            t += Time.deltaTime;
            // Reapplied every frame for four seconds to keep the player facing the character; y
            // was zeroed so only the yaw changes.
            GameManager.instance.networkPlayer.transform.rotation = Quaternion.LookRotation(playerLookDirection);
            yield return null;
        }
        textMesh.text = "";
        ScreenFader.instance.Fade(13f);
        yield return new WaitForSeconds(0.5f);
        SoundManager.instance.PlaySound(SoundType.BedSex, transform.position);
        if (VehicleEnter.lastEnteredVehicle)
        {
            BuyVehicle vehicle = VehicleEnter.lastEnteredVehicle;
            if (vehicle.homePositionTransform)
            {
                vehicle.transform.position = vehicle.homePositionTransform.position;
                vehicle.transform.rotation = vehicle.homePositionTransform.rotation;
                if (vehicle.GetComponent<VehicleEnter>())
                {
                    vehicle.GetComponent<VehicleEnter>().TargetPosRotUpdate(vehicle.homePositionTransform.position, vehicle.homePositionTransform.rotation);
                }
            }
        }
        yield return new WaitForSeconds(9f);
        // Player state is restored 9.5 seconds after the fade is started.
        GameManager.instance.hunger = 100f;
        GameManager.instance.thirsty = 100f;
        GameManager.instance.networkPlayer.transform.position = GameManager.instance.playerSpawnPosition.transform.position;
        GameManager.instance.networkPlayer.transform.rotation = Quaternion.Euler(0, 0, 0);
        GameManager.instance.networkPlayer.GetComponent<CharacterController>().enabled = true;
        GameManager.instance.networkPlayer.GetComponent<FirstPersonController>().enabled = true;
        transform.position = GameManager.instance.girlSleepPosition.transform.position;
        transform.rotation = GameManager.instance.girlSleepPosition.transform.rotation;
        GetComponent<Animator>().SetBool("Sleep", true);
        // Interaction stays off for the 100-second sleep, and afterwards the pose saved in Start
        // is restored.
        yield return new WaitForSeconds(100f);
        canInteractable = true;
        transform.position = basePos;
        transform.rotation = baseRot;
        GetComponent<Animator>().SetBool("Sleep", false);
    }
}

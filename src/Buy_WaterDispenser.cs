/*
 * Once bought, each use by the local player plays a drinking sound and raises thirst by 20, capped
 * at 100.
 */
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.Networking;

public class Buy_WaterDispenser : Buy_Object {
	public override void OnBuy(bool fromSave = false) {
		base.OnBuy(false);
		canInteractable = true;
		GetComponent<Outline>().enabled = true;
	}

	public override void OnInteract(bool newState, NetworkInstanceId playerID) {
		base.OnInteract(newState, playerID);
		if (isBuyed) {
			if (GameManager.instance.networkPlayer.netId == playerID) {
				SoundManager.instance.PlaySound(SoundType.Drink, transform.position);
				GameManager.instance.thirsty += 20f;
				// For example, 90 + 20 = 110 is clamped to 100.
				if (GameManager.instance.thirsty > 100f) {
					GameManager.instance.thirsty = 100f;
				}
			}
		}
	}
}

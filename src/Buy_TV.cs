/*
 * Lets a player buy a television and then play online videos on it. Buying makes it interactable,
 * and interacting opens the URL panel for the local player only. A URL entered there goes through
 * OnChangeUrl twice: first with sendOnNetwork true, which hands it to the network player, and then
 * with sendOnNetwork false, which plays or stops the video on this screen.
 */
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.Networking;
using YoutubePlayer;

public class Buy_TV : Buy_Object {
	private void Start() {
		// Keeps the player silent until a video is actually requested.
		GetComponentInChildren<YoutubePlayer.YoutubePlayer>().GetComponent<AudioSource>().enabled = false;
	}

	private float buyTime;
	public override void OnBuy(bool fromSave = false) {
		base.OnBuy(false);
		canInteractable = true;
		GetComponent<Outline>().enabled = true;
		// The purchase time doubles as the start of the interaction cooldown.
		buyTime = Time.time;
	}

	public override void OnInteract(bool newState, NetworkInstanceId playerID) {
		base.OnInteract(newState, playerID);

		// The 0.5 s gap after buying or after the last opening stops one interaction from also
		// opening the panel.
		if (isBuyed && Time.time > buyTime + 0.5f) {
			buyTime = Time.time;
			// Only the player who interacted gets the panel and a free cursor.
			if (GameManager.instance.networkPlayer.netId == playerID) {
				UIManager.instance.currentTv = this;
				UIManager.instance.tvPanel.SetActive(true);
				GameManager.instance.OnCursorState(false);
			}
		}
	}

	public async void OnChangeUrl(string url, bool sendOnNetwork) {
		// Any text longer than five characters is treated as a video address to play; shorter
		// text, including an empty string, stops playback instead.
		if (url.Length > 5) {
			if (GetComponentInChildren<YoutubePlayer.YoutubePlayer>()) {
				if (sendOnNetwork) {
					GameManager.instance.networkPlayer.OnTvUrlChanged(netId, url);
				}
				else {
					GetComponentInChildren<YoutubePlayer.YoutubePlayer>().GetComponent<AudioSource>().enabled = true;
					GetComponentInChildren<YoutubePlayer.YoutubePlayer>().GetComponent<MeshRenderer>().enabled = true;

					if (GetComponentInChildren<YoutubePlayer.YoutubePlayer>().secondVidePlayer) {
						GetComponentInChildren<YoutubePlayer.YoutubePlayer>().secondVidePlayer.GetComponent<AudioSource>().enabled = true;
						GetComponentInChildren<YoutubePlayer.YoutubePlayer>().secondVidePlayer.GetComponent<MeshRenderer>().enabled = true;

						// The second screen is switched on only when its own purchasable owner has
						// been bought.
						if (GetComponentInChildren<YoutubePlayer.YoutubePlayer>().secondVidePlayer.GetComponentInParent<Buy_Object>().isBuyed) {
							GetComponentInChildren<YoutubePlayer.YoutubePlayer>().secondVidePlayer.gameObject.SetActive(true);
						}
					}

					await GetComponentInChildren<YoutubePlayer.YoutubePlayer>().PlayVideoAsync(url);
				}
			}
		}
		else {
			if (sendOnNetwork) {
				GameManager.instance.networkPlayer.OnTvUrlChanged(netId, url);
			}
			else {
				GetComponentInChildren<UnityEngine.Video.VideoPlayer>().Stop();

				if (GetComponentInChildren<YoutubePlayer.YoutubePlayer>().secondVidePlayer) {
					GetComponentInChildren<YoutubePlayer.YoutubePlayer>().secondVidePlayer.Stop();
				}

				UIManager.instance.CloseUrlPanel();
			}
		}
	}
}

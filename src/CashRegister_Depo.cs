/*
 * Lets a player fill a stock counter with up to 10 goods and then buy them as one bag. Each added
 * item is a local copy without physics or networking, placed in a cycling slot, and its price is
 * added to a running total. Paying charges the server player, spawns a networked bag holding
 * hidden copies of the goods, and clears the counter on every peer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class CashRegister_Depo : Interactable {
	public static CashRegister_Depo instance;
	public GameObject bagObject;
	public GameObject sodaObject;
	public GameObject snackObject;
	public GameObject iceCreamObject;
	public GameObject sardineObject;

	private float sodaPrice = 1f;
	private float iceCreamPrice = 4f;
	private float snackPrice = 2f;
	private float sardinePrice = 8f;
	private int index;

	private List<GameObject> list = new List<GameObject>();
	public Transform[] positionsOnRegister;
	public Transform bagPositionTransform;
	public TextMesh costText;
	private float cost;

	private void Awake() {
		instance = this;
		// The counter stays unusable until the first item is added.
		canInteractable = false;
	}

	public override void OnInteract(bool newState, NetworkInstanceId playerID) {
		if (GameManager.instance.myCash >= cost) {
			if (list.Count > 0) {
				// All peers with enough cash clear the counter, but only the server charges and
				// spawns the bag. With an empty list nothing happens.
				if (isServer) {
					GameManager.instance.networkPlayer.OnAddCashToMe(-cost);
					BuyItems();
				}

				ResetRegister();
			}
		}
		else {
			NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThisHeader"), string.Format(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_YouNeedXToDoThis"), cost + "$"));
			// When cash is short, the basket is thrown away as well as the warning being shown.
			ResetRegister();
		}

		base.OnInteract(newState, playerID);
	}

	private string RemoveCopy(string text) {
		// Instantiated copies carry a "(Clone)" suffix; removing it lets the name match the
		// prefab.
		return text.Replace("(Clone)", "");
	}

	private void BuyItems() {
		GameObject bag = Instantiate(bagObject, bagPositionTransform.position, bagPositionTransform.rotation);
		NetworkServer.Spawn(bag);

		foreach (var item in list) {
			GameObject obj;

			// Any name that matches none of the first three prefabs becomes a sardine.
			if (RemoveCopy(item.name) == sodaObject.name) {
				obj = Instantiate(sodaObject, bag.transform);
			}
			else if (RemoveCopy(item.name) == snackObject.name) {
				obj = Instantiate(snackObject, bag.transform);
			}
			else if (RemoveCopy(item.name) == iceCreamObject.name) {
				obj = Instantiate(iceCreamObject, bag.transform);
			}
			else {
				obj = Instantiate(sardineObject, bag.transform);
			}

			obj.transform.localPosition = Vector3.zero;
			// The goods sit hidden at the bag's origin as triggers. They cannot attach to boxes
			// and are untagged so Box logic ignores them.
			obj.GetComponent<Collider>().isTrigger = true;
			obj.GetComponent<MeshRenderer>().enabled = false;
			obj.GetComponent<Carriable>().canCarriableWithBox = false;
			obj.tag = "Untagged";
			NetworkServer.Spawn(obj);
		}
	}

	private void ResetRegister() {
		cost = 0f;
		index = 0;
		// Only the local display copies are destroyed; goods already spawned into a bag are
		// separate objects.
		foreach (var item in list) {
			Destroy(item);
		}

		list = new List<GameObject>();
		costText.text = "Thank You";
		GetComponent<Outline>().enabled = false;
		canInteractable = false;
	}

	public void OnItemAdd(int index) {
		GameManager.instance.networkPlayer.SpawnOnCashRegisterDepo(index);
	}

	public float GetCost() {
		if (index == 0) {
			return sodaPrice;
		}
		else if (index == 1) {
			return snackPrice;
		}
		else if (index == 2) {
			return iceCreamPrice;
		}

		return sardinePrice;
	}

	public void SpawnItemOnRegister(int itemIndex) {
		// Ten items is the hard cap; further adds only show a notice.
		if (list.Count >= 10) {
			NotificationController.instance.SendNotification("Maximum", "Reached Maximum Limit");
			return;
		}

		GameObject obj;
		if (itemIndex == 0) {
			// Item indices map 0 soda, 1 snack, 2 ice cream; any other value means sardine.
			obj = Instantiate(sodaObject);
			cost += sodaPrice;
		}
		else if (itemIndex == 1) {
			obj = Instantiate(snackObject);
			cost += snackPrice;
		}
		else if (itemIndex == 2) {
			obj = Instantiate(iceCreamObject);
			cost += iceCreamPrice;
		}
		else {
			obj = Instantiate(sardineObject);
			cost += sardinePrice;
		}

		list.Add(obj);

		// Removing these components makes the copy a purely local prop that neither simulates
		// physics nor syncs over the network.
		Destroy(obj.GetComponent<Carriable>());
		Destroy(obj.GetComponent<NetworkIdentity>());
		Destroy(obj.GetComponent<Rigidbody>());

		obj.tag = "Untagged";
		obj.transform.position = positionsOnRegister[index].position;
		obj.transform.rotation = Quaternion.identity;

		index++;
		// Slots wrap around: with 4 positions, the fifth item goes back to slot 0.
		if (index >= positionsOnRegister.Length) {
			index = 0;
		}

		CalculateCost();
	}

	private void CalculateCost() {
		costText.text = cost + "$";
		// Both the outline and interaction are on exactly when at least one item is on the
		// counter.
		GetComponent<Outline>().enabled = list.Count > 0;
		canInteractable = list.Count > 0;
	}
}

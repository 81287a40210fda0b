/*
 * Seats a customer at a chair to wait for coffee, then stands them up, lets them walk again and
 * removes this component. Awake starts AwakeCoroutine, which waits for curChair to be assigned.
 * FixedUpdate counts down a patience timer that can turn the customer angry. Serving, interacting,
 * timing out and failing to find a chair all end in OnGetCoffee, the one exit path. That path
 * frees the chair and waits for the customer's throwed or angry flag before restoring movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Customer_WantCoffee : Interactable
{
	[HideInInspector]
	public Buy_Chair curChair;

	/// <summary>
	/// Grows in FixedUpdate from Awake onward and is reset to zero by the timeout and by
	/// OnGetCoffee.
	/// </summary>
	private float timeSinceSit;

	private Customer customer;

	private void Awake()
	{
		customer = GetComponent<Customer>();
		StartCoroutine(AwakeCoroutine());
	}

	private void FixedUpdate()
	{
		timeSinceSit += Time.fixedDeltaTime;
		// After 40 seconds the customer turns angry; Random.Range(0, 10) yields 0–9, so only 7, 8
		// or 9 (3 in 10) cost reputation.
		if (timeSinceSit > 40f)
		{
			timeSinceSit = 0f;
			customer.angry = true;
			if (Random.Range(0, 10) > 6)
			{
				GameManager.instance.networkPlayer.OnReputationAdd(-1);
				NotificationController.instance.SendNotification("Angry Customer", "Customers want coffee");
			}
			GameManager.instance.networkPlayer.AnimationUpdateBoolForCustomer(GetComponent<Customer>().netId, "Angry", true);
			StartCoroutine(OnGetCoffee());
		}
	}

	/// <summary>
	/// Polls once per frame for curChair; once more than 3 seconds pass without one, the customer
	/// leaves through OnGetCoffee.
	/// </summary>
	private IEnumerator AwakeCoroutine()
	{
		float waitedTime = 0f;
		while (true)
		{
			if (curChair)
			{
				// A chair more than 5 units away is not used, so the customer leaves rather than
				// being moved across the scene.
				if (Vector3.Distance(curChair.transform.position, transform.position) > 5f)
				{
					StartCoroutine(OnGetCoffee());
					yield break;
				}
				curChair.wantCoffee = this;
				interactInfo = "WantCoffee";
				// Customer and NavMeshAgent are turned off so nothing moves the customer away from
				// the seat set below, while the outline and collider make it interactable.
				GetComponent<Customer>().enabled = false;
				GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
				GetComponent<Outline>().enabled = true;
				GetComponent<CapsuleCollider>().enabled = true;
				GameManager.instance.networkPlayer.AnimationUpdateBoolForCustomer(GetComponent<Customer>().netId, "Sit", true);
				transform.position = curChair.transform.position + Vector3.up * 0.5f;
				transform.rotation = curChair.transform.rotation;
				GameManager.instance.networkPlayer.AnimationUpdateBoolForCustomer(GetComponent<Customer>().netId, "Angry", false);
				yield break;
			}
			waitedTime += Time.deltaTime;
			if (waitedTime > 3f)
			{
				break;
			}
			yield return null;
		}
		StartCoroutine(OnGetCoffee());
	}

	public void DoInteract()
	{
		GameManager.instance.networkPlayer.OnAddCash(5f);
		StartCoroutine(OnGetCoffee());
	}

	public override void OnInteract(bool newState, NetworkInstanceId playerID)
	{
		base.OnInteract(newState, playerID);
		if (!GetComponent<Animator>().enabled)
		{
			return;
		}
		// Only the local player whose netId matches and whose active item index is 7 is handled:
		// the item is unequipped, 1–3 cash is added and the server is told via
		// OnCustomerGetCoffee.
		if (GameManager.instance.networkPlayer.netId == playerID && GameManager.instance.networkPlayer.GetComponent<Equipment>().activeItemIndex == 7)
		{
			GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(-1);
			GameManager.instance.networkPlayer.OnAddCashToMe(Random.Range(1f, 3f));
			GameManager.instance.networkPlayer.OnCustomerGetCoffee(netId);
		}
	}

	private IEnumerator OnGetCoffee()
	{
		timeSinceSit = 0f;
		// The hand coffee object is shown only when the customer was served, not after the anger
		// timeout.
		if (GetComponent<Customer>().handCoffeeObject && !customer.angry)
		{
			GetComponent<Customer>().handCoffeeObject.SetActive(true);
		}
		if (curChair)
		{
			curChair.wantCoffee = null;
		}
		canInteractable = false;
		GetComponent<Outline>().enabled = false;
		GetComponent<CapsuleCollider>().enabled = false;
		GameManager.instance.networkPlayer.AnimationUpdateBoolForCustomer(GetComponent<Customer>().netId, "Sit", false);
		// After a timeout angry is already true, so this wait ends at once; otherwise the customer
		// stays until throwed is set.
		yield return new WaitUntil(() => customer.throwed || customer.angry);
		if (GetComponent<Customer>().handCoffeeObject)
		{
			GetComponent<Customer>().handCoffeeObject.SetActive(false);
		}
		yield return new WaitForSeconds(2f);
		if (curChair)
		{
			curChair.havePlayer = false;
		}
		GetComponent<Customer>().enabled = true;
		GetComponent<Customer>().OnExitFromChair();
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
		// Destroys only this component, so the customer GameObject keeps walking under its
		// re-enabled Customer script.
		Object.Destroy(this);
	}
}

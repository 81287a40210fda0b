/*
 * Seats a restaurant customer, picks the dish they want and tracks whether it arrives. Start
 * registers the customer in a static list, informs RestaurantManager and places them at curChair.
 * On the server, FixedUpdate runs a patience timeout and a once-per-second food check. Leaving has
 * two phases, OnPreGetFood and OnAfterGetFood. OnGetFood requests each phase through the network
 * player, with a delay between them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Customer_WantFood : Interactable
{
	/// <summary>
	/// Live customers: added in Start, removed in OnDestroy, scanned by Get.
	/// </summary>
	public static List<Customer_WantFood> customer_WantFoods = new List<Customer_WantFood>();

	[HideInInspector]
	public Buy_RestaurantChair curChair;

	[HideInInspector]
	public MicrowaveFood microwaveFood;

	[HideInInspector]
	public bool foodSet;

	private float timeSinceSit;

	public Recipe wantedFood;

	private float lastCheckTime;

	private Customer customer;

	public bool eated;

	/// <summary>
	/// Returns the first customer, in registration order, that has microwaveFood assigned, or null
	/// if none has.
	/// </summary>
	public static Customer_WantFood Get()
	{
		foreach (Customer_WantFood customer_WantFood in customer_WantFoods)
		{
			if (customer_WantFood.microwaveFood)
			{
				return customer_WantFood;
			}
		}
		return null;
	}

	private void Start()
	{
		customer = GetComponent<Customer>();
		customer.throwed = true;
		customer_WantFoods.Add(this);
		RestaurantManager.instance.OnCustomerSpawned(this);
		// Defaults to the first recipe; only with an active chef is it replaced by a random
		// active, unlocked one. With A active, B locked and C active, the list is [A, C] and
		// Random.Range(0, 2) picks index 0 or 1.
		wantedFood = RestaurantManager.instance.recipes[0];
		if (RestaurantManager.instance.IsChefActive())
		{
			List<Recipe> list = new List<Recipe>();
			foreach (Recipe recipe in RestaurantManager.instance.recipes)
			{
				if (recipe.active && !recipe.locked)
				{
					list.Add(recipe);
				}
			}
			if (list.Count > 0)
			{
				wantedFood = list[Random.Range(0, list.Count)];
			}
		}
		interactInfo = "WantFood_" + wantedFood.name;
		GetComponent<Customer>().enabled = false;
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
		GetComponent<Outline>().enabled = true;
		GetComponent<CapsuleCollider>().enabled = true;
		GameManager.instance.networkPlayer.AnimationUpdateBoolForCustomer(GetComponent<Customer>().netId, "Sit", true);
		// curChair is dereferenced without a check, so it must be set before Start runs.
		transform.position = curChair.transform.position + Vector3.up * 0.25f;
		transform.rotation = curChair.transform.rotation;
		RestaurantManager.instance.OnCustomerSit(this);
		// With no active recipe there is nothing to order, so the customer leaves at once.
		if (!RestaurantManager.instance.IsAnyRecipeActive())
		{
			Leave();
		}
	}

	private void OnDestroy()
	{
		if (customer_WantFoods.Contains(this))
		{
			customer_WantFoods.Remove(this);
		}
		if (curChair)
		{
			curChair.customer = null;
		}
	}

	private void FixedUpdate()
	{
		// Only the server runs the timers, so anger and reputation changes happen once.
		if (GameManager.instance && GameManager.instance.networkPlayer && GameManager.instance.networkPlayer.isServer)
		{
			timeSinceSit += Time.fixedDeltaTime;
			// After 150 seconds the customer turns angry; only 8 or 9 from Random.Range(0, 10), 2
			// in 10, costs reputation.
			if (timeSinceSit > 150f)
			{
				timeSinceSit = 0f;
				customer.angry = true;
				if (Random.Range(0, 10) > 7)
				{
					GameManager.instance.networkPlayer.OnReputationAdd(-1);
					NotificationController.instance.SendNotification("Angry Customer", "Customers want food..");
				}
				StartCoroutine(OnGetFood());
			}
			else if (!eated && Time.time > lastCheckTime + 1f)
			{
				lastCheckTime = Time.time;
				// foodSet latches once microwaveFood appears. If the food later vanishes before
				// eated is set, the customer becomes angry. The angry guard stops a second
				// OnGetFood.
				if (foodSet)
				{
					if (!microwaveFood && !customer.angry)
					{
						timeSinceSit = 0f;
						customer.angry = true;
						if (Random.Range(0, 10) > 7)
						{
							GameManager.instance.networkPlayer.OnReputationAdd(-1);
							NotificationController.instance.SendNotification("Angry Customer", "Do not eat customers food..");
						}
						StartCoroutine(OnGetFood());
					}
				}
				else if (microwaveFood)
				{
					foodSet = true;
				}
			}
		}
	}

	public void DoInteract(string getFoodName)
	{
		// Pays wantedFood.cost, falling back to 5. A wrong dish is still paid 2 times in 10,
		// otherwise a localized complaint is shown.
		int price = 5;
		if (wantedFood != null)
		{
			price = wantedFood.cost;
		}
		if (wantedFood.name == getFoodName || Random.Range(0, 10) > 7)
		{
			GameManager.instance.networkPlayer.OnAddCash(price);
		}
		else
		{
			NotificationController.instance.SendNotification("Restaurant", LocalizationManager.instance.GetLocalizedTextWithKey("Restaurant_IDontWantThis"));
		}
		StartCoroutine(OnGetFood());
	}

	public override void OnInteract(bool newState, NetworkInstanceId playerID)
	{
		base.OnInteract(newState, playerID);
	}

	public void Leave()
	{
		// Stopping coroutines first prevents an earlier OnGetFood from running alongside the new
		// one.
		StopAllCoroutines();
		StartCoroutine(OnGetFood());
	}

	public void OnPreGetFood()
	{
		// Setting eated stops FixedUpdate's food check while the customer is leaving.
		eated = true;
		timeSinceSit = 0f;
		canInteractable = false;
		GetComponent<Outline>().enabled = false;
		GetComponent<CapsuleCollider>().enabled = false;
		GetComponentInChildren<Animator>().SetBool("Sit", false);
	}

	/// <summary>
	/// Restores movement, frees the chair, despawns the served food over the network and removes
	/// this component.
	/// </summary>
	public void OnAfterGetFood()
	{
		GetComponent<Customer>().enabled = true;
		GetComponent<Customer>().OnExitFromChairRestaurant();
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
		GetComponentInChildren<Animator>().Play("Idle");
		if (curChair)
		{
			curChair.customer = null;
		}
		if (microwaveFood)
		{
			GameManager.instance.networkPlayer.DestroyNetworkObject(microwaveFood.GetComponent<NetworkIdentity>().netId);
		}
		Object.Destroy(this);
	}

	private IEnumerator OnGetFood()
	{
		GameManager.instance.networkPlayer.OnPreGetFoodForCustomer_WantFood(netId);
		// The two waits give 4–11 seconds between the pre and after phases.
		yield return new WaitForSeconds(Random.Range(3f, 10f));
		yield return new WaitForSeconds(1f);
		GameManager.instance.networkPlayer.OnAfterGetFoodForCustomer_WantFood(netId);
	}
}

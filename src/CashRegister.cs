/*
 * Handles the checkout counter. The server totals the current customer's items after any discount,
 * removes them, and credits the earnings and market statistics. When the bodyguard object is
 * active, the host checks customers out automatically every frame. Any player gets a thank-you
 * sound when a customer is within 6 units.
 */
using UnityEngine;
using UnityEngine.Networking;

public class CashRegister : Interactable {
	public static CashRegister instance;
	public TextMesh text;
	public Customer curCustomer;
	public ControllableCharacter attachedCharacter;
	public bool isUnlocked;

    private float lastCashRegisterTriggerTime;

	private void Awake() {
		instance = this;
		curCustomer = null;
	}

	private bool IsCustomerAround(){
		float range = 6f;
		// It scans every Customer in the scene and returns on the first one within the range.
		Customer[] curCustomers = FindObjectsOfType<Customer>();
		for (int i = 0; i < curCustomers.Length; i++)
		{
			if(Vector3.Distance(transform.position,curCustomers[i].transform.position) <= range){
				return true;
			}
		}

		return false;
	}

	private void Update() {
		// This runs only on the host, only with a waiting customer and only while the bodyguard
		// object is active. The bodyguard animation fires at most once every 2 seconds.
		if(GameManager.instance && GameManager.instance.networkPlayer && GameManager.instance.networkPlayer.isServer && curCustomer && GameManager.instance.marketBodyguardObject.activeSelf){
			OnInteract(true,GameManager.instance.networkPlayer.netId);
			if(Time.time > lastCashRegisterTriggerTime+2f){
				lastCashRegisterTriggerTime = Time.time;
				GameManager.instance.marketBodyguardObject.GetComponent<Animator>().SetTrigger("Active");
			}
		}
	}

	public override void OnInteract(bool newState, NetworkInstanceId playerID) {
		// The sound is local feedback only and does not depend on whether a sale happens.
		if(GameManager.instance.networkPlayer.netId == playerID && !GameManager.instance.marketBodyguardObject.activeSelf && IsCustomerAround()){
			SoundManager.instance.PlaySound(SoundType.ThankYou,transform.position);
		}
		if (isServer && curCustomer) {
			float totalCost = 0f;
			float totalProfit = 0f;

			foreach (var item in curCustomer.buyObjects) {
				float cost = item.Value;

				if (DiscountManager.curDiscount > 0) {
					// For example, a 10 item at a 20% discount costs 10 − 2 = 8.
					float discountCost = cost - (cost * DiscountManager.curDiscount / 100f);
					
					totalProfit += discountCost;

					cost = discountCost;
				}
				else {
					totalProfit += cost;
				}

				totalCost += cost;
				GameManager.instance.networkPlayer.DestroyGameObject(item.Key);
			}

			// An empty basket adds no cash and broadcasts no market data, but the customer is
			// still released below.
			if (totalCost != 0f) {
				GameManager.instance.totalProfitAmount += totalProfit;
				GameManager.instance.totalEarnAmount += totalCost;

				GameManager.instance.networkPlayer.SendMarketDataToEveryone();
				GameManager.instance.networkPlayer.OnAddCash(totalCost);
			}

			curCustomer.isInMarket = false;
			// The customer's event is invoked only after isInMarket is cleared, so whatever it
			// triggers sees the customer as gone.
			curCustomer.currentUnityEvent.Invoke();
			curCustomer = null;
			text.text = "";

			// The stat counts every checkout, including ones with a zero total.
			AchievementManager.instance.AddStat("stat_itemSellCount");
		}
		base.OnInteract(newState, playerID);
	}
}

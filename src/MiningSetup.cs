/*
 * Buyable crypto mining rig. After purchase, the server restores the coin saved for this position,
 * or the first listed coin, and starts Mine. Mine repeatedly waits a coin-dependent real-time
 * interval, then calls BuyCrypto on the computer panel for that coin. heat is a SyncVar whose hook
 * starts smoke at 50, fire plus a notification at 80, and sells the rig at 100. The interacting
 * local player gets a panel listing every coin, and picking one sends the choice through the
 * network player and closes the panel.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

public class MiningSetup : Buy_Object
{
	public static MiningSetup instance;

	[HideInInspector]
	public Crypto crypto;

	[SyncVar(hook = "OnHeatChanged")]
    public float heat;
	/// <summary>
	/// Setter for heat that also marks it dirty for network sync.
	/// </summary>
	public float Networkheat
	{
		get { return heat; }
		set
		{
			// With a local client on the server, the hook runs here directly so the host's view
			// reacts at once. The guard stops the hook from re-entering this setter.
			if (NetworkServer.localClientActive && !syncVarHookGuard) { syncVarHookGuard = true; OnHeatChanged(value); syncVarHookGuard = false; }
			// Dirty bit 1u identifies heat among this class's sync variables.
			SetSyncVar(value, ref heat, 1u);
		}
	}

	public ParticleSystem smokeParticle;
	public ParticleSystem fireParticle;

	public Material mat;

	public override void Awake()
	{
		base.Awake();

		instance = this;
	}

	void OnHeatChanged(float newHeat)
	{
		// The server's value is stored by the setter after this hook; a client stores it here.
		if (!isServer)
			heat = newHeat;
		// Below 50 both effects are stopped. From 50 up they are only started, never stopped,
		// until heat drops back below 50.
		if (newHeat < 50)
		{
			if (smokeParticle && smokeParticle.isPlaying)
				smokeParticle.Stop();

			if (fireParticle && fireParticle.isPlaying)
				fireParticle.Stop();
		}
		else
		{
			if (newHeat >= 50 && smokeParticle && !smokeParticle.isPlaying)
			{
				smokeParticle.Play();
			}

			// Because of the isPlaying check, the notification goes out once each time the fire
			// starts, not on every heat change.
			if (newHeat >= 80 && fireParticle && !fireParticle.isPlaying)
			{
				fireParticle.Play();

				NotificationController.instance.SendNotification("Mining Setup Is On Fire", "Urgent!!");
			}

			// Only the instance whose local player is the server issues the sell command.
			if (newHeat >= 100 && GameManager.instance.networkPlayer.isServer)
			{
				GameManager.instance.networkPlayer.CallCmdOnSellBuyObject(netId);
			}
		}
	}

	public override void OnBuy(bool fromSave = false)
	{
		base.OnBuy(fromSave);

		// The outline and interaction are enabled only once the rig is bought.
		GetComponent<Outline>().enabled = true;
		canInteractable = true;

		// The saved flag sends the mail only once, and a rig restored from a save never sends it.
		if (!fromSave && !BayatGames.SaveGameFree.SaveGame.Exists("CryptoMachineMail"))
        {
			BayatGames.SaveGameFree.SaveGame.Save("CryptoMachineMail", true);

			GameManager.instance.AddMail("Mail_CryptoMachineHeader", "Mail_CryptoMachine");
		}

		if (isServer)
		{
            // The save key is built from the rig's position, so rigs at the same position share
            // one saved choice.
            if (BayatGames.SaveGameFree.SaveGame.Exists("MiningSetup_" + GameManager.Vector3ToString(transform.position)))
            {
                // "Puppy Coin" is the fallback name passed to Load.
                string crtypo = BayatGames.SaveGameFree.SaveGame.Load<string>("MiningSetup_" + GameManager.Vector3ToString(transform.position), "Puppy Coin");

                // If no coin matches the saved name, crypto keeps its current value and Mine
                // waits.
                foreach (var item in UIManager.instance.computerPanelComponent.cryptos)
                {
                    if (item.name == crtypo)
                    {
                        crypto = item;
                        break;
                    }
                }
            }
            else
            {
                crypto = UIManager.instance.computerPanelComponent.cryptos[0];
            }

			StartCoroutine(Mine());
			StartCoroutine(Heating());
		}
	}

	public IEnumerator Mine()
	{
		while (true)
		{
			if(crypto != null)
            {
				// For example, amount 0.5 gives 12.5 s, and amount 0.1 gives 2.5, which is raised
				// to the 4 s minimum.
				float time = Mathf.Max(crypto.amount * 25, 4);
				// Real time, so the wait ignores Time.timeScale.
				yield return new WaitForSecondsRealtime(time);

				UIManager.instance.computerPanelComponent.BuyCrypto(crypto, false, false);
			}

			// Yielding each pass keeps the loop from blocking the frame while crypto is null.
			yield return new WaitForEndOfFrame();
		}
	}

	IEnumerator Heating()
	{
		while (true)
		{
			yield return new WaitForSecondsRealtime(5);
		}
	}
	public override void OnInteract(bool newState, NetworkInstanceId playerID)
	{
		base.OnInteract(newState, playerID);

		// Before purchase, base handling runs but no coin panel opens.
		if (isBuyed)
		{
			if (GameManager.instance.networkPlayer.netId == playerID)
			{
				// Old entries are removed before the list is rebuilt for every coin.
				Clear(UIManager.instance.selectableCryptoContent);

				foreach (var item in UIManager.instance.computerPanelComponent.cryptos)
				{
					GameObject uiObject = Instantiate(UIManager.instance.selectableCryptoUIObject, UIManager.instance.selectableCryptoContent);

					uiObject.GetComponent<UIContent>().nameText.text = item.name;
					uiObject.GetComponent<UIContent>().descriptionText.text = "$" + item.amount.ToString();
					// The display truncates to whole seconds, e.g. amount 0.5 shows 12 while Mine
					// waits 12.5.
					uiObject.GetComponent<UIContent>().secondDescriptionText.text = string.Format("Time to mine: {0} sec", Mathf.Max((int)(item.amount * 25), 4));

					// Each foreach iteration has its own item variable, so every button selects
					// its own coin.
					uiObject.GetComponent<UIContent>().onClickEvent.AddListener(delegate { Select(item); });

					// Marks the currently selected coin.
					if (crypto == item)
					{
						uiObject.GetComponent<UIContent>().image.enabled = true;
					}
				}

				UIManager.instance.cryptoHeatingText.text = "Heat: " + (int)heat;

				UIManager.instance.selectableCryptoPanel.SetActive(true);
				GameManager.instance.OnCursorState(false);
			}
		}
	}

	void Select(Crypto c)
	{
		GameManager.instance.networkPlayer.CallCmdSelectMining(c.name);
		UIManager.instance.selectableCryptoPanel.SetActive(false);
		GameManager.instance.OnCursorState(true);
	}

	void Clear(Transform target)
	{
		// Children are collected first, then destroyed in a separate pass.
		System.Collections.Generic.List<GameObject> tmp = new System.Collections.Generic.List<GameObject>();

		for (int i = 0; i < target.childCount; i++)
		{
			tmp.Add(target.GetChild(i).gameObject);
		}

		foreach (var item in tmp)
		{
			Destroy(item);
		}
	}
}

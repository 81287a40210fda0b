/*
 * A networked character that either a connected player drives or that works as a hired worker
 * steered by the server. Player-owned copies report their control state and watch for lost
 * connections. For bought, uncontrolled copies without a NetworkPlayer, the server's Update
 * enables the agent and CheckTasksForAi picks at most one job per check, sets isDoingTask and
 * doingWhat, and calls MoveTo with a callback that performs the job. The job methods end in
 * GoToBase, which frees the character for the next check. Pose updates travel from the owning side
 * through a Command and a ClientRpc, and the other copies ease toward the received target in
 * FixedUpdate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class ControllableCharacter : Character
{
	public string[] names = new string[] { "Wilson", "Leon", "Max", "Alex", "Pablo", "Mert","Tyson" };
	public string[] womanNames = new string[] { "Olivia", "Emma", "Ava", "Charlotte", "Sophia", "Amelia", "Mia" };
	[HideInInspector]
	[SyncVar]
	public string myName = "Wilson";
	/// <summary>
	/// The setter marks dirty bit 1 through SetSyncVar so the new name reaches clients;
	/// NetworkisBuyed uses bit 2.
	/// </summary>
	public string NetworkmyName { get { return myName; } set { SetSyncVar(value, ref myName, 1u); } }
	public bool isControlling;
	public GameObject npcControlledVisibleObject;
	[HideInInspector]
	public UnityEngine.Events.UnityEvent currentUnityEvent;
	/// <summary>
	/// Set only in OnStartLocalPlayer, so it is true only on the copy owned by this client.
	/// </summary>
	bool isMe;
	[SyncVar]
	public bool isBuyed;
	public bool NetworkisBuyed { get { return isBuyed; } set { SetSyncVar(value, ref isBuyed, 2u); } }
	[HideInInspector]
	public bool hadWheel;

	float lastBasePositionChangeTime;
	[HideInInspector]
	public bool isFired;
	public Text label;
	float lastDirUpdateTime;
	/// <summary>
	/// Seconds between AI task checks. Start replaces this default with a random value from 0.25 to
	/// 1.25, so different workers' checks fall on different frames.
	/// </summary>
	float objectiveCheckDelay = 1f;
	[HideInInspector]
	public int seed;
	/// <summary>
	/// doFuel, doWash, doLift and doMarket gate only those job types in CheckTasksForAi; fire, fuel
	/// truck, wheel pumping, coffee, toilet, soil, trash and crate jobs ignore them.
	/// </summary>
	public bool doFuel = true;
	public bool doWash = true;
	public bool doLift = true;
	public bool doMarket = true;
	[HideInInspector]
	public bool isInvisible;
	[HideInInspector]
	public bool canFuel = true;
	[HideInInspector]
	public bool canWash = true;
	[HideInInspector]
	public bool canLift = true;
	[HideInInspector]
	public bool canMarket = true;
	/// <summary>
	/// Filled when the character goes invisible, so that becoming visible again re-enables exactly
	/// the renderers that were hidden.
	/// </summary>
	Renderer[] renderers;
	float lastTaskCheckTime;

	/// <summary>
	/// Runs on the owning client. isControlling is not a SyncVar, so it is set here locally and
	/// also on the server through CmdIsStartedControl.
	/// </summary>
	public override void OnStartLocalPlayer()
	{
		gameObject.SetActive(true);
		isMe = true;
		isControlling = true;
		GetComponent<NetworkPlayer>().TellEveryoneIsControllingState(true);
		CmdIsStartedControl();
		GetComponent<NetworkPlayer>().AnimationUpdate("NotDriver", true);
	}
	/// <summary>
	/// The server's copy of isControlling decides in Update whether this object gets disconnect
	/// checks or AI behaviour.
	/// </summary>
	[Command]
	void CmdIsStartedControl()
	{
		isControlling = true;
	}
	[HideInInspector]
	public int payoutPerDay = 5;

	/// <summary>
	/// Started on GameManager rather than on this object because it deactivates this object at
	/// once, and a coroutine running on an inactive object would stop. After one second, it waits
	/// until a networkPlayer exists, then waits one more second before deciding whether to show the
	/// object.
	/// </summary>
	IEnumerator DelayedClientCheck()
	{
		gameObject.SetActive(false);
		yield return new WaitForSeconds(1f);
		while (!GameManager.instance.networkPlayer)
        {
			yield return null;
        }
		yield return new WaitForSeconds(1f);
		// The branches are tried in order: neither controlled nor bought keeps it hidden,
		// controlled shows it, and bought only runs the purchase completion.
		if (!isControlling && !isBuyed)
		{
			gameObject.SetActive(false);
		}
		else if (isControlling)
		{
			gameObject.SetActive(true);
		}
		else if (isBuyed)
		{
			OnCharacterBuyComplete();
		}

		if (GetComponent<NetworkPlayer>())
		{
			GetComponent<NetworkPlayer>().animator.SetBool("NotDriver", true);
		}
		else
		{
			GetComponentInChildren<Animator>().SetBool("NotDriver", true);
		}
	}
	/// <summary>
	/// Characters without a NetworkPlayer are the hirable workers. They are registered in
	/// GameManager.controllableCharacters here and removed in OnDestroy.
	/// </summary>
	void Start()
	{
		if (!GetComponent<NetworkPlayer>())
		{
			GameManager.instance.controllableCharacters.Add(this);
		}
		objectiveCheckDelay = Random.Range(0.25f, 1.25f);
		// basePos is a random patrol point. Finished jobs send the worker back to it with
		// MoveTo(basePos).
		basePos = GameManager.instance.patrolPositionTransforms[Random.Range(0, GameManager.instance.patrolPositionTransforms.Length)].position;
		if(GetComponent<NetworkPlayer>())
        {
			GameManager.instance.StartCoroutine(DelayedClientCheck());
        }
		else if (isBuyed)
        {
            OnCharacterBuyComplete();
        }
		if (GetComponent<NetworkPlayer>())
		{
			GetComponent<NetworkPlayer>().animator.SetBool("NotDriver", true);
		}
		else
		{
			GetComponentInChildren<Animator>().SetBool("NotDriver", true);
		}
	}

	private void OnDestroy()
	{
		if (!GetComponent<NetworkPlayer>())
		{
			GameManager.instance.controllableCharacters.Remove(this);
		}
	}

	/// <summary>
	/// Runs on every client through RpcTryToBuyCharacter. It shows the new-employee notification
	/// and teleports the character to the AI spawn point.
	/// </summary>
	void OnCharacterBuyComplete()
	{
		NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_NewEmployeeHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_NewEmployee"));
		transform.position = GameManager.instance.aiSpawnPosition.transform.position;
	}

	public void TryToBuyCharacter()
	{
		CmdTryToBuyCharacter();
	}
	/// <summary>
	/// On the server, this sets the synced isBuyed, then the Rpc runs the completion on all
	/// clients.
	/// </summary>
	[Command]
	void CmdTryToBuyCharacter()
	{
		NetworkisBuyed = true;
		RpcTryToBuyCharacter();
	}
	[ClientRpc]
	void RpcTryToBuyCharacter()
	{
		OnCharacterBuyComplete();
	}
	/// <summary>
	/// Handles three roles: the server's copy of a player-driven character, the owning client, and
	/// every other non-local copy, where the workers live.
	/// </summary>
	public override void Update()
	{
		base.Update();
		// On the server, a player-driven character whose client connection dropped is cleaned up
		// through NetworkPlayer.OnDisconnect.
		if (isServer && !isMe)
		{
			if (isControlling)
			{
				if (connectionToClient != null && !connectionToClient.isConnected)
				{
					GetComponent<NetworkPlayer>().OnDisconnect();
				}
			}
		}

		if (isLocalPlayer)
		{
			if (isMe)
			{
				// On the owning client, a lost server connection ends the session through the
				// Steam network manager.
				if (connectionToServer != null && !connectionToServer.isConnected)
				{
					SteamNetworkManager.Instance.Disconnect();
				}
			}
		}
		else
		{
			if (!isControlling)
			{
				if (agent && !GetComponent<NetworkPlayer>())
				{
					label.text = myName;
					// Only the server runs worker AI. Clients, and workers that are not bought,
					// keep the agent disabled and follow the synced pose instead.
					if (isServer && isBuyed)
					{
						agent.enabled = true;

						//Check tasks for ai
						CheckTasksForAi();

						// Animation bools are sent at most every 0.25 seconds. Walk is true while
						// the agent is not stopped and has nonzero velocity, and Run is true when
						// agent speed is above 2.
						if (Time.time > lastDirUpdateTime + 0.25f)
						{
							lastDirUpdateTime = Time.time;
							GameManager.instance.networkPlayer.AnimationUpdateBoolForNPC(netId, "Walk", !agent.isStopped && agent.velocity.sqrMagnitude > 0);
							GameManager.instance.networkPlayer.AnimationUpdateBoolForNPC(netId, "Run", agent.speed > 2f);
                        }
                    }
                    else
                    {
					agent.enabled=false;
                    }
				}
			}
		}
	}

	/// <summary>
	/// The authoritative side (the owning client, or the server for workers) sends its pose each
	/// physics step, but only when more than one network player exists. Other copies snap to the
	/// target if it is more than 2 units away, otherwise they lerp by deltaTime*5. With a 0.02
	/// fixed step, that covers 10% of the gap per step.
	/// </summary>
	void FixedUpdate()
	{
		if (isLocalPlayer || (isServer && !isControlling))
		{
			if (GameManager.instance.networkPlayers.Count > 1)
				CmdSendPositionAndRotation(transform.position, transform.rotation);
		}
		else
		{
			if (Vector3.Distance(transform.position, targetPos) > 2f)
			{
				transform.position = targetPos;
				transform.rotation = targetRot;
			}
			else
			{
				transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * 5f);
				transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, Time.deltaTime * 5f);
			}
		}
	}
	[Command(channel = 2)]
	void CmdSendPositionAndRotation(Vector3 pos, Quaternion rot)
	{
		RpcSendPositionAndRotation(pos, rot);
	}
	[ClientRpc(channel = 2)]
	void RpcSendPositionAndRotation(Vector3 pos, Quaternion rot)
	{
		targetPos = pos;
		targetRot = rot;
	}
	/// <summary>
	/// Passing Vector3.zero, which is also the default, means "stay here", so the exact origin
	/// cannot be requested. The position is raised 1 unit before it is sent and applied.
	/// </summary>
	public void InvisibleState(bool state, Vector3 pos = default)
	{
		isInvisible = state;
		if (pos == Vector3.zero)
		{
			pos = transform.position;
		}
		pos += Vector3.up;
		CmdInvisibleState(state, pos);

		transform.position = pos;
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().position = pos;
		// Going invisible turns off movement, the camera, pickup, NetworkPlayer and this
		// component. Turning this component off also stops its Update and FixedUpdate, so no pose
		// is sent while invisible.
		GetComponent<CharacterController>().enabled = !state;
		GetComponent<FirstPersonController>().enabled = !state;
		GetComponent<FirstPersonController>().m_Camera.enabled = !state;
		GetComponent<RigidbodyPickUp>().enabled = !state;
		GetComponent<NetworkPlayer>().enabled = !state;
		enabled = !state;
	}

	[Command]
	void CmdInvisibleState(bool state, Vector3 pos)
	{
		RpcInvisibleState(state, pos);
	}
	/// <summary>
	/// Runs on all clients. Layers 11 and 10 are swapped for invisible and visible, and only other
	/// players' copies hide the renderers under the Animator.
	/// </summary>
	[ClientRpc]
	void RpcInvisibleState(bool state, Vector3 pos)
	{
		isInvisible = state;
		if (state)
		{
			gameObject.layer = 11;
			if (!isLocalPlayer)
			{
				if (GetComponentInChildren<Animator>())
				{
					renderers = GetComponentInChildren<Animator>().GetComponentsInChildren<Renderer>();

					foreach (Renderer renderer in renderers)
					{
						renderer.enabled = false;
					}
				}
			}

		}
		else
		{
			gameObject.layer = 10;
			// Setting targetPos makes remote copies snap or lerp to the reappear point in
			// FixedUpdate, instead of staying where they were last seen.
			targetPos = pos;

			if (!isLocalPlayer)
			{
				if (renderers != null)
				{
					foreach (Renderer renderer in renderers)
					{
						renderer.enabled = true;
					}
				}
			}

		}
		if (GetComponent<NetworkPlayer>() && GetComponent<NetworkPlayer>().label)
		{
			GetComponent<NetworkPlayer>().label.gameObject.SetActive(!state);
		}
	}
	/// <summary>
	/// Each frame, this checks a 0.4 radius sphere for any collider whose transform is not this
	/// one, including colliders on child objects. The layer is applied only on the first frame
	/// where none is found.
	/// </summary>
	IEnumerator ChangeLayerWhenNoColliderAround(int layer)
	{
		bool collided = true;
		while (collided)
		{
			bool characterCollider = false;
			foreach (Collider col in Physics.OverlapSphere(transform.position, 0.4f))
			{
				if (col.transform != transform)
				{
					characterCollider = true;
					collided = true;
				}
			}
			if (!characterCollider)
			{
				collided = false;
			}
			yield return null;
		}
		gameObject.layer = layer;
	}
	[HideInInspector]
	public string doingWhat = "Nothing";
	/// <summary>
	/// Relays a pose for another networked object through the server to all clients. The Rpc
	/// forwards it to a VehicleFree or NewCarController, and objects with neither component are
	/// ignored.
	/// </summary>
	public void SendObjectPositionAndRotation(NetworkInstanceId id, Vector3 pos, Quaternion rot)
	{
		CmdSendObjectPositionAndRotation(id, pos, rot);
	}
	[Command]
	void CmdSendObjectPositionAndRotation(NetworkInstanceId id, Vector3 pos, Quaternion rot)
	{
		RpcSendObjectPositionAndRotation(id, pos, rot);
	}
	[ClientRpc]
	void RpcSendObjectPositionAndRotation(NetworkInstanceId id, Vector3 pos, Quaternion rot)
	{
		GameObject go = ClientScene.FindLocalObject(id);
		if (go.GetComponent<VehicleFree>())
		{
			go.GetComponent<VehicleFree>().TargetPosRotUpdate(pos, rot);

		}
		else if (go.GetComponent<NewCarController>())
		{
			go.GetComponent<NewCarController>().TargetPosRotUpdate(pos, rot);
		}
	}
	/// <summary>
	/// Job types are tried in a fixed priority: fire, fuel, wash, lift or paint, market, fuel
	/// truck, wheel pump, coffee, toilet, soil, trash, then crates. Each later block requires
	/// !isDoingTask, so the first match wins.
	/// </summary>
	void CheckTasksForAi()
	{

		// lastTaskCheckTime only advances while idle. A worker that has just finished a long job
		// usually passes this test on its next frame.
		if (Time.time > lastTaskCheckTime + objectiveCheckDelay)
		{
			if (!isDoingTask)
			{
				lastTaskCheckTime = Time.time;
				//Check fire
				if (FireManager.instance.IsFireActive())
				{
					for (int i = 0; i < FireManager.instance.fireParticles.Length; i++)
					{
						if (FireManager.instance.fireParticles[i].isPlaying)
						{
							doingWhat = "Fire Fighting";
							isDoingTask = true;
							// The lambda captures the loop variable i. Because break follows at
							// once, i still holds the chosen index when the callback runs.
							MoveTo(FireManager.instance.fireParticles[i].transform.position, () => Action_Fire(FireManager.instance.fireParticles[i]));
							break;
						}
					}
				}

				//Check car fuel
				if (doFuel)
				{
					if (!isDoingTask)
					{
						foreach (Vehicle vehicle in Vehicle.list)
						{
							// A vehicle qualifies when it is set in place, not already filling and
							// not leaving. Only one worker takes fuel jobs, and the chosen vehicle
							// records this worker as attachedCharacter.
							if (!vehicle.gasFilling && vehicle.setted && !vehicle.goAway)
							{
								if (!GameManager.instance.IsAnyNpcDoingThisTask("Fuel"))
								{
									doingWhat = "Fuel";
									isDoingTask = true;
									vehicle.attachedCharacter = this;
									MoveTo(vehicle.gasPumpPositionTransform.position, () => Action_FillGas(vehicle));
									break;
								}
							}
						}
					}
				}
				//Check car wash machine
				if (doWash && !isDoingTask)
				{
					// The automatic wash machine is checked before the manual wash area, so the
					// manual area is served only when the machine has no ready vehicle or is
					// already taken.
					if (CarWashMachine.instance.curVehicle && CarWashMachine.instance.curVehicle.reachedToCarWash && !GameManager.instance.IsAnyNpcDoingThisTask("Wash"))
					{
						doingWhat = "Wash";
						isDoingTask = true;
						CarWashMachine.instance.attachedCharacter = this;
						MoveTo(CarWashMachine.instance.aiInteractPosition.position, () => StartCoroutine(Action_ActivateWash()));
					}
					else if (ManualWashArea.instance.curVehicle && ManualWashArea.instance.curVehicle.reachedToCarWash && !GameManager.instance.IsAnyNpcDoingThisTask("Manual Wash"))
					{
						doingWhat = "Manual Wash";
						isDoingTask = true;
						ManualWashArea.instance.attachedCharacter = this;
						MoveTo(ManualWashArea.instance.aiInteractPosition.position, () => StartCoroutine(Action_ManualWash()));
					}
				}
				if (doLift)
				{
					if (!isDoingTask && VehicleLift.instance.curVehicle && VehicleLift.instance.curVehicle.reachedToCarLift)
					{
						// Both task names are checked, so at most one worker uses the lift,
						// whichever job it holds. taskIsPaint then picks the job.
						if (!GameManager.instance.IsAnyNpcDoingThisTask("Paint") && !GameManager.instance.IsAnyNpcDoingThisTask("Lift"))
						{
							VehicleLift.instance.attachedCharacter = this;
							isDoingTask = true;
							if (VehicleLift.instance.taskIsPaint)
							{
								doingWhat = "Paint";
								MoveTo(VehicleLift.instance.aiInteractPosition.position, () => StartCoroutine(Action_DoPaint()));
							}
							else
							{
								doingWhat = "Lift";
								MoveTo(VehicleLift.instance.aiInteractPosition.position, () => StartCoroutine(Action_DoLift()));
							}

						}
					}
				}

				//Sell items near cashRegister
				if (CashRegister.instance.curCustomer
					&& doMarket && !GameManager.instance.marketBodyguardObject.activeSelf
					 && !isDoingTask
					 && !GameManager.instance.IsAnyNpcDoingThisTask("Market"))
				{
					// A customer is served only within 10 units of the register. While
					// marketBodyguardObject is active, no worker takes market jobs.
					if (Vector3.Distance(CashRegister.instance.curCustomer.transform.position, CashRegister.instance.transform.position) < 10f)
					{
						doingWhat = "Market";
						isDoingTask = true;
						CashRegister.instance.attachedCharacter = this;
						MoveTo(CashRegister.instance.transform.position, () => StartCoroutine(Action_SellItemsToCustomer()));
					}
				}
				//Trucks
				if (!isDoingTask)
				{
					if (FuelDepo.instance.fuelTruck && !GameManager.instance.IsAnyNpcDoingThisTask("Fuel Truck"))
					{
						doingWhat = "Fuel Truck";
						isDoingTask = true;
						MoveTo(FuelDepo.instance.transform.position, () => Action_DoFuelDepo());
					}
				}
				//Pump wheel
				if (!isDoingTask && PumpableWheel.list.Count > 0)
				{
					if (!GameManager.instance.IsAnyNpcDoingThisTask("Pumping Wheel"))
					{
						// A random wheel is picked. If another worker already owns it, nothing
						// happens and a new pick is made at the next check.
						PumpableWheel target = PumpableWheel.list[Random.Range(0, PumpableWheel.list.Count)];
						if (!target.aiIsTakingCare)
						{
							target.aiIsTakingCare = true;
							target.ResetTakingCareState();
							doingWhat = "Pumping Wheel";
							isDoingTask = true;
							MoveTo(target.transform.position, () => Action_DoPump(target));
						}
					}
				}
				//Bring coffee
				if (!isDoingTask && !GameManager.instance.IsAnyNpcDoingThisTask("Brings coffee"))
				{
					for (int i = 0; i < Buy_Chair.list.Count; i++)
					{
						if (Buy_Chair.list[i].havePlayer)
						{
							doingWhat = "Brings coffee";
							isDoingTask = true;
							// As with the fire loop, i is captured and keeps the chosen chair's
							// index because of the break.
							MoveTo(Buy_Chair.list[i].transform.position, () => Action_DoGetCoffee(Buy_Chair.list[i]));
							break;
						}
					}
				}
				//Clean Toilet
				if (!isDoingTask && !GameManager.instance.IsAnyNpcDoingThisTask("Cleaning Toilet"))
				{
					Toilet toilet = GameManager.instance.IsAnyToiletDirty();
					if (toilet != null)
					{
						doingWhat = "Cleaning Toilet";
						isDoingTask = true;
						MoveTo(toilet.transform.position, () => Action_DoCleanToilet(toilet));
					}
				}

				//Clean Soil
				if (!isDoingTask)
				{
					if (!GameManager.instance.IsAnyNpcDoingThisTask("Cleaning Surface"))
					{
						for (int i = 0; i < GameManager.instance.soilObjects.Length; i++)
						{
							if (GameManager.instance.soilObjects[i].activeSelf)
							{
								doingWhat = "Cleaning Surface";
								isDoingTask = true;
								// i is captured the same way and still indexes the chosen soil
								// object when Action_DoCleanSoil runs.
								MoveTo(GameManager.instance.soilObjects[i].transform.position, () => Action_DoCleanSoil(i));
								break;
							}
						}
					}
				}

				//Clean Trash
				if (!isDoingTask)
				{
					if (Trash.list.Count > 0)
					{
						if (!GameManager.instance.IsAnyNpcDoingThisTask("Cleaning Trash"))
						{

							Trash target = Trash.list[Random.Range(0, Trash.list.Count)];
							if (!target.aiIsTakingCare)
							{
								target.aiIsTakingCare = true;
								target.ResetTakingCareState();

								doingWhat = "Cleaning Trash";
								isDoingTask = true;
								MoveTo(target.transform.position, () => StartCoroutine(Action_DoTrash(target)));
							}
						}
					}
				}
				//Crash Crates
				if (!isDoingTask)
				{
					if (ArionDigital.CrashCrate.crashCrates.Count > 0)
					{
						if (!GameManager.instance.IsAnyNpcDoingThisTask("Crashing Crate"))
						{
							ArionDigital.CrashCrate target = null;
							// Takes the first crate that still exists and has a Carriable that
							// nobody is carrying. Crates without a Carriable are skipped.
							foreach(ArionDigital.CrashCrate c in ArionDigital.CrashCrate.crashCrates){
								if (c)
								{
									if (c.GetComponent<Carriable>())
									{
										if (!c.GetComponent<Carriable>().isCarrying)
										{
											target = c;
											break;
										}
									}
								}
							}

							if (target)
							{
								doingWhat = "Crashing Crate";
								isDoingTask = true;
								
								MoveTo(target.transform.position, () => Action_DoCrate(target));
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Children from index 1 onward are collected into a list first, because SetParent(null)
	/// removes them from the crate and would shift indices during the loop. Only children with a
	/// Rigidbody on them or below them are moved into the stall's collisions.
	/// </summary>
	void Action_DoCrate(ArionDigital.CrashCrate crate)
	{
		if (crate)
		{
			MarketStall marketStall = MarketStall.Get();

			if (marketStall)
			{
				//Remove from crates and add to market stalls collisions
				List<Transform> tempCrateObjs = new List<Transform>();
				for (int i = 1; i < crate.transform.childCount; i++)
				{
					tempCrateObjs.Add(crate.transform.GetChild(i));
				}
				foreach (Transform t in tempCrateObjs)
				{
					if (t.GetComponentInChildren<Rigidbody>())
					{
						marketStall.collisions.Add(t.GetComponentInChildren<Rigidbody>().transform);
						t.SetParent(null, true);
					}
				}
			}
		}
		GoToBase();
	}

	void Action_DoGetCoffee(Buy_Chair chair)
	{
		if (chair.wantCoffee)
		{
			chair.wantCoffee.DoInteract();
		}
		GoToBase();
	}

	/// <summary>
	/// The flag is rechecked because someone may have cleaned the soil while the worker walked
	/// there. The change goes through networkPlayer by index.
	/// </summary>
	void Action_DoCleanSoil(int i)
	{
		if (GameManager.instance.soilObjects[i].activeSelf)
		{
			GameManager.instance.networkPlayer.ChangeSoilStateWithIndex(i, false);
		}
		GoToBase();
	}
	/// <summary>
	/// The toilet's array index is found by a linear search because SetToiletToDirty takes an
	/// index.
	/// </summary>
	void Action_DoCleanToilet(Toilet toilet)
	{
		if (toilet.isDirty)
		{
			for (int i = 0; i < GameManager.instance.toilets.Length; i++)
			{
				if (GameManager.instance.toilets[i] == toilet)
				{
					GameManager.instance.networkPlayer.SetToiletToDirty(i, false);
					break;
				}
			}

		}
		GoToBase();
	}

	/// <summary>
	/// isFull is cleared before fuel is added, so each full truck delivers its fuelAmount once.
	/// </summary>
	void Action_DoFuelDepo()
	{
		if (FuelDepo.instance.fuelTruck)
		{
			if (FuelDepo.instance.fuelTruck.isFull)
			{
				FuelDepo.instance.fuelTruck.isFull = false;
				GameManager.instance.networkPlayer.OnFuelAdd(FuelDepo.instance.fuelAmount);
			}
		}
		GoToBase();
	}
	void Action_DoPump(PumpableWheel pumpableWheel)
	{
		if (pumpableWheel)
		{
			pumpableWheel.OnInteract(true);
		}
		GoToBase();
	}
	/// <summary>
	/// The worker picks up trash that nobody is carrying: it is untagged, made kinematic and
	/// parented at local (0, 0.5, 1.5). After one second it is carried to the bin. isDoingTask
	/// stays true across both phases.
	/// </summary>
	IEnumerator Action_DoTrash(Trash trash)
	{
		if (trash)
		{
			if (!trash.GetComponent<Carriable>().isCarrying)
			{
				doingWhat = "Cleaning Trash";
				isDoingTask = true;

				trash.gameObject.tag = "Untagged";
				if (trash.GetComponent<Rigidbody>())
				{
					trash.GetComponent<Rigidbody>().isKinematic = true;
				}
				trash.transform.SetParent(transform);
				trash.transform.localPosition = new Vector3(0f, 0.5f, 1.5f);
				yield return new WaitForSeconds(1f);
				MoveTo(TrashBin.instance.transform.position, () => Action_DoTrashPhase2(trash, TrashBin.instance));
			}
			else
			{
				GoToBase();
			}
		}
		else
			GoToBase();
	}
	/// <summary>
	/// GoToBase is invoked by name after 0.5 seconds, so the worker stays busy briefly after the
	/// drop.
	/// </summary>
	void Action_DoTrashPhase2(Trash trash, TrashBin trashBin)
	{
		if (trash && trashBin)
		{
			trashBin.CollectGarbage(trash);
		}
		Invoke("GoToBase", 0.5f);
	}
	void Action_Fire(ParticleSystem fire)
	{
		if (fire.isPlaying)
		{
			FireManager.instance.RemoveFire(fire.transform.name);
		}
		GoToBase();
	}
	/// <summary>
	/// The lift machine is turned on, a random color is chosen after 2 seconds, and DoPaint is
	/// called every frame while the vehicle stays paintable. The job ends 2 seconds later, or at
	/// once if no vehicle is on the lift.
	/// </summary>
	IEnumerator Action_DoPaint()
	{
		if (!VehicleLift.instance.curVehicle)
		{
			VehicleLift.instance.attachedCharacter = null;
			GoToBase();
			yield break;
		}
		GameManager.instance.networkPlayer.LiftMachineStateChange(true);

		yield return new WaitForSeconds(2f);
		//Choose color
		VehicleLift.instance.curVehicle.targetColor = GameManager.instance.vehicleColors[Random.Range(0, GameManager.instance.vehicleColors.Length)];
		while (VehicleLift.instance.curVehicle && VehicleLift.instance.curVehicle.paintable)
		{
			VehicleLift.instance.curVehicle.DoPaint();
			yield return null;
		}

		yield return new WaitForSeconds(2f);
		GameManager.instance.networkPlayer.LiftMachineStateChange(false);
		isDoingTask = false;
		VehicleLift.instance.attachedCharacter = null;
		GoToBase();
	}
	/// <summary>
	/// Waits about 4 seconds (summed deltaTime) for partAdded, or less if the vehicle leaves, then
	/// goes to the wheel phase or ends.
	/// </summary>
	IEnumerator Action_DoLift()
	{
		if (VehicleLift.instance.curVehicle)
		{
			GameManager.instance.networkPlayer.LiftMachineStateChange(true);
		}
		yield return new WaitForSeconds(1f);
		isDoingTask = true;
		float t = 0f;
		while (VehicleLift.instance.curVehicle && !VehicleLift.instance.curVehicle.partAdded && t < 4f)
		{
			t += Time.deltaTime;
			yield return null;
		}

		if (!VehicleLift.instance.curVehicle)
		{
			OnDoLiftActionEnded();
		}
		else
		{
			OnDoLiftActionSecondPhase();
		}


	}
	/// <summary>
	/// With a cloned wheel, it is interacted with and AIRepair follows 2 seconds later through
	/// Invoke. Otherwise the job ends here.
	/// </summary>
	void OnDoLiftActionSecondPhase()
	{

		isDoingTask = true;

		//Check cloned wheel
		if (VehicleLift.instance.curVehicle && VehicleLift.instance.curVehicle.cloneWheel)
		{
			VehicleLift.instance.curVehicle.cloneWheel.GetComponent<RepariableWheel>().OnInteract(true);
			Invoke("OnDoLiftActionThirdPhase", 2f);
		}
		else
		{
			OnDoLiftActionEnded();
		}
	}
	void OnDoLiftActionThirdPhase()
	{
		if (VehicleLift.instance.curVehicle)
		{
			VehicleLift.instance.curVehicle.AIRepair();
		}
		OnDoLiftActionEnded();
	}
	/// <summary>
	/// GoToBase only clears the busy state. MoveTo(basePos) then walks the worker back to its
	/// patrol point.
	/// </summary>
	void OnDoLiftActionEnded()
	{
		VehicleLift.instance.attachedCharacter = null;
		GoToBase();
		MoveTo(basePos);
	}
	/// <summary>
	/// Only enabled NetworkPlayers within 16 units count. InvisibleState disables NetworkPlayer, so
	/// invisible players are ignored.
	/// </summary>
	bool IsAnyPlayerNearby(Vector3 pos)
	{
		for (int i = 0; i < GameManager.instance.networkPlayers.Count; i++)
		{
			if (GameManager.instance.networkPlayers[i].enabled)
				if (Vector3.Distance(pos, GameManager.instance.networkPlayers[i].transform.position) <= 16f)
				{
					return true;
				}
		}
		return false;
	}
	IEnumerator Action_ActivateWash()
	{
		if (CarWashMachine.instance.curVehicle)
		{
			GameManager.instance.networkPlayer.CarWashMachineStateChange(true);
		}
		yield return new WaitForSeconds(1f);
		CarWashMachine.instance.attachedCharacter = null;
		GoToBase();
		MoveTo(basePos);
	}
	/// <summary>
	/// t grows by 0.1 per 0.1-second wait, so at most 300 wash calls (about 30 seconds) are sent.
	/// The loop stops earlier if washAmount reaches 100 or the vehicle leaves.
	/// </summary>
	IEnumerator Action_ManualWash()
	{
		float t = 0f;
		while (ManualWashArea.instance.curVehicle && ManualWashArea.instance.curVehicle.washAmount < 100 && t < 30f)
		{
			t += 0.1f;
			GameManager.instance.networkPlayer.OnVehicleManualWash(ManualWashArea.instance.curVehicle.netId);
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(1f);
		ManualWashArea.instance.attachedCharacter = null;
		GoToBase();
		MoveTo(basePos);
	}
	IEnumerator Action_SellItemsToCustomer()
	{
		yield return new WaitForSeconds(1f);
		if (CashRegister.instance.curCustomer && CashRegister.instance.curCustomer.isInMarket)
		{
			// profitAmt and allAmt get the same amount in both branches. For example, a price of
			// 20 at a 25 discount gives 20 - 20*25/100 = 15 for each, and with no discount both
			// get the full 20.
			float allAmt = 0f;
			float profitAmt = 0f;
			foreach (KeyValuePair<GameObject, float> pair in CashRegister.instance.curCustomer.buyObjects)
			{
				float calculatedAmt = pair.Value;
				if (DiscountManager.curDiscount > 0)
                {
					float calculated = pair.Value - pair.Value * DiscountManager.curDiscount / 100f;
					profitAmt += calculated;
					calculatedAmt = calculated;
				}
				else
                {
					profitAmt += pair.Value;

				}

				allAmt += calculatedAmt;

				// Each bought object is destroyed through networkPlayer.
				GameManager.instance.networkPlayer.DestroyGameObject(pair.Key);
			}
			// Totals, the market broadcast and the cash are updated only when the sale is not
			// zero.
			if (allAmt != 0f)
			{
				GameManager.instance.totalProfitAmount += profitAmt;
				GameManager.instance.totalEarnAmount += allAmt;
				GameManager.instance.networkPlayer.SendMarketDataToEveryone();
				GameManager.instance.networkPlayer.OnAddCash(allAmt);
			}
		}
		else
		{
			CashRegister.instance.attachedCharacter = null;
			GoToBase();
			MoveTo(basePos);
			yield break;
		}
		// After one more second, the customer is released: its in-market flag is cleared, its
		// event is invoked, and the register text and worker are reset.
		yield return new WaitForSeconds(1f);
		if (CashRegister.instance.curCustomer)
		{
			CashRegister.instance.curCustomer.isInMarket = false;
			CashRegister.instance.curCustomer.currentUnityEvent.Invoke();
			CashRegister.instance.curCustomer = null;
		}
		CashRegister.instance.text.text = "";
		CashRegister.instance.attachedCharacter = null;
		GoToBase();
		MoveTo(basePos);
	}

	/// <summary>
	/// lastTaskCheckTime is reset so the delay before the next check counts from arrival. A vehicle
	/// that is already filling is left as it is.
	/// </summary>
	void Action_FillGas(Vehicle vehicle)
	{
		lastTaskCheckTime = Time.time;
		if (!vehicle.gasFilling)
		{
			vehicle.gasFilling = true;
			GameManager.instance.networkPlayer.OnVehicleFuelInteractionComplete(vehicle.netId, vehicle.gasPump.ropeAttachPositionTransform.position);
			Invoke("GoToBase",0.5f);
		}
		else
		{
			Invoke("GoToBase", 0.5f);
		}
	}

	/// <summary>
	/// Does not move the character. It only marks it free so the next CheckTasksForAi can give it a
	/// job.
	/// </summary>
	void GoToBase()
	{
		doingWhat = "Free";
		isDoingTask = false;
	}

}

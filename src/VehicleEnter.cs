/*
 * Lets the local player enter and leave a vehicle object. OnInteract accepts at most one enter
 * every two seconds and calls OnEnter. OnEnter hands the camera, audio listener and HUD to the
 * vehicle and, if nobody drives it, turns on its driving components and takes control. While the
 * player is seated, Update keeps the player on the vehicle and calls OnExit on the interact key.
 * Each frame the controlling player sends the vehicle's pose, and other copies ease toward the
 * last pose given to TargetPosRotUpdate. OnExit puts the player back beside the vehicle and starts
 * a coroutine that freezes the body and turns off driving once the vehicle slows.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using VehiclePhysics;
/// <summary>
/// The attribute and GetNetworkSendInterval both give 0.05 seconds, up to twenty updates a second.
/// </summary>
[NetworkSettings(sendInterval = 0.05f)]
public class VehicleEnter : Interactable
{
	public Camera vehicleCam;

	public GameObject vehicleCamObject;

	public GameObject vehicleCanvasObject;

	/// <summary>
	/// Time of the last accepted enter; OnInteract refuses another within two seconds of it.
	/// </summary>
	private float lastInteractTime;

	private bool rotateWheels;

	public GameObject carriableBoxObject;

	public Transform minimapObject;

	public bool haveDriver;

	[HideInInspector]
	public bool isControlling;

	/// <summary>
	/// Set by OnEnter and cleared by OnExit; it gates all per-seat handling in Update.
	/// </summary>
	private bool isInSeat;

	/// <summary>
	/// Shared by all instances; holds the BuyVehicle of the vehicle the local player last took
	/// control of, and is never cleared here.
	/// </summary>
	public static BuyVehicle lastEnteredVehicle;

	public Transform[] wheels;
	public Vector3 spawnOffset;
	/// <summary>
	/// Stops every active child audio source so an unused vehicle is silent until OnEnter plays the
	/// playOnAwake ones again.
	/// </summary>
	private void Start()
	{
		foreach (AudioSource item in GetComponentsInChildren<AudioSource>(false))
		{
			item.Stop();
		}
		if (minimapObject)
		{
			minimapObject.gameObject.SetActive(false);
		}
	}
	public override void OnInteract(bool newState, NetworkInstanceId playerID)
	{
		// Does nothing while interaction is disabled or before a local network player exists.
		if (canInteractable && GameManager.instance && GameManager.instance.networkPlayer != null)
		{
			// Only the local player's own request runs the enter logic; requests from other
			// players go straight to the base call.
			if (GameManager.instance.networkPlayer.netId == playerID)
			{
				// Example: after an enter at 10.0 s, a second try at 11.5 s is refused and
				// lastInteractTime stays 10.0, so 12.0 s is the first time accepted.
				if (Time.time < lastInteractTime + 2f)
				{
					NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_VehicleDelayHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_VehicleDelay"));
					return;
				}
				lastInteractTime = Time.time;
				OnEnter();
			}
			base.OnInteract(newState, playerID);
		}
	}
	/// <summary>
	/// Invoked ten seconds after entering, so the driving HUD shows only briefly.
	/// </summary>
	private void DisableUI()
	{
		UIManager.instance.vehicleHudObject.SetActive(false);
	}
	private void OnEnter()
	{
		if (GetComponent<VehiclePlayer>())
		{
			GameManager.instance.networkPlayer.GetComponent<CustomizableCharacter>().SendToVehiclePlayer(GetComponent<VehiclePlayer>().netId);
		}
		UIManager.instance.vehicleHudObject.SetActive(true);
		if (vehicleCanvasObject)
		{
			UIManager.instance.extraCarHudObject.SetActive(true);
		}
		else
		{
			UIManager.instance.extraCarHudObject.SetActive(false);
		}
		// Prevents several pending hides from stacking up if the player enters again within ten
		// seconds.
		if (!IsInvoking("DisableUI"))
		{
			Invoke("DisableUI", 10f);
		}
		GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>().ResetPickUp(true);
		GameManager.instance.networkPlayer.GetComponent<Equipment>().OnEquip(-1);
		// The camera leaves the vehicle's hierarchy but keeps its world pose; OnExit makes it a
		// child again.
		vehicleCamObject.transform.SetParent(null, true);
		vehicleCamObject.SetActive(true);
		foreach (AudioSource item in GetComponentsInChildren<AudioSource>(false))
		{
			if (item.playOnAwake)
			{
				item.Play();
			}
		}
		// Keeps one listener on: the player's camera listener is turned off and the vehicle
		// camera's listener is turned on.
		GameManager.instance.networkPlayer.myCamera.GetComponent<AudioListener>().enabled = false;
		vehicleCamObject.GetComponentInChildren<AudioListener>().enabled = true;
		GameManager.instance.networkPlayer.controllableCharacter.InvisibleState(true, Vector3.zero);
		GetComponent<Outline>().OutlineWidth = 0f;
		isInSeat = true;
		// Takes over only a vehicle that nobody controls and that has no driver; otherwise the
		// player rides without driving.
		if (!isControlling && !haveDriver)
		{
			if (GetComponent<BuyVehicle>())
			{
				lastEnteredVehicle = GetComponent<BuyVehicle>();
			}
			isControlling = true;
			// A pose another driver sent earlier is stale now; this copy leads until it has a new one.
			targetPos = Vector3.zero;
			if (vehicleCanvasObject)
			{
				vehicleCanvasObject.SetActive(true);
			}
			// Lets physics move the body; TrackVelocityToCarryEnd makes it kinematic again after
			// exit.
			GetComponent<Rigidbody>().isKinematic = false;
			// Each driving component is optional and is enabled only if present; the same set is
			// disabled in TrackVelocityToCarryEnd.
			if (GetComponent<VPVehicleController>())
			{
				GetComponent<VPVehicleController>().enabled = true;
			}
			if (GetComponent<VPStandardInput>())
			{
				GetComponent<VPStandardInput>().enabled = true;
			}
			if (GetComponent<VPVisualEffects>())
			{
				GetComponent<VPVisualEffects>().enabled = true;
			}
			if (GetComponent<VPResetVehicle>())
			{
				GetComponent<VPResetVehicle>().enabled = true;
			}
			if (GetComponent<BikeControl>())
			{
				GetComponent<BikeControl>().enabled = true;
			}
			if (GetComponent<bicycle_code>())
			{
				GetComponent<bicycle_code>().enabled = true;
			}
			if (GetComponent<bike_sound>())
			{
				GetComponent<bike_sound>().enabled = true;
			}
			if (GetComponent<skidMarks>())
			{
				GetComponent<skidMarks>().enabled = true;
			}
			if (GetComponent<keyboardControls>())
			{
				GetComponent<keyboardControls>().enabled = true;
			}
			if (GetComponent<Restartable>())
			{
				GetComponent<Restartable>().getInTime = Time.time;
			}
			// Resets wheel angles that SyncVehicleOnNetwork may have spun while this copy followed
			// another driver.
			foreach (Transform wheel in wheels)
			{
				wheel.localEulerAngles = new Vector3(0f, 0f, 0f);
			}
			GameManager.instance.networkPlayer.OnVehicleEntered(this);
		}
		if (minimapObject)
		{
			minimapObject.gameObject.SetActive(true);
			// Once detached, the marker is placed by Update each frame and does not take on the
			// vehicle's tilt.
			minimapObject.SetParent(null, true);
		}
	}
	private void Update()
	{
		if (isInSeat)
		{
			GameManager.instance.networkPlayer.transform.position = transform.position;
			if (Input.GetKeyDown(InputManager.instance.GetKey("Interact", false)))
			{
				OnExit();
			}
			// The controlling player sends the pose; other seated players follow it, but only
			// after targetPos is non-zero, that is once a pose has arrived.
			if (isControlling)
			{
				// Left Control calls OnCursorState with true when the cursor is visible and with
				// false when it is hidden.
				if (Input.GetKeyDown(KeyCode.LeftControl))
				{
					if (Cursor.visible)
					{
						GameManager.instance.OnCursorState(true);
					}
					else
					{
						GameManager.instance.OnCursorState(false);
					}
				}
				SendVehicleOnNetwork();
			}
			else if (targetPos != Vector3.zero)
			{
				SyncVehicleOnNetwork();
			}
			if (minimapObject)
			{
				// The marker hangs at height 150 over the vehicle, follows the camera's facing,
				// and is turned 90 degrees about x and 180 about y.
				minimapObject.transform.position = new Vector3(transform.position.x, 150f, transform.position.z);
				minimapObject.transform.rotation = Quaternion.LookRotation(vehicleCamObject.transform.forward) * Quaternion.Euler(90f, 180f, 0f);
			}
		}
		else if (targetPos != Vector3.zero)
		{
			SyncVehicleOnNetwork();
		}
		if (carriableBoxObject)
		{
			// The carriable box is shown only while there is no driver, and it is switched only
			// when its state differs.
			if (haveDriver && carriableBoxObject.activeSelf)
			{
				carriableBoxObject.SetActive(false);
			}
			else if (!haveDriver && !carriableBoxObject.activeSelf)
			{
				carriableBoxObject.SetActive(true);
			}
		}
	}
	private void SendVehicleOnNetwork()
	{
		// Sends this vehicle's netId, position and rotation through the local player's
		// RigidbodyPickUp component.
		GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>().SetRigidbodyPosition(netId, transform.position, transform.rotation, false);
	}
	private void SyncVehicleOnNetwork()
	{
		// Made kinematic so physics does not fight the pose written below.
		GetComponent<Rigidbody>().isKinematic = true;
		float distance = Vector3.Distance(transform.position, targetPos);
		// Example: a gap of 5 units snaps at once; a gap of 1 unit at 60 fps closes 16/60, about
		// 27 percent, this frame.
		if (distance > 3f)
		{
			transform.position = targetPos;
			transform.rotation = targetRot;
		}
		else
		{
			transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * 16f);
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, Time.deltaTime * 16f);
		}
		// While more than 0.1 units off target, wheels turn a fixed 10 degrees each frame, so the
		// spin follows frame rate rather than speed.
		if (distance <= 0.1f)
		{
			rotateWheels = false;
		}
		else
		{
			rotateWheels = true;
		}
		if (rotateWheels)
		{
			foreach (Transform wheel in wheels)
			{
				wheel.Rotate(new Vector3(10f, 0f, 0f));
			}
		}
	}
	/// <summary>
	/// Stores the latest received pose; SyncVehicleOnNetwork eases toward it each frame.
	/// </summary>
	public void TargetPosRotUpdate(Vector3 pos, Quaternion rot)
	{
		targetPos = pos;
		targetRot = rot;
	}
	private void OnExit()
	{
		// Exit is refused while Modification.isInsideModification is set, and the player stays
		// seated.
		if (Modification.isInsideModification)
		{
			Debug.LogError("Is Inside Modification can't exit");
			return;
		}
		UIManager.instance.vehicleHudObject.SetActive(false);
		if (isControlling)
		{
			isControlling = false;
			if (vehicleCanvasObject)
			{
				vehicleCanvasObject.SetActive(false);
			}
			// Driving stays on until the vehicle comes to rest, so a moving vehicle keeps rolling
			// under physics after the driver leaves.
			StartCoroutine(TrackVelocityToCarryEnd());
			if (GetComponent<VehiclePlayer>())
			{
				GameManager.instance.networkPlayer.GetComponent<CustomizableCharacter>().DeactiveVehiclePlayer(GetComponent<VehiclePlayer>().netId);
			}
		}
		foreach (AudioSource item in GetComponentsInChildren<AudioSource>(false))
		{
			item.Stop();
		}
		vehicleCamObject.transform.SetParent(transform, true);
		vehicleCamObject.SetActive(false);
		GameManager.instance.networkPlayer.myCamera.GetComponent<AudioListener>().enabled = true;
		// spawnOffset is added in world space, so the exit point does not turn with the vehicle.
		Vector3 position = transform.position + spawnOffset;
		GameManager.instance.networkPlayer.controllableCharacter.InvisibleState(false, position);
		Invoke("CheckLayer", 0.5f);
		GetComponent<Outline>().OutlineWidth = 2f;
		isInSeat = false;
		if (minimapObject)
		{
			minimapObject.gameObject.SetActive(false);
			minimapObject.SetParent(transform, true);
		}
		GameManager.instance.OnCursorState(true);
	}
	private void CheckLayer()
	{
		// Only active child colliders are checked; colliders on any other layer are left as they
		// are.
		foreach (Collider collider in GetComponentsInChildren<Collider>(false))
		{
			if (collider.gameObject.layer == 2)
			{
				collider.gameObject.layer = 8;
			}
		}
	}
	private IEnumerator TrackVelocityToCarryEnd()
	{
		// After a quarter second, checks once per frame until speed is 0.5 or less; a vehicle that
		// never slows keeps its driving components on.
		yield return new WaitForSeconds(0.25f);
		while (GetComponent<Rigidbody>().velocity.magnitude > 0.5f)
		{
			yield return null;
		}
		GetComponent<Rigidbody>().isKinematic = true;
		if (GetComponent<VPVehicleController>())
		{
			GetComponent<VPVehicleController>().enabled = false;
		}
		if (GetComponent<VPStandardInput>())
		{
			GetComponent<VPStandardInput>().enabled = false;
		}
		if (GetComponent<VPVisualEffects>())
		{
			GetComponent<VPVisualEffects>().enabled = false;
		}
		if (GetComponent<VPResetVehicle>())
		{
			GetComponent<VPResetVehicle>().enabled = false;
		}
		if (GetComponent<BikeControl>())
		{
			GetComponent<BikeControl>().enabled = false;
		}
		if (GetComponent<bicycle_code>())
		{
			GetComponent<bicycle_code>().enabled = false;
		}
		if (GetComponent<bike_sound>())
		{
			GetComponent<bike_sound>().enabled = false;
		}
		if (GetComponent<skidMarks>())
		{
			GetComponent<skidMarks>().enabled = false;
		}
		if (GetComponent<keyboardControls>())
		{
			GetComponent<keyboardControls>().enabled = false;
		}
		// The player is told of the exit only once the vehicle has stopped, not at the moment of
		// leaving.
		GameManager.instance.networkPlayer.OnVehicleExit(this);
	}
	private void UNetVersion()
	{
	}
	public override float GetNetworkSendInterval()
	{
		return 0.05f;
	}
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		// Writes no fields of its own; the result is whatever the base call returns.
		return base.OnSerialize(writer, forceAll);
	}
	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
	}
}

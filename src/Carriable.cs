/*
 * Handles an object that players can pick up, carry, eat or drink, and drop into boxes, and keeps
 * its position in sync over the network. The carrier, or the server when nobody carries it, sends
 * position updates through the local player's RigidbodyPickUp. Other peers move smoothly toward
 * the received target in FixedUpdateMe. Every instance is registered in GameManager.carriables
 * from Awake until it is destroyed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

[NetworkSettings(sendInterval = 0.1f)]
public class Carriable : Interactable {

	public bool setTriggerWhileCarrying;
	public bool isCarrying;
	public bool updatePosition;
	private Coroutine coroutine;
	private bool imCarrier;
	private bool imServer;
	private Rigidbody rb;
	private bool needUpdate;
	private bool isTrigger;
	public float cost = 5f;
	public string itemName = "Default";
	public float hungry = 1f;
	public float thirsty = 1f;
	public bool canCarriableWithBox = true;
	private float lastUpdateTime;
	[HideInInspector] public Vector3 basePosition;
	private Vector3 lastPosition;

	void Awake() {
		basePosition = transform.localPosition;
		GameManager.instance.carriables.Add(this);
	}

	public override void OnStartServer() {
		imServer = true;
	}

	public override void OnStartAuthority() {
		// Records the collider's own trigger setting so that OnTriggerExit can restore it after
		// leaving a box.
		isTrigger = GetComponent<Collider>().isTrigger;
	}

	private void OnDestroy() {
		if (GameManager.instance.carriables.Contains(this)) {
			GameManager.instance.carriables.Remove(this);
		}
	}

	public void OnCarryStart() {
		imCarrier = true;
		if (coroutine != null) {
			GameManager.instance.StopCoroutine(coroutine);
		}
		if (GetComponent<Trash>() && TrashBin.instance) {
			TrashBin.instance.GetComponent<Outline>().enabled = true;
		}
	}

	public override void OnNetworkDestroy() {
		if (GetComponent<Trash>() && TrashBin.instance) {
			TrashBin.instance.GetComponent<Outline>().enabled = false;
		}
	}

	public void OnCarryEnd() {
		if (GetComponent<Trash>() && TrashBin.instance) {
			TrashBin.instance.GetComponent<Outline>().enabled = false;
		}

		if (coroutine != null) {
			GameManager.instance.StopCoroutine(coroutine);
		}

		// The coroutine runs on GameManager because Unity stops a coroutine whose object is
		// deactivated, and this one must keep waiting while the item is inactive.
		coroutine = GameManager.instance.StartCoroutine(TrackVelocityToCarryEnd());
	}

	IEnumerator TrackVelocityToCarryEnd() {
		yield return new WaitForSeconds(1f);

		// After a one-second grace period, it waits until the item has slowed to 0.4 or less and
		// is active again before giving up carrier ownership.
		while (this != null && rb != null && gameObject != null && (rb.velocity.magnitude > 0.4f || gameObject.activeSelf == false)) {
			yield return null;
		}

		imCarrier = false;

		if (this != null && rb != null && gameObject != null && GameManager.instance != null && GameManager.instance.networkPlayer != null && GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>()) {
			GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>().SetIsCarrying(netId, false);
		}

		if (rb != null) {
			// Once at rest the body turns kinematic, so it stops simulating until someone moves it
			// again.
			rb.isKinematic = true;
		}
	}

	public override void OnInteract(bool newState, NetworkInstanceId playerID) {
		if (GameManager.instance.networkPlayer.netId == playerID) {
			// Only items with a positive hunger or thirst value can be eaten.
			if (hungry > 0f || thirsty > 0f) {
				if (canInteractable) {
					// canInteractable is cleared before the network destroy so that a second press
					// cannot eat the item twice.
					canInteractable = false;
					SoundManager.instance.PlaySound(SoundType.Eat, transform.position);
					GameManager.instance.hunger += hungry;
					GameManager.instance.thirsty += thirsty;
					GameManager.instance.networkPlayer.DestroyNetworkObject(netId);
					// Stats cap at 100: hunger 95 plus 10 gives 100, not 105.
					if (GameManager.instance.hunger > 100f) {
						GameManager.instance.hunger = 100f;
					}

					if (GameManager.instance.thirsty > 100f) {
						GameManager.instance.thirsty = 100f;
					}

					AchievementManager.instance.AddStat("stat_eatCount");

					if (name.Contains("Box")) {
						AchievementManager.instance.AddStat("stat_eatBoxCount");
					}
				}
			}
		}

		base.OnInteract(newState, playerID);
	}

	private void Start() {
		rb = GetComponent<Rigidbody>();
		// Starting far away guarantees that the server's first distance check exceeds 0.01 and
		// sends an initial position.
		lastPosition = new Vector3(-1000f, -1000f, -1000f);
	}

	public override void OnStartClient() {
		rb = GetComponent<Rigidbody>();
		if (!isServer) {
			// Non-server clients keep the body kinematic and only follow the positions they
			// receive.
			rb.isKinematic = true;
		}
	}

	public void FixedUpdateMe() {
		// The carrier always broadcasts. The server broadcasts only for an uncarried item that
		// moved more than 0.01 since the last send.
		if (imCarrier || (!isCarrying && imServer && Vector3.Distance(lastPosition, transform.position) > 0.01f)) {
			lastPosition = transform.position;
			GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>().SetRigidbodyPosition(netId, transform.position, transform.rotation, false);
		}
		else {
			if (targetPos != Vector3.zero && needUpdate) {
				if (!rb.isKinematic) {
					rb.isKinematic = true;
				}

				float dis = Vector3.Distance(transform.position, targetPos);
				// Gaps over 1.1 are snapped. Smaller ones close by fixedDeltaTime × 6 per step;
				// with a 0.02 s step that is 12% of the remaining distance each time.
				if (dis > 1.1f) {
					transform.position = targetPos;
					transform.rotation = targetRot;
					needUpdate = false;
				}
				else {
					transform.position = Vector3.Lerp(transform.position, targetPos, Time.fixedDeltaTime * 6f);
					transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, Time.fixedDeltaTime * 6f);
					if (dis <= 0.01f) {
						needUpdate = false;
					}
				}
			}
		}
	}

	public void TargetPosRotUpdate(Vector3 pos, Quaternion rot, bool forceUpdate) {
		// A forced update moves the server's copy straight away and clears its spin. The target is
		// still stored for the interpolation path.
		if (forceUpdate && imServer) {
			transform.position = pos;
			transform.rotation = rot;
			rb.angularVelocity = Vector3.zero;
		}

		targetPos = pos;
		targetRot = rot;
		needUpdate = true;
	}

	private void OnTriggerEnter(Collider other) {
		if (!imServer || canCarriableWithBox == false) {
			return;
		}

		// Only the server does this: entering a Box-tagged trigger cancels the pickup and makes
		// the item a solid, kinematic child of the box, so it travels with it.
		if (other.CompareTag("Box")) {
			GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>().ResetPickUp(true);
			GetComponent<Collider>().isTrigger = false;
			rb.isKinematic = true;
			transform.SetParent(other.transform, true);
		}
	}

	private void OnTriggerExit(Collider other) {
		if (!imServer || canCarriableWithBox == false) {
			return;
		}
		if (other.CompareTag("Box")) {
			// Leaving the box restores the recorded trigger state and detaches the item while
			// keeping its world position.
			GetComponent<Collider>().isTrigger = isTrigger;
			transform.SetParent(null, true);
		}
	}
}

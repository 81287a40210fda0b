/*
 * Syncs the local player's collisions and many gameplay and business actions across the network.
 * Most actions take one path: a public method on the owning client asks for a [Command], which
 * runs on the server and then sends a [ClientRpc], so each client applies the same change to its
 * own copy of the scene object, found by NetworkInstanceId. Spawning with NetworkServer.Spawn,
 * saving crypto, recipe and mining state with SaveGame, and the traffic reset cooldown happen on
 * the server. Collision handling runs only for the local player: it sends the player to the
 * hospital spawn point, freezes a traffic car, or kicks the soccer ball.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.Networking;
using BayatGames.SaveGameFree;

public partial class NetworkPlayer : NetworkBehaviour
{
	#region Player Logic

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Every client simulates collisions for every player object, so only the owner reacts;
		// otherwise one hit would be handled once per peer.
		if (!isLocalPlayer)
			return;

		// GetComponentInParent finds the car even when the collider belongs to a child mesh of the
		// car.
		TrafficCar car = hit.collider.GetComponentInParent<TrafficCar>();
		if (car && car.enabled)
		{
			// The dot product of the car's mRayC forward and the unit direction to the player is
			// above 0.35 when the player lies within about 69.5 degrees of straight ahead of that
			// point. A player beside or behind it falls through to Freeze.
			if (Vector3.Dot(car.mRayC.forward, (transform.position - car.mRayC.position).normalized) > 0.35f)
			{
				// A squared speed above 5 means a speed above about 2.24 units per second. The
				// IsInvoking check drops repeat hits while a notification is still pending, which
				// covers the 3 seconds set up below.
				if (car.myRigidbody.velocity.sqrMagnitude > 5 && !IsInvoking("InvokedHitNotification"))
				{
					ScreenFader.instance.Fade(2);
					SoundManager.instance.PlaySound(SoundType.Crash, transform.position);
					// A CharacterController overrides a direct transform move while it is enabled,
					// so it is turned off for the teleport and turned back on afterwards.
					GetComponent<CharacterController>().enabled = false;
					transform.position = GameManager.instance.hospitalSpawnPositionTransform.position;
					GetComponent<CharacterController>().enabled = true;
					Invoke("InvokedHitNotification", 3);
					return;
				}
			}
			// Reached by a slow car or a touch from the side or rear. The car is stopped instead
			// of the player being sent away.
			car.Freeze();
		}
		else if (hit.collider.GetComponent<SoccerBall>())
		{
			// Both positions are flattened to y = 0 so the push is horizontal before the fixed
			// upward lift is added. Example: ball 3 right and 4 ahead gives (0.6, 0, 0.8), then
			// (0.6, 1, 0.8), and after the 10x scale the push is (6, 10, 8).
			Vector3 dir = transform.position, ballPos = hit.transform.position;
			dir.y = 0;
			ballPos.y = 0;
			dir = (ballPos - dir).normalized;
			dir += Vector3.up;
			// Allows at most one kick per second from this player, so staying in contact does not
			// send a command every frame.
			if (Time.time > lastHitTime + 1)
			{
				lastHitTime = Time.time;
				CallCmdHitToSoccerball(dir * 10);
			}
		}
	}

	void InvokedHitNotification()
	{
		NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_HitCarHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_HitCar"));
	}

	[Command]
	void CmdHitToSoccerball(Vector3 dir)
	{
		// Runs on the server, so the ball's push is applied only once, by the host.
		SoccerBall.instance.Push(dir);
	}

	public void DoBlackout(NetworkInstanceId target){

		CallCmdDoBlackout(target);
	}

	[Command]
	void CmdDoBlackout(NetworkInstanceId target){

		// This runs on the server and takes the reputation from the networkPlayer held by the
		// server's GameManager, not from this object.
		GameManager.instance.networkPlayer.OnReputationAdd (-5);
		CallRpcDoBlackout (target);
	}

	[ClientRpc]
	void RpcDoBlackout(NetworkInstanceId target){

		// Each client compares the target with its own local player's controllableCharacter. Only
		// the client whose character matches is faded and moved to the hospital.
		if (GameManager.instance.networkPlayer.controllableCharacter.netId == target) {

			ScreenFader.instance.Fade (2);
			GameManager.instance.networkPlayer.GetComponent<CharacterController>().enabled = false;
			GameManager.instance.networkPlayer.transform.position = GameManager.instance.hospitalSpawnPositionTransform.position;
			GameManager.instance.networkPlayer.GetComponent<CharacterController>().enabled = true;
			Invoke ("InvokedHitNotification", 3);
		}
	}

	#endregion

	public void SetAllBillboards(string text){

		CallCmdSetAllBillboards (text);
	}

	[Command]
	public void CmdSetAllBillboards(string text){

		CallRpcSetAllBillboards (text);
	}

	[ClientRpc]
	public void RpcSetAllBillboards(string text){

		// Every client rewrites the label of each billboard in the static Billboard.billboards
		// collection.
		foreach (Billboard b in Billboard.billboards) {

			b.text.text = text;
		}
	}

	/// <summary>
	/// Calls NetworkServer.Spawn directly, so this works only when called on the server. Returns
	/// null when GetSpawnableObject gives nothing for the name. The prefab's own rotation is kept.
	/// </summary>
	public GameObject SpawnObjectOnPosition(string objectName, Vector3 position){

		GameObject go = GetSpawnableObject (objectName);
		if (go) {
			GameObject spawnedGO = Instantiate (go, position, go.transform.rotation);
			NetworkServer.Spawn (spawnedGO);
			return spawnedGO;
		}

		return null;
	}

	public void SpawnAdvertisementPlane(Vector3 position, string text){

		CallCmdSpawnAdvertisementPlane (position, text);
	}

	[Command]
	void CmdSpawnAdvertisementPlane(Vector3 position, string text){

		// The plane is spawned first and its text is sent after, by netId. The text does not
		// travel with the spawn, so each client sets it once it can find the object.
		GameObject go = Instantiate (GameManager.instance.advertisementPlaneObject, position, Quaternion.identity);
		NetworkServer.Spawn (go);
		CallRpcSetAdvertisementPlane (go.GetComponent<BillboardPlane> ().netId, text);
	}

	[ClientRpc]
	void RpcSetAdvertisementPlane(NetworkInstanceId id, string text){

		GameObject go = ClientScene.FindLocalObject (id);
		// FindLocalObject can return null if the object is not present on this client. In that
		// case the text is skipped.
		if(go)
			go.GetComponent<BillboardPlane> ().text.text = text;
	}

	public void SpawnAdvertisementWorker(Vector3 position, string text){

		CallCmdSpawnAdvertisementWorker (position, text);
	}

	[Command]
	void CmdSpawnAdvertisementWorker(Vector3 position, string text){

		GameObject go = Instantiate (GameManager.instance.advertisementWorkerObject, position, GameManager.instance.advertisementWorkerObject.transform.rotation);
		NetworkServer.Spawn (go);
		CallRpcSetAdvertisementWorker (go.GetComponent<BillboardWorker> ().netId, text);
	}

	[ClientRpc]
	void RpcSetAdvertisementWorker(NetworkInstanceId id, string text){

		GameObject go = ClientScene.FindLocalObject (id);
		if(go)
			go.GetComponent<BillboardWorker> ().text.text = text;
	}

	#region Banking

	[Command]
	public void CmdSyncCryptos(int index, float value){

		CallRpcSyncCryptos (index, value);
	}

	[ClientRpc]
	void RpcSyncCryptos(int index, float value)
	{
		// The index points into the cryptos list on each client, so the list must be in the same
		// order on every peer.
		UIManager.instance.computerPanelComponent.cryptos [index].amount = value;
	}

	[Command]
	public void CmdOnCryptoResetted(string cryptoName){

		foreach (Crypto c in UIManager.instance.computerPanelComponent.cryptos) {

			// Only a crypto holding more than zero is reset. A crypto already at zero triggers no
			// save and no broadcast.
			if (c.name == cryptoName && c.haveAmount > 0) {

				c.haveAmount = 0;
				SaveGame.Save<float>("Crypto_" + cryptoName, c.haveAmount);
				CallRpcOnCryptoChanged (cryptoName, c.haveAmount);
				break;
			}
		}
	}

	[Command]
	public void CmdOnCryptoChanged(string cryptoName, float addition){

		foreach (Crypto c in UIManager.instance.computerPanelComponent.cryptos) {

			// A change that would make the holding negative is ignored: holding 2 with addition -3
			// gives -1, so nothing is saved or sent. Otherwise the new total is saved on the
			// server and pushed to every client.
			if (c.name == cryptoName && c.haveAmount + addition >= 0) {

				c.haveAmount += addition;
				SaveGame.Save<float>("Crypto_" + cryptoName, c.haveAmount);
				CallRpcOnCryptoChanged (cryptoName, c.haveAmount);
				break;
			}
		}
	}

	[ClientRpc]
	void RpcOnCryptoChanged(string cryptoName, float haveAmount){

		foreach (Crypto c in UIManager.instance.computerPanelComponent.cryptos)
		{
			if (c.name == cryptoName)
			{
				c.haveAmount = haveAmount;
				// The amount is always stored, but the panel is redrawn only when it is showing.
				if (UIManager.instance.computerPanelComponent.isActiveAndEnabled)
					UIManager.instance.computerPanelComponent.UpdateCryptoVisuals();
				break;
			}
		}
	}

	#endregion

	#region Furniture Store

	[Command]
	public void CmdOnSellBuyObject(NetworkInstanceId id){

		CallRpcOnSellBuyObject (id);
	}

	[ClientRpc]
	void RpcOnSellBuyObject(NetworkInstanceId id){

		GameObject go = ClientScene.FindLocalObject (id);
		if (go)
			go.GetComponent<Buy_Object> ().OnSell ();
	}

	#endregion

	#region Mining

	[Command]
	public void CmdSelectMining(string cryptoName){

		CallRpcSelectMining (cryptoName);
	}

	[ClientRpc]
	void RpcSelectMining(string cryptoName){

		foreach (Crypto c in UIManager.instance.computerPanelComponent.cryptos) {

			if (c.name == cryptoName) {

				// Every client records the chosen crypto so all peers show the same selection.
				MiningSetup.instance.crypto = c;
				break;
			}
		}

		if (isServer)
		{
			// Only the server mines. Stopping all coroutines first leaves just one Mine loop
			// running after a change. The choice is saved under a key built from the rig's
			// position.
			MiningSetup.instance.StopAllCoroutines();
			MiningSetup.instance.StartCoroutine(MiningSetup.instance.Mine());
			SaveGame.Save<string>("MiningSetup_" + GameManager.Vector3ToString(MiningSetup.instance.transform.position), cryptoName);
		}
	}

	#endregion

	#region Restaurant

	public void OnRestaurantWorkerHired(int type){

		CallCmdOnRestaurantWorkerHired (type);
	}

	[Command]
	void CmdOnRestaurantWorkerHired(int type){

		CallRpcOnRestaurantWorkerHired (type);
	}

	[ClientRpc]
	void RpcOnRestaurantWorkerHired(int type){

		// The worker type travels as an int and is cast back to RestaurantWorkerType on each
		// client.
		RestaurantManager.instance.OnWorkerHired((RestaurantWorkerType)type);
	}

	public void OnRestaurantWorkerFired(int type){

		CallCmdOnRestaurantWorkerFired (type);
	}

	[Command]
	void CmdOnRestaurantWorkerFired(int type){

		CallRpcOnRestaurantWorkerFired (type);
	}

	[ClientRpc]
	void RpcOnRestaurantWorkerFired(int type){

		RestaurantManager.instance.OnWorkerFired((RestaurantWorkerType)type);
	}

	#endregion

	#region Modification
	
	public void OnModificationPaint(NetworkInstanceId id, int index){

		CallCmdOnModificationPaint (id, index);
	}

	[Command]
	void CmdOnModificationPaint(NetworkInstanceId id, int index){

		CallRpcOnModificationPaint (id, index);
	}

	[ClientRpc]
	void RpcOnModificationPaint(NetworkInstanceId id, int index){

		GameObject go = ClientScene.FindLocalObject (id);
		// What the index selects is decided by Modification. The spoiler, roof scoop, exhaust and
		// rim handlers below use the same lookup and guard.
		if (go)
			go.GetComponent<Modification> ().Paint (index);
	}

	public void OnModificationSpoiler(NetworkInstanceId id, int index){

		CallCmdOnModificationSpoiler (id, index);
	}

	[Command]
	void CmdOnModificationSpoiler(NetworkInstanceId id, int index){

		CallRpcOnModificationSpoiler (id, index);
	}

	[ClientRpc]
	void RpcOnModificationSpoiler(NetworkInstanceId id, int index){

		GameObject go = ClientScene.FindLocalObject (id);
		if (go)
			go.GetComponent<Modification> ().Spoiler (index);
	}

	public void OnModificationRoofScoop(NetworkInstanceId id, int index){

		CallCmdOnModificationRoofScoop (id, index);
	}

	[Command]
	void CmdOnModificationRoofScoop(NetworkInstanceId id, int index){

		CallRpcOnModificationRoofScoop (id, index);
	}

	[ClientRpc]
	void RpcOnModificationRoofScoop(NetworkInstanceId id, int index){

		GameObject go = ClientScene.FindLocalObject (id);
		if (go)
			go.GetComponent<Modification> ().RoofScoop (index);
	}

	public void OnModificationExhaust(NetworkInstanceId id, int index){

		CallCmdOnModificationExhaust (id, index);
	}

	[Command]
	void CmdOnModificationExhaust(NetworkInstanceId id, int index){

		CallRpcOnModificationExhaust (id, index);
	}

	[ClientRpc]
	void RpcOnModificationExhaust(NetworkInstanceId id, int index){

		GameObject go = ClientScene.FindLocalObject (id);
		if (go)
			go.GetComponent<Modification> ().Exhaust (index);
	}

	public void OnModificationRim(NetworkInstanceId id, int index){

		CallCmdOnModificationRim (id, index);
	}

	[Command]
	void CmdOnModificationRim(NetworkInstanceId id, int index){

		CallRpcOnModificationRim (id, index);
	}

	[ClientRpc]
	void RpcOnModificationRim(NetworkInstanceId id, int index){

		GameObject go = ClientScene.FindLocalObject (id);
		if (go)
			go.GetComponent<Modification> ().Rim (index);
	}

	#endregion Modification

	#region Minigame

	public void OnMinigameInteract(NetworkInstanceId id){

		CallCmdOnMinigameInteract (id);
	}

	[Command]
	void CmdOnMinigameInteract(NetworkInstanceId id){

		CallRpcOnMinigameInteract (id);
	}

	[ClientRpc]
	void RpcOnMinigameInteract(NetworkInstanceId id){

		GameObject go = ClientScene.FindLocalObject (id);
		if (go)
			go.GetComponent<Minigame> ().OnPlayerJoin (netId);
	}

	public void OnMinigamePlayerExit(NetworkInstanceId id, NetworkInstanceId playerID){

		CallCmdOnMinigamePlayerExit (id, playerID);
	}

	[Command]
	void CmdOnMinigamePlayerExit(NetworkInstanceId id, NetworkInstanceId playerID){

		CallRpcOnMinigamePlayerExit (id, playerID);
	}

	[ClientRpc]
	void RpcOnMinigamePlayerExit(NetworkInstanceId id, NetworkInstanceId playerID){

		GameObject go = ClientScene.FindLocalObject (id);
		if (go)
			go.GetComponent<Minigame> ().OnPlayerExit (playerID);
	}

	public void ActivatePingPong(NetworkInstanceId id){

		CallCmdActivatePingPong (id);
	}

	[Command]
	void CmdActivatePingPong(NetworkInstanceId id){

		CallRpcActivatePingPong (id);
	}

	[ClientRpc]
	void RpcActivatePingPong(NetworkInstanceId id){

		GameObject go = ClientScene.FindLocalObject (id);
		if (go)
			go.GetComponent<PingPong> ().Activate ();
	}

	#endregion Minigame

	#region RestaurantIngredientMenu

	public void RestaurantBuyIngredient(string n, bool max){

		CallCmdRestaurantBuyIngredient (n, max);
	}

	[Command]
	void CmdRestaurantBuyIngredient(string n, bool max){

		// Runs only on the server, and the whole purchase is handled by RestaurantManager.
		RestaurantManager.instance.BuyIngredient (n, max);
	}

	public void RestaurantSellIngredient(string n, bool max){

		CallCmdRestaurantSellIngredient (n, max);
	}

	[Command]
	void CmdRestaurantSellIngredient(string n, bool max){

		RestaurantManager.instance.SellIngredient (n, max);
	}

	public void RestaurantIngredientAmountSet(string n, int amount){

		// Sends a ClientRpc directly without a command first, so this must be called on the
		// server.
		CallRpcRestaurantIngredientAmountSet (n, amount);
	}

	[ClientRpc]
	void RpcRestaurantIngredientAmountSet(string n, int amount){

		foreach (Ingredient i in RestaurantManager.instance.ingredients) {

			// There is no break, so every ingredient with this name is updated, and the menu is
			// refreshed once for each match.
			if (i.name == n) {

				i.amount = amount;
				RestaurantManager.instance.RefreshIngredientMenu ();
			}
		}
	}

	#endregion RestaurantIngredientMenu

	public void SetRestaurantOpenClosedSign(bool state){

		CallCmdSetRestaurantOpenClosedSign (state);
	}

	[Command]
	void CmdSetRestaurantOpenClosedSign(bool state){

		CallRpcSetRestaurantOpenClosedSign (state);

		// Closing makes every customer still waiting for food leave. Entries that have been
		// destroyed fail the null check and are skipped.
		if (state == false) {

			foreach (Customer_WantFood cwf in Customer_WantFood.customer_WantFoods) {

				if(cwf)
					cwf.Leave ();
			}
		}
	}

	[ClientRpc]
	void RpcSetRestaurantOpenClosedSign(bool state){

		// The texture is swapped only when the manager, the material and both textures exist.
		if(RestaurantManager.instance && RestaurantManager.instance.openedClosedMaterial && RestaurantManager.instance.openedTexture && RestaurantManager.instance.closedTexture)
			RestaurantManager.instance.openedClosedMaterial.mainTexture = state ? RestaurantManager.instance.openedTexture : RestaurantManager.instance.closedTexture;
	}

	public void ActivateFirstRecipe(){

		CallCmdActivateFirstRecipe ();
	}

	[Command]
	void CmdActivateFirstRecipe(){

		// Expects at least one recipe. Only the active flag is saved, not locked.
		RestaurantManager.instance.recipes [0].active = true;
		RestaurantManager.instance.recipes [0].locked = false;
		SaveGame.Save<bool> ("Recipe_" + RestaurantManager.instance.recipes [0].name, RestaurantManager.instance.recipes [0].active);
		SetRestaurantOpenClosedSign (true);
	}

	public void DisableAllRecipes(){

		CallCmdDisableAllRecipes ();
	}

	[Command]
	void CmdDisableAllRecipes(){

		foreach (Recipe r in RestaurantManager.instance.recipes) {

			r.active = false;
			SaveGame.Save<bool> ("Recipe_" + r.name, r.active);
		}
		// Every recipe is turned off and saved one by one before the sign is shown as closed.
		SetRestaurantOpenClosedSign (false);
	}

	#region Traffic

	public void ResetAllTraffic(){

		CallCmdResetAllTraffic ();
	}

	[Command]
	void CmdResetAllTraffic(){

		// A request within 10 seconds of the last reset is dropped, and clients are not faded.
		if (Time.time > lastTrafficResetTime + 10) {

			lastTrafficResetTime = Time.time;
			TrafficCar[] cars = FindObjectsOfType<TrafficCar> ();
			foreach (TrafficCar c in cars) {

				// Disabled cars are left as they are.
				if(c.enabled)
					c.ResetAll ();
			}
			CallRpcResetAllTraffic ();
		}
	}

	[ClientRpc]
	void RpcResetAllTraffic(){

		ScreenFader.instance.Fade (1);
	}

	#endregion
}

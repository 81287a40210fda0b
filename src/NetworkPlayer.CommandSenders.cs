/*
 * Sends player commands from this client to the server, or runs them in place on a host. Every
 * method takes the same three-way path. With no active client, it logs an error and drops the
 * call. When this object is the server, it calls the matching Cmd method directly with the same
 * arguments. Otherwise it writes a message and hands it to SendCommandInternal on channel 0. Each
 * message holds a zero short, the short 5, the command's kCmd hash as a packed uint and this
 * object's netId, then the arguments in parameter order. The receiver must read them back in that
 * exact order and type.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.Networking;
using TMPro;

public partial class NetworkPlayer : NetworkBehaviour {
	/// <summary>
	/// Sends a fuel addition. The amount is written as a raw four-byte float, so a value such as
	/// 2.5 arrives unchanged, and nothing here checks its sign or range.
	/// </summary>
	public void CallCmdOnFuelAdd(float amount)
	{
		// Without an active client there is no connection to send on. The call is logged as an
		// error and discarded, and nothing is queued or retried later.
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdOnFuelAdd called on server.");
			return;
		}
		// On a host the server logic runs in this same process. The Cmd method is invoked directly
		// and no bytes are written. Returning here keeps the command from running a second time
		// through the network path.
		if (isServer)
		{
			CmdOnFuelAdd(amount);
			return;
		}
		// A new writer is made for each call, so no buffer is shared between commands sent one
		// after another.
		NetworkWriter networkWriter = new NetworkWriter();
		// The two shorts come first, at fixed offsets, ahead of any command data. Every sender in
		// this class writes the same pair, so the header is identical for all commands.
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		// The packed kCmd hash is the only field that tells the receiver which command handler to
		// run. Pairing this payload with another command's hash would send the bytes to a handler
		// that expects different arguments.
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdOnFuelAdd);
		// This is the sender's own network id, which the receiver uses to find the object whose
		// handler runs. The component is looked up again on every send.
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(amount);
		// Channel 0 is passed for every command in this class. The string is this command's own
		// name, matching the one in the error log above.
		SendCommandInternal(networkWriter, 0, "CmdOnFuelAdd");
	}

	/// <summary>
	/// Sends an upgrade request. The upgrade kind travels as a plain number rather than a name.
	/// </summary>
	public void CallCmdOnUpgradeFromClient(UpgradeType type)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdOnUpgradeFromClient called on server.");
			return;
		}
		if (isServer)
		{
			CmdOnUpgradeFromClient(type);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdOnUpgradeFromClient);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// The enum is cast to int and written as a fixed four-byte int, not packed. The receiver
		// must read an int and cast it back. A numeric value with no named member is sent just as
		// it is.
		networkWriter.Write((int)type);
		SendCommandInternal(networkWriter, 0, "CmdOnUpgradeFromClient");
	}

	/// <summary>
	/// Carries a single bool after the header, so the whole payload is the header, the sender's
	/// netId and one flag.
	/// </summary>
	public void CallCmdTellEveryoneIsControllingState(bool newState)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdTellEveryoneIsControllingState called on server.");
			return;
		}
		if (isServer)
		{
			CmdTellEveryoneIsControllingState(newState);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdTellEveryoneIsControllingState);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(newState);
		SendCommandInternal(networkWriter, 0, "CmdTellEveryoneIsControllingState");
	}

	/// <summary>
	/// Sends an animation parameter change as a name and a bool.
	/// </summary>
	public void CallCmdAnimationUpdate(string name, bool value)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAnimationUpdate called on server.");
			return;
		}
		if (isServer)
		{
			CmdAnimationUpdate(name, value);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdAnimationUpdate);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// The name goes before the bool. Swapping these two writes would make the receiver read
		// part of the string as the flag.
		networkWriter.Write(name);
		networkWriter.Write(value);
		SendCommandInternal(networkWriter, 0, "CmdAnimationUpdate");
	}

	/// <summary>
	/// The trigger form carries only the parameter name, with no value, so its message ends right
	/// after the string.
	/// </summary>
	public void CallCmdAnimationUpdateTrigger(string name)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAnimationUpdateTrigger called on server.");
			return;
		}
		if (isServer)
		{
			CmdAnimationUpdateTrigger(name);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdAnimationUpdateTrigger);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(name);
		SendCommandInternal(networkWriter, 0, "CmdAnimationUpdateTrigger");
	}

	/// <summary>
	/// Sends an animation trigger for a customer. It carries a target id and a parameter name.
	/// </summary>
	public void CallCmdAnimationUpdateTriggerForCustomer(NetworkInstanceId id, string name)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAnimationUpdateTriggerForCustomer called on server.");
			return;
		}
		if (isServer)
		{
			CmdAnimationUpdateTriggerForCustomer(id, name);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdAnimationUpdateTriggerForCustomer);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// This id names the customer being animated, and it differs from the sender's netId
		// written just above. The message therefore carries two ids: the player sending it and the
		// object it acts on.
		networkWriter.Write(id);
		networkWriter.Write(name);
		SendCommandInternal(networkWriter, 0, "CmdAnimationUpdateTriggerForCustomer");
	}

	/// <summary>
	/// Sends a pump request for a vehicle. The payload is only the vehicle's id, placed after the
	/// sender's netId.
	/// </summary>
	public void CallCmdPumpVehicle(NetworkInstanceId id)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdPumpVehicle called on server.");
			return;
		}
		if (isServer)
		{
			CmdPumpVehicle(id);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdPumpVehicle);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		SendCommandInternal(networkWriter, 0, "CmdPumpVehicle");
	}

	/// <summary>
	/// Sets a bool animation parameter on a customer. It writes the id, the name and the state in
	/// that order.
	/// </summary>
	public void CallCmdAnimationUpdateBoolForCustomer(NetworkInstanceId id, string name, bool newState)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAnimationUpdateBoolForCustomer called on server.");
			return;
		}
		if (isServer)
		{
			CmdAnimationUpdateBoolForCustomer(id, name, newState);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdAnimationUpdateBoolForCustomer);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		networkWriter.Write(name);
		networkWriter.Write(newState);
		SendCommandInternal(networkWriter, 0, "CmdAnimationUpdateBoolForCustomer");
	}

	/// <summary>
	/// Sends the step before food is fetched for a customer. Its layout matches the after-step
	/// sender below, and the two differ only in their hash constant.
	/// </summary>
	public void CallCmdOnPreGetFoodForCustomer_WantFood(NetworkInstanceId id)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdOnPreGetFoodForCustomer_WantFood called on server.");
			return;
		}
		if (isServer)
		{
			CmdOnPreGetFoodForCustomer_WantFood(id);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdOnPreGetFoodForCustomer_WantFood);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// Only the customer id is sent, so the receiver must work out anything else about the
		// order from its own state.
		networkWriter.Write(id);
		SendCommandInternal(networkWriter, 0, "CmdOnPreGetFoodForCustomer_WantFood");
	}

	/// <summary>
	/// Sends the step after food is fetched for a customer. The kCmd hash alone tells the receiver
	/// this is the after step and not the before step.
	/// </summary>
	public void CallCmdOnAfterGetFoodForCustomer_WantFood(NetworkInstanceId id)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdOnAfterGetFoodForCustomer_WantFood called on server.");
			return;
		}
		if (isServer)
		{
			CmdOnAfterGetFoodForCustomer_WantFood(id);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdOnAfterGetFoodForCustomer_WantFood);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		SendCommandInternal(networkWriter, 0, "CmdOnAfterGetFoodForCustomer_WantFood");
	}

	/// <summary>
	/// Sends a request for restaurant info. The request takes no arguments.
	/// </summary>
	public void CallCmdRequestRestaurantInfo()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdRequestRestaurantInfo called on server.");
			return;
		}
		if (isServer)
		{
			CmdRequestRestaurantInfo();
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdRequestRestaurantInfo);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// Nothing follows the netId, so the payload is just the header and the sender's id.
		SendCommandInternal(networkWriter, 0, "CmdRequestRestaurantInfo");
	}

	/// <summary>
	/// Sets a bool on an animator named by id. It is laid out exactly like the customer and NPC
	/// bool senders, with only the hash telling them apart.
	/// </summary>
	public void CallCmdAnimationUpdateBoolForAnimator(NetworkInstanceId id, string name, bool newState)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAnimationUpdateBoolForAnimator called on server.");
			return;
		}
		if (isServer)
		{
			CmdAnimationUpdateBoolForAnimator(id, name, newState);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdAnimationUpdateBoolForAnimator);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		networkWriter.Write(name);
		networkWriter.Write(newState);
		SendCommandInternal(networkWriter, 0, "CmdAnimationUpdateBoolForAnimator");
	}

	/// <summary>
	/// Fires a trigger on an animator named by id. The id is written first, then the name.
	/// </summary>
	public void CallCmdAnimationUpdateTriggerForAnimator(NetworkInstanceId id, string name)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAnimationUpdateTriggerForAnimator called on server.");
			return;
		}
		if (isServer)
		{
			CmdAnimationUpdateTriggerForAnimator(id, name);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdAnimationUpdateTriggerForAnimator);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		networkWriter.Write(name);
		SendCommandInternal(networkWriter, 0, "CmdAnimationUpdateTriggerForAnimator");
	}

	/// <summary>
	/// Sets a bool animation parameter on an NPC. It writes the id, the name and the state, in the
	/// same order as the other bool-with-id senders.
	/// </summary>
	public void CallCmdAnimationUpdateBoolForNPC(NetworkInstanceId id, string name, bool newState)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAnimationUpdateBoolForNPC called on server.");
			return;
		}
		if (isServer)
		{
			CmdAnimationUpdateBoolForNPC(id, name, newState);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdAnimationUpdateBoolForNPC);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		networkWriter.Write(name);
		networkWriter.Write(newState);
		SendCommandInternal(networkWriter, 0, "CmdAnimationUpdateBoolForNPC");
	}

	/// <summary>
	/// Sends the player's view direction, packed as a position vector.
	/// </summary>
	public void CallCmdSendViewDirection(Vector3 pos)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSendViewDirection called on server.");
			return;
		}
		if (isServer)
		{
			CmdSendViewDirection(pos);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdSendViewDirection);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// The Vector3 is written as three floats, x then y then z, which adds twelve bytes of
		// payload.
		networkWriter.Write(pos);
		SendCommandInternal(networkWriter, 0, "CmdSendViewDirection");
	}

	/// <summary>
	/// Sends an interaction attempt. It carries the target object's id, the requested state and the
	/// id of the player doing it.
	/// </summary>
	public void CallCmdTryInteract(NetworkInstanceId netId, bool newState, NetworkInstanceId playerId)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdTryInteract called on server.");
			return;
		}
		if (isServer)
		{
			CmdTryInteract(netId, newState, playerId);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdTryInteract);
		// This explicit GetComponent<NetworkIdentity>().netId is the sender's id. The parameter
		// that is also named netId is written on the next line and names the object being
		// interacted with.
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(netId);
		networkWriter.Write(newState);
		// playerId comes last. It is sent separately from the sender's netId, so the two ids are
		// not required to match.
		networkWriter.Write(playerId);
		SendCommandInternal(networkWriter, 0, "CmdTryInteract");
	}

	/// <summary>
	/// Sends a request to leave the vehicle whose id is given.
	/// </summary>
	public void CallCmdVehicleExit(NetworkInstanceId id)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdVehicleExit called on server.");
			return;
		}
		if (isServer)
		{
			CmdVehicleExit(id);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdVehicleExit);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		SendCommandInternal(networkWriter, 0, "CmdVehicleExit");
	}

	/// <summary>
	/// Sends a discount change as a single integer.
	/// </summary>
	public void CallCmdDiscountChange(int newDiscount)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdDiscountChange called on server.");
			return;
		}
		if (isServer)
		{
			CmdDiscountChange(newDiscount);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdDiscountChange);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// The int is cast to uint and packed, so smaller values take fewer bytes. A negative
		// value, such as -5, becomes 4294967291 and takes the longest form. It comes back as -5
		// only if the receiver casts the packed value back to int.
		networkWriter.WritePackedUInt32((uint)newDiscount);
		SendCommandInternal(networkWriter, 0, "CmdDiscountChange");
	}

	/// <summary>
	/// Sends a request to destroy a networked object, named by its id. The server decides whether
	/// to act on it.
	/// </summary>
	public void CallCmdDestroyNetworkObject(NetworkInstanceId id)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdDestroyNetworkObject called on server.");
			return;
		}
		if (isServer)
		{
			CmdDestroyNetworkObject(id);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdDestroyNetworkObject);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		SendCommandInternal(networkWriter, 0, "CmdDestroyNetworkObject");
	}

	/// <summary>
	/// Sends a request to move an object. It writes the object's id, the target position as three
	/// floats and a rotate flag, in that order.
	/// </summary>
	public void CallCmdMoveObject(NetworkInstanceId id, Vector3 pos, bool rotate)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdMoveObject called on server.");
			return;
		}
		if (isServer)
		{
			CmdMoveObject(id, pos, rotate);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdMoveObject);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		networkWriter.Write(pos);
		networkWriter.Write(rotate);
		SendCommandInternal(networkWriter, 0, "CmdMoveObject");
	}

	/// <summary>
	/// Sends an object move that also names a sender.
	/// </summary>
	public void CallCmdMoveObjectWithSender(NetworkInstanceId id, Vector3 pos, NetworkInstanceId sender)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdMoveObjectWithSender called on server.");
			return;
		}
		if (isServer)
		{
			CmdMoveObjectWithSender(id, pos, sender);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdMoveObjectWithSender);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		networkWriter.Write(pos);
		// The sender id is written after the position, and it is separate from the header netId.
		// The receiver gets both and must know which one to use.
		networkWriter.Write(sender);
		SendCommandInternal(networkWriter, 0, "CmdMoveObjectWithSender");
	}

	/// <summary>
	/// Sets the cost of a carriable item. The new cost is written after the item's id as an
	/// unpacked four-byte float.
	/// </summary>
	public void CallCmdSetCarriableCost(NetworkInstanceId id, float newCost)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetCarriableCost called on server.");
			return;
		}
		if (isServer)
		{
			CmdSetCarriableCost(id, newCost);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdSetCarriableCost);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		networkWriter.Write(newCost);
		SendCommandInternal(networkWriter, 0, "CmdSetCarriableCost");
	}

	/// <summary>
	/// Marks a carriable item as not interactable. Only its id is sent, so the state set is decided
	/// by the receiver and not chosen here.
	/// </summary>
	public void CallCmdSetNotInteractableCarriable(NetworkInstanceId id)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetNotInteractableCarriable called on server.");
			return;
		}
		if (isServer)
		{
			CmdSetNotInteractableCarriable(id);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdSetNotInteractableCarriable);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		SendCommandInternal(networkWriter, 0, "CmdSetNotInteractableCarriable");
	}

	/// <summary>
	/// Sets the state of a soil slot, chosen by index.
	/// </summary>
	public void CallCmdChangeSoilStateWithIndex(int index, bool state)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdChangeSoilStateWithIndex called on server.");
			return;
		}
		if (isServer)
		{
			CmdChangeSoilStateWithIndex(index, state);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdChangeSoilStateWithIndex);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// The index is packed, so small indexes such as 3 fit in a single byte. No bounds check is
		// made here, so an out-of-range index reaches the receiver unchanged.
		networkWriter.WritePackedUInt32((uint)index);
		networkWriter.Write(state);
		SendCommandInternal(networkWriter, 0, "CmdChangeSoilStateWithIndex");
	}

	/// <summary>
	/// Sets the state of a toilet slot, chosen by index. It has the same layout as the soil sender,
	/// a packed index then a bool, and only the hash tells the two apart.
	/// </summary>
	public void CallCmdSetToiletToDirty(int index, bool state)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetToiletToDirty called on server.");
			return;
		}
		if (isServer)
		{
			CmdSetToiletToDirty(index, state);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdSetToiletToDirty);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)index);
		networkWriter.Write(state);
		SendCommandInternal(networkWriter, 0, "CmdSetToiletToDirty");
	}

	/// <summary>
	/// Sends a manual wash for the vehicle whose id is given.
	/// </summary>
	public void CallCmdOnVehicleManualWash(NetworkInstanceId id)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdOnVehicleManualWash called on server.");
			return;
		}
		if (isServer)
		{
			CmdOnVehicleManualWash(id);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdOnVehicleManualWash);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		SendCommandInternal(networkWriter, 0, "CmdOnVehicleManualWash");
	}

	/// <summary>
	/// Sends a request to turn off gas fill for a vehicle, named by its id.
	/// </summary>
	public void CallCmdDisableGasFill(NetworkInstanceId id)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdDisableGasFill called on server.");
			return;
		}
		if (isServer)
		{
			CmdDisableGasFill(id);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdDisableGasFill);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		SendCommandInternal(networkWriter, 0, "CmdDisableGasFill");
	}

	/// <summary>
	/// Sends a vehicle outline state. It writes the id, then the bool state.
	/// </summary>
	public void CallCmdChangeVehicleOutlineState(NetworkInstanceId id, bool state)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdChangeVehicleOutlineState called on server.");
			return;
		}
		if (isServer)
		{
			CmdChangeVehicleOutlineState(id, state);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdChangeVehicleOutlineState);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		networkWriter.Write(state);
		SendCommandInternal(networkWriter, 0, "CmdChangeVehicleOutlineState");
	}

	/// <summary>
	/// Reports that a fuel interaction with a vehicle has finished. It writes the vehicle's id,
	/// then a position vector as three floats.
	/// </summary>
	public void CallCmdOnVehicleFuelInteractionComplete(NetworkInstanceId id, Vector3 pos)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdOnVehicleFuelInteractionComplete called on server.");
			return;
		}
		if (isServer)
		{
			CmdOnVehicleFuelInteractionComplete(id, pos);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdOnVehicleFuelInteractionComplete);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		networkWriter.Write(pos);
		SendCommandInternal(networkWriter, 0, "CmdOnVehicleFuelInteractionComplete");
	}

	/// <summary>
	/// Sends a new station name as a single string.
	/// </summary>
	public void CallCmdStationNameChange(string newName)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdStationNameChange called on server.");
			return;
		}
		if (isServer)
		{
			CmdStationNameChange(newName);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdStationNameChange);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// The name is written as it is given. No length or content check happens on this side, so
		// any limit must be applied by the caller or the receiver.
		networkWriter.Write(newName);
		SendCommandInternal(networkWriter, 0, "CmdStationNameChange");
	}

	/// <summary>
	/// Orders a delivery truck with six item counts.
	/// </summary>
	public void CallCmdSpawnDeliveryTruck(int sodaCount, int iceCreamCount, int snackCount, int sardineCount, int beerCount, int cigaretteCount)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSpawnDeliveryTruck called on server.");
			return;
		}
		if (isServer)
		{
			CmdSpawnDeliveryTruck(sodaCount, iceCreamCount, snackCount, sardineCount, beerCount, cigaretteCount);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdSpawnDeliveryTruck);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		// The counts are packed in a fixed order: soda, ice cream, snack, sardine, beer,
		// cigarette. The receiver reads them positionally, so reordering these writes would swap
		// the quantities between products. A zero count still takes one byte.
		networkWriter.WritePackedUInt32((uint)sodaCount);
		networkWriter.WritePackedUInt32((uint)iceCreamCount);
		networkWriter.WritePackedUInt32((uint)snackCount);
		networkWriter.WritePackedUInt32((uint)sardineCount);
		networkWriter.WritePackedUInt32((uint)beerCount);
		networkWriter.WritePackedUInt32((uint)cigaretteCount);
		SendCommandInternal(networkWriter, 0, "CmdSpawnDeliveryTruck");
	}

	/// <summary>
	/// Orders a tanker truck. The fuel amount goes as an unpacked float.
	/// </summary>
	public void CallCmdSpawnTankerTruck(float fuelAmount)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSpawnTankerTruck called on server.");
			return;
		}
		if (isServer)
		{
			CmdSpawnTankerTruck(fuelAmount);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdSpawnTankerTruck);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(fuelAmount);
		SendCommandInternal(networkWriter, 0, "CmdSpawnTankerTruck");
	}

	/// <summary>
	/// Sends the text for the cash register display as a single string.
	/// </summary>
	public void CallCmdUpdateCashRegisterText(string text)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdUpdateCashRegisterText called on server.");
			return;
		}
		if (isServer)
		{
			CmdUpdateCashRegisterText(text);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdUpdateCashRegisterText);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(text);
		SendCommandInternal(networkWriter, 0, "CmdUpdateCashRegisterText");
	}

	/// <summary>
	/// Sends a bus door state change. It writes the bus's id, then the new bool state.
	/// </summary>
	public void CallCmdOnBusDoorStateChanged(NetworkInstanceId id, bool newState)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdOnBusDoorStateChanged called on server.");
			return;
		}
		if (isServer)
		{
			CmdOnBusDoorStateChanged(id, newState);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdOnBusDoorStateChanged);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		networkWriter.Write(newState);
		SendCommandInternal(networkWriter, 0, "CmdOnBusDoorStateChanged");
	}

	/// <summary>
	/// Sends a shopping cart's owner state. It writes the cart's id and a bool, in the same layout
	/// as the door and tow truck senders, so only the hash distinguishes them.
	/// </summary>
	public void CallCmdShoppingCartOwnerState(NetworkInstanceId id, bool newState)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdShoppingCartOwnerState called on server.");
			return;
		}
		if (isServer)
		{
			CmdShoppingCartOwnerState(id, newState);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdShoppingCartOwnerState);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		networkWriter.Write(newState);
		SendCommandInternal(networkWriter, 0, "CmdShoppingCartOwnerState");
	}

	/// <summary>
	/// Sends a change to a tow truck's controller state. It writes the truck's id, then the bool
	/// state.
	/// </summary>
	public void CallCmdOnTowTruckControllerStateChange(NetworkInstanceId id, bool newState)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdOnTowTruckControllerStateChange called on server.");
			return;
		}
		if (isServer)
		{
			CmdOnTowTruckControllerStateChange(id, newState);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write(MsgType.Command);
		networkWriter.WritePackedUInt32((uint)NetworkPlayer.kCmdCmdOnTowTruckControllerStateChange);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(id);
		networkWriter.Write(newState);
		SendCommandInternal(networkWriter, 0, "CmdOnTowTruckControllerStateChange");
	}

}

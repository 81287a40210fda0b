/*
 * Carries player commands between a client and the server over Unity's UNet layer. The static
 * InvokeCmd handlers run where the command is received. Each one checks that a server is active,
 * reads its arguments from the NetworkReader in a fixed order, casts the target behaviour to
 * NetworkPlayer and calls the matching Cmd method. The CallCmd methods run on the sending side. On
 * a host they call the Cmd method directly. On a remote client they write a header, a command id,
 * the player's own netId and the arguments into a NetworkWriter, then pass it to
 * SendCommandInternal. For any one command, the read order on the receiving side has to match the
 * write order on the sending side.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class NetworkPlayer : NetworkBehaviour
{
	/// <summary>
	/// Reads eight strings. C# evaluates arguments left to right, so the first string read binds to
	/// the first parameter, the second to the second, and so on. If the sending side changes its
	/// string order and this list does not, every value lands in the wrong parameter.
	/// </summary>
	protected static void InvokeCmdCmdBuyNPCWithNames(NetworkBehaviour obj, NetworkReader reader)
	{
		// The command runs only when a server is active. Otherwise the handler logs an error and
		// returns without touching the reader, so the payload is dropped.
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdBuyNPCWithNames called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdBuyNPCWithNames(reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString());
		}
	}

	/// <summary>
	/// The int arrives as a packed unsigned value and is cast back. Because the cast is unchecked,
	/// a value written as (uint)-1, which is 4294967295, comes back as -1, so negative ints survive
	/// the round trip.
	/// </summary>
	protected static void InvokeCmdCmdSpawnOnCashRegisterDepo(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpawnOnCashRegisterDepo called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdSpawnOnCashRegisterDepo((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Reads a network id first and a bool second, and the sender must write them in that order.
	/// The cast to NetworkPlayer throws InvalidCastException if the target behaviour is of another
	/// type.
	/// </summary>
	protected static void InvokeCmdCmdCustomerThiefState(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCustomerThiefState called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdCustomerThiefState(reader.ReadNetworkId(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// The enum is rebuilt from a raw Int32 with no range check. Any integer is passed on as is,
	/// including one that matches no named JobType member. The string follows the int in the
	/// payload.
	/// </summary>
	protected static void InvokeCmdCmdSpawnJob(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpawnJob called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdSpawnJob((JobType)reader.ReadInt32(), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads one 4-byte float. The multiplier handlers from here through the sardine one all have
	/// this shape and differ only in which Cmd method receives the value.
	/// </summary>
	protected static void InvokeCmdCmdOnChangeFuelPriceMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnChangeFuelPriceMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnChangeFuelPriceMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeSodaPriceMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnChangeSodaPriceMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnChangeSodaPriceMultiplier(reader.ReadSingle());
		}
	}

	/// <summary>
	/// The ice cream multiplier uses the same single-float layout as the fuel and soda handlers
	/// above it.
	/// </summary>
	protected static void InvokeCmdCmdOnChangeIceCreamMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnChangeIceCreamMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnChangeIceCreamMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeSnackMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnChangeSnackMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnChangeSnackMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeCarWashMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnChangeCarWashMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnChangeCarWashMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeWheelPumpMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnChangeWheelPumpMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnChangeWheelPumpMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeCigaretteMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnChangeCigaretteMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnChangeCigaretteMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeBeerMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnChangeBeerMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnChangeBeerMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeSardineMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnChangeSardineMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnChangeSardineMultiplier(reader.ReadSingle());
		}
	}

	/// <summary>
	/// ReadVector3 consumes three consecutive floats, x, then y, then z. The vector is the sole
	/// argument in this payload.
	/// </summary>
	protected static void InvokeCmdCmdHitToSoccerball(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdHitToSoccerball called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdHitToSoccerball(reader.ReadVector3());
		}
	}

	/// <summary>
	/// Passes the raw NetworkInstanceId on. Nothing in this handler checks that the id refers to a
	/// spawned object.
	/// </summary>
	protected static void InvokeCmdCmdDoBlackout(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDoBlackout called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdDoBlackout(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// A single string is the whole payload. If the string is empty, it is passed through
	/// unchanged.
	/// </summary>
	protected static void InvokeCmdCmdSetAllBillboards(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetAllBillboards called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdSetAllBillboards(reader.ReadString());
		}
	}

	/// <summary>
	/// The position comes before the string in the payload. The advertisement worker handler below
	/// reads the same Vector3-then-string layout.
	/// </summary>
	protected static void InvokeCmdCmdSpawnAdvertisementPlane(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpawnAdvertisementPlane called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdSpawnAdvertisementPlane(reader.ReadVector3(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdSpawnAdvertisementWorker(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSpawnAdvertisementWorker called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdSpawnAdvertisementWorker(reader.ReadVector3(), reader.ReadString());
		}
	}

	/// <summary>
	/// Reads a packed int first, then a float. The crypto change handler below reads a string then
	/// a float, so the two payloads are not interchangeable even though both end in a float.
	/// </summary>
	protected static void InvokeCmdCmdSyncCryptos(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSyncCryptos called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdSyncCryptos((int)reader.ReadPackedUInt32(), reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnCryptoResetted(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnCryptoResetted called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnCryptoResetted(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdOnCryptoChanged(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnCryptoChanged called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnCryptoChanged(reader.ReadString(), reader.ReadSingle());
		}
	}

	/// <summary>
	/// Only the object's network id is read. Whether this means selling or buying is decided by
	/// CmdOnSellBuyObject, not by anything in the payload.
	/// </summary>
	protected static void InvokeCmdCmdOnSellBuyObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnSellBuyObject called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnSellBuyObject(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdSelectMining(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSelectMining called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdSelectMining(reader.ReadString());
		}
	}

	/// <summary>
	/// The worker index arrives packed, so small non-negative values take few bytes on the wire.
	/// The fired handler below uses the same encoding.
	/// </summary>
	protected static void InvokeCmdCmdOnRestaurantWorkerHired(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnRestaurantWorkerHired called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnRestaurantWorkerHired((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOnRestaurantWorkerFired(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnRestaurantWorkerFired called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnRestaurantWorkerFired((int)reader.ReadPackedUInt32());
		}
	}

	/// <summary>
	/// Each modification handler reads the vehicle's network id first and then a packed int option.
	/// Paint, spoiler, roof scoop, exhaust and rim all share this two-field layout.
	/// </summary>
	protected static void InvokeCmdCmdOnModificationPaint(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnModificationPaint called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnModificationPaint(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOnModificationSpoiler(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnModificationSpoiler called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnModificationSpoiler(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOnModificationRoofScoop(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnModificationRoofScoop called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnModificationRoofScoop(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOnModificationExhaust(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnModificationExhaust called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnModificationExhaust(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOnModificationRim(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnModificationRim called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnModificationRim(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOnMinigameInteract(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnMinigameInteract called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnMinigameInteract(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Two network ids are read in sequence, and the first one read is passed as the first
	/// parameter. Swapping them on the sending side would swap their roles here.
	/// </summary>
	protected static void InvokeCmdCmdOnMinigamePlayerExit(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdOnMinigamePlayerExit called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdOnMinigamePlayerExit(reader.ReadNetworkId(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdActivatePingPong(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdActivatePingPong called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdActivatePingPong(reader.ReadNetworkId());
		}
	}

	/// <summary>
	/// Reads a string then a bool. The sell handler below uses the identical layout.
	/// </summary>
	protected static void InvokeCmdCmdRestaurantBuyIngredient(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRestaurantBuyIngredient called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdRestaurantBuyIngredient(reader.ReadString(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdRestaurantSellIngredient(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdRestaurantSellIngredient called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdRestaurantSellIngredient(reader.ReadString(), reader.ReadBoolean());
		}
	}

	/// <summary>
	/// The payload is a single bool, read with ReadBoolean.
	/// </summary>
	protected static void InvokeCmdCmdSetRestaurantOpenClosedSign(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdSetRestaurantOpenClosedSign called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdSetRestaurantOpenClosedSign(reader.ReadBoolean());
		}
	}

	/// <summary>
	/// This command carries no arguments, so the reader is left unread. The same holds for the
	/// recipe-disable and traffic-reset handlers that follow.
	/// </summary>
	protected static void InvokeCmdCmdActivateFirstRecipe(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdActivateFirstRecipe called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdActivateFirstRecipe();
		}
	}

	protected static void InvokeCmdCmdDisableAllRecipes(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdDisableAllRecipes called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdDisableAllRecipes();
		}
	}

	protected static void InvokeCmdCmdResetAllTraffic(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdResetAllTraffic called on client.");
		}
		else
		{
			((NetworkPlayer)obj).CmdResetAllTraffic();
		}
	}

	/// <summary>
	/// Sends the 64-bit id packed, followed by the name string. This method uses early returns
	/// while the senders below use an else-if chain, but both forms give the same three outcomes.
	/// </summary>
	public void CallCmdSendSteamID(ulong id, string chrname)
	{
		// Without an active client there is no connection to send on, so the call is logged and
		// dropped.
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSendSteamID called on server.");
			return;
		}
		// On a host the server is local, so the Cmd method runs directly with the original values
		// and nothing is serialized.
		if (isServer)
		{
			CmdSendSteamID(id, chrname);
			return;
		}
		NetworkWriter writer = new NetworkWriter();
		// The leading zero short and the message type form the header. The header must come before
		// the command id and netId, in exactly this order.
		writer.Write((short)0);
		writer.Write(MsgType.Command);
		// The server uses the command id to pick the matching handler, and the netId that follows
		// tells it which object receives the command.
		writer.WritePackedUInt32((uint)kCmdCmdSendSteamID);
		writer.Write(GetComponent<NetworkIdentity>().netId);
		// The ulong is packed, so smaller ids take fewer bytes on the wire. The string is written
		// after it and must be read after it.
		writer.WritePackedUInt64(id);
		writer.Write(chrname);
		// The message goes out on channel 0, with the command name passed alongside it.
		SendCommandInternal(writer, 0, "CmdSendSteamID");
	}

	/// <summary>
	/// A command with no parameters still writes the header, the command id and the netId, with
	/// nothing after them.
	/// </summary>
	public void CallCmdSendAllSteamIDs()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSendAllSteamIDs called on server.");
		}
		else if (isServer)
		{
			CmdSendAllSteamIDs();
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdSendAllSteamIDs);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			SendCommandInternal(writer, 0, "CmdSendAllSteamIDs");
		}
	}

	/// <summary>
	/// This sender follows the same three-way branch as the others: a missing client logs, a host
	/// calls directly, and a remote client serializes.
	/// </summary>
	public void CallCmdSendPosition()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSendPosition called on server.");
		}
		else if (isServer)
		{
			CmdSendPosition();
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdSendPosition);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			SendCommandInternal(writer, 0, "CmdSendPosition");
		}
	}

	public void CallCmdVehicleInfo()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdVehicleInfo called on server.");
		}
		else if (isServer)
		{
			CmdVehicleInfo();
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdVehicleInfo);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			SendCommandInternal(writer, 0, "CmdVehicleInfo");
		}
	}

	public void CallCmdRequestModification()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdRequestModification called on server.");
		}
		else if (isServer)
		{
			CmdRequestModification();
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdRequestModification);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			SendCommandInternal(writer, 0, "CmdRequestModification");
		}
	}

	/// <summary>
	/// This sender also carries no arguments, so on a remote client the payload ends with the
	/// netId.
	/// </summary>
	public void CallCmdVehicleEnterStateSync()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdVehicleEnterStateSync called on server.");
		}
		else if (isServer)
		{
			CmdVehicleEnterStateSync();
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdVehicleEnterStateSync);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			SendCommandInternal(writer, 0, "CmdVehicleEnterStateSync");
		}
	}

	public void CallCmdRequestBuyInfo()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdRequestBuyInfo called on server.");
		}
		else if (isServer)
		{
			CmdRequestBuyInfo();
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdRequestBuyInfo);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			SendCommandInternal(writer, 0, "CmdRequestBuyInfo");
		}
	}

	public void CallCmdRequestGasCost()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdRequestGasCost called on server.");
		}
		else if (isServer)
		{
			CmdRequestGasCost();
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdRequestGasCost);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			SendCommandInternal(writer, 0, "CmdRequestGasCost");
		}
	}

	public void CallCmdRequestUpgrades()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdRequestUpgrades called on server.");
		}
		else if (isServer)
		{
			CmdRequestUpgrades();
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdRequestUpgrades);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			SendCommandInternal(writer, 0, "CmdRequestUpgrades");
		}
	}

	/// <summary>
	/// A NetworkInstanceId argument is written after the sender's own netId. The payload therefore
	/// carries two ids, the player's first and the requested object's second.
	/// </summary>
	public void CallCmdRequestBuyInfoForBuy_Object(NetworkInstanceId id)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdRequestBuyInfoForBuy_Object called on server.");
		}
		else if (isServer)
		{
			CmdRequestBuyInfoForBuy_Object(id);
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdRequestBuyInfoForBuy_Object);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			writer.Write(id);
			SendCommandInternal(writer, 0, "CmdRequestBuyInfoForBuy_Object");
		}
	}

	public void CallCmdRequestCustomization()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdRequestCustomization called on server.");
		}
		else if (isServer)
		{
			CmdRequestCustomization();
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdRequestCustomization);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			SendCommandInternal(writer, 0, "CmdRequestCustomization");
		}
	}

	/// <summary>
	/// The cost is cast to uint before packing. A negative cost such as -1 becomes 4294967295,
	/// which takes the longest packed form, and a receiver that casts back to int recovers -1.
	/// </summary>
	public void CallCmdSendGasAreaCost(int newCost)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSendGasAreaCost called on server.");
		}
		else if (isServer)
		{
			CmdSendGasAreaCost(newCost);
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdSendGasAreaCost);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			writer.WritePackedUInt32((uint)newCost);
			SendCommandInternal(writer, 0, "CmdSendGasAreaCost");
		}
	}

	/// <summary>
	/// This request sends no data beyond the sender's netId.
	/// </summary>
	public void CallCmdRequestControllingInfo()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdRequestControllingInfo called on server.");
		}
		else if (isServer)
		{
			CmdRequestControllingInfo();
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdRequestControllingInfo);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			SendCommandInternal(writer, 0, "CmdRequestControllingInfo");
		}
	}

	public void CallCmdRequestStationInfo()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdRequestStationInfo called on server.");
		}
		else if (isServer)
		{
			CmdRequestStationInfo();
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdRequestStationInfo);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			SendCommandInternal(writer, 0, "CmdRequestStationInfo");
		}
	}

	/// <summary>
	/// The float is written raw as four bytes, so an amount such as 12.5 reaches the server exactly
	/// as the float holds it.
	/// </summary>
	public void CallCmdOnAddCash(float amount)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdOnAddCash called on server.");
		}
		else if (isServer)
		{
			CmdOnAddCash(amount);
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdOnAddCash);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			writer.Write(amount);
			SendCommandInternal(writer, 0, "CmdOnAddCash");
		}
	}

	/// <summary>
	/// Serialized the same way as CallCmdOnAddCash. Only the command id differs, and that id
	/// decides which server method handles the amount.
	/// </summary>
	public void CallCmdOnAddCashToMe(float amount)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdOnAddCashToMe called on server.");
		}
		else if (isServer)
		{
			CmdOnAddCashToMe(amount);
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdOnAddCashToMe);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			writer.Write(amount);
			SendCommandInternal(writer, 0, "CmdOnAddCashToMe");
		}
	}

	/// <summary>
	/// Uses the same packed cast as the gas cost, so -5 becomes 4294967291 on the wire. On a host
	/// the int reaches CmdOnReputationAdd directly with no cast at all.
	/// </summary>
	public void CallCmdOnReputationAdd(int amount)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdOnReputationAdd called on server.");
		}
		else if (isServer)
		{
			CmdOnReputationAdd(amount);
		}
		else
		{
			NetworkWriter writer = new NetworkWriter();
			writer.Write((short)0);
			writer.Write(MsgType.Command);
			writer.WritePackedUInt32((uint)kCmdCmdOnReputationAdd);
			writer.Write(GetComponent<NetworkIdentity>().netId);
			// A receiving handler must read this value with ReadPackedUInt32 and cast it to int.
			// Reading it with ReadInt32 would misalign every value that comes after it.
			writer.WritePackedUInt32((uint)amount);
			SendCommandInternal(writer, 0, "CmdOnReputationAdd");
		}
	}
}

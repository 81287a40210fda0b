using UnityEngine;
using UnityEngine.Networking;

public partial class NetworkPlayer : NetworkBehaviour
{
	protected static void InvokeCmdCmdBuyNPCWithNames(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdBuyNPCWithNames called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdBuyNPCWithNames(reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdSpawnOnCashRegisterDepo(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdSpawnOnCashRegisterDepo called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdSpawnOnCashRegisterDepo((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdCustomerThiefState(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdCustomerThiefState called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdCustomerThiefState(reader.ReadNetworkId(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdSpawnJob(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdSpawnJob called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdSpawnJob((JobType)reader.ReadInt32(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdOnChangeFuelPriceMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnChangeFuelPriceMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnChangeFuelPriceMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeSodaPriceMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnChangeSodaPriceMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnChangeSodaPriceMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeIceCreamMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnChangeIceCreamMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnChangeIceCreamMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeSnackMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnChangeSnackMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnChangeSnackMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeCarWashMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnChangeCarWashMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnChangeCarWashMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeWheelPumpMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnChangeWheelPumpMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnChangeWheelPumpMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeCigaretteMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnChangeCigaretteMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnChangeCigaretteMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeBeerMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnChangeBeerMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnChangeBeerMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnChangeSardineMultiplier(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnChangeSardineMultiplier called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnChangeSardineMultiplier(reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdHitToSoccerball(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdHitToSoccerball called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdHitToSoccerball(reader.ReadVector3());
		}
	}

	protected static void InvokeCmdCmdDoBlackout(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdDoBlackout called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdDoBlackout(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdSetAllBillboards(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdSetAllBillboards called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdSetAllBillboards(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdSpawnAdvertisementPlane(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdSpawnAdvertisementPlane called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdSpawnAdvertisementPlane(reader.ReadVector3(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdSpawnAdvertisementWorker(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdSpawnAdvertisementWorker called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdSpawnAdvertisementWorker(reader.ReadVector3(), reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdSyncCryptos(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdSyncCryptos called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdSyncCryptos((int)reader.ReadPackedUInt32(), reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnCryptoResetted(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnCryptoResetted called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnCryptoResetted(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdOnCryptoChanged(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnCryptoChanged called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnCryptoChanged(reader.ReadString(), reader.ReadSingle());
		}
	}

	protected static void InvokeCmdCmdOnSellBuyObject(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnSellBuyObject called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnSellBuyObject(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdSelectMining(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdSelectMining called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdSelectMining(reader.ReadString());
		}
	}

	protected static void InvokeCmdCmdOnRestaurantWorkerHired(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnRestaurantWorkerHired called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnRestaurantWorkerHired((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOnRestaurantWorkerFired(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnRestaurantWorkerFired called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnRestaurantWorkerFired((int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOnModificationPaint(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnModificationPaint called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnModificationPaint(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOnModificationSpoiler(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnModificationSpoiler called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnModificationSpoiler(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOnModificationRoofScoop(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnModificationRoofScoop called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnModificationRoofScoop(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOnModificationExhaust(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnModificationExhaust called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnModificationExhaust(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOnModificationRim(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnModificationRim called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnModificationRim(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
		}
	}

	protected static void InvokeCmdCmdOnMinigameInteract(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnMinigameInteract called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnMinigameInteract(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdOnMinigamePlayerExit(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdOnMinigamePlayerExit called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdOnMinigamePlayerExit(reader.ReadNetworkId(), reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdActivatePingPong(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdActivatePingPong called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdActivatePingPong(reader.ReadNetworkId());
		}
	}

	protected static void InvokeCmdCmdRestaurantBuyIngredient(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdRestaurantBuyIngredient called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdRestaurantBuyIngredient(reader.ReadString(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdRestaurantSellIngredient(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdRestaurantSellIngredient called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdRestaurantSellIngredient(reader.ReadString(), reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdSetRestaurantOpenClosedSign(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdSetRestaurantOpenClosedSign called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdSetRestaurantOpenClosedSign(reader.ReadBoolean());
		}
	}

	protected static void InvokeCmdCmdActivateFirstRecipe(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdActivateFirstRecipe called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdActivateFirstRecipe();
		}
	}

	protected static void InvokeCmdCmdDisableAllRecipes(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdDisableAllRecipes called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdDisableAllRecipes();
		}
	}

	protected static void InvokeCmdCmdResetAllTraffic(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError((object)"Command CmdResetAllTraffic called on client.");
		}
		else
		{
			((NetworkPlayer)(object)obj).CmdResetAllTraffic();
		}
	}

	public void CallCmdSendSteamID(ulong id, string chrname)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdSendSteamID called on server.");
			return;
		}
		if (((NetworkBehaviour)this).isServer)
		{
			CmdSendSteamID(id, chrname);
			return;
		}
		NetworkWriter val = new NetworkWriter();
		val.Write((short)0);
		val.Write((short)5);
		val.WritePackedUInt32((uint)kCmdCmdSendSteamID);
		val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
		val.WritePackedUInt64(id);
		val.Write(chrname);
		((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdSendSteamID");
	}

	public void CallCmdSendAllSteamIDs()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdSendAllSteamIDs called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdSendAllSteamIDs();
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdSendAllSteamIDs);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdSendAllSteamIDs");
		}
	}

	public void CallCmdSendPosition()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdSendPosition called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdSendPosition();
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdSendPosition);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdSendPosition");
		}
	}

	public void CallCmdVehicleInfo()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdVehicleInfo called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdVehicleInfo();
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdVehicleInfo);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdVehicleInfo");
		}
	}

	public void CallCmdRequestModification()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdRequestModification called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdRequestModification();
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdRequestModification);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdRequestModification");
		}
	}

	public void CallCmdVehicleEnterStateSync()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdVehicleEnterStateSync called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdVehicleEnterStateSync();
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdVehicleEnterStateSync);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdVehicleEnterStateSync");
		}
	}

	public void CallCmdRequestBuyInfo()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdRequestBuyInfo called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdRequestBuyInfo();
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdRequestBuyInfo);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdRequestBuyInfo");
		}
	}

	public void CallCmdRequestGasCost()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdRequestGasCost called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdRequestGasCost();
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdRequestGasCost);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdRequestGasCost");
		}
	}

	public void CallCmdRequestUpgrades()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdRequestUpgrades called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdRequestUpgrades();
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdRequestUpgrades);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdRequestUpgrades");
		}
	}

	public void CallCmdRequestBuyInfoForBuy_Object(NetworkInstanceId id)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdRequestBuyInfoForBuy_Object called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdRequestBuyInfoForBuy_Object(id);
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdRequestBuyInfoForBuy_Object);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			val.Write(id);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdRequestBuyInfoForBuy_Object");
		}
	}

	public void CallCmdRequestCustomization()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdRequestCustomization called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdRequestCustomization();
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdRequestCustomization);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdRequestCustomization");
		}
	}

	public void CallCmdSendGasAreaCost(int newCost)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdSendGasAreaCost called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdSendGasAreaCost(newCost);
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdSendGasAreaCost);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			val.WritePackedUInt32((uint)newCost);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdSendGasAreaCost");
		}
	}

	public void CallCmdRequestControllingInfo()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdRequestControllingInfo called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdRequestControllingInfo();
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdRequestControllingInfo);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdRequestControllingInfo");
		}
	}

	public void CallCmdRequestStationInfo()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdRequestStationInfo called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdRequestStationInfo();
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdRequestStationInfo);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdRequestStationInfo");
		}
	}

	public void CallCmdOnAddCash(float amount)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdOnAddCash called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdOnAddCash(amount);
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdOnAddCash);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			val.Write(amount);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdOnAddCash");
		}
	}

	public void CallCmdOnAddCashToMe(float amount)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdOnAddCashToMe called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdOnAddCashToMe(amount);
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdOnAddCashToMe);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			val.Write(amount);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdOnAddCashToMe");
		}
	}

	public void CallCmdOnReputationAdd(int amount)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError((object)"Command function CmdOnReputationAdd called on server.");
		}
		else if (((NetworkBehaviour)this).isServer)
		{
			CmdOnReputationAdd(amount);
		}
		else
		{
			NetworkWriter val = new NetworkWriter();
			val.Write((short)0);
			val.Write((short)5);
			val.WritePackedUInt32((uint)kCmdCmdOnReputationAdd);
			val.Write(((Component)this).GetComponent<NetworkIdentity>().netId);
			val.WritePackedUInt32((uint)amount);
			((NetworkBehaviour)this).SendCommandInternal(val, 0, "CmdOnReputationAdd");
		}
	}
}

/*
 * Sends server-to-client RPCs for a NetworkPlayer. Each CallRpc method serializes its arguments
 * and hands the message to SendRPCInternal. StartRpc writes the shared header: a zero short slot,
 * MsgType.Rpc, the RPC's id constant as a packed uint, and this object's netId. Each sender then
 * appends its payload after that header in parameter order. Each sender first requires
 * NetworkServer.active; on a client it logs an error and returns without building a writer, so
 * nothing is sent. Every send uses channel 0, and ints are written as packed unsigned values while
 * enums go out as 32-bit ints.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class NetworkPlayer
{
    /// <summary>
    /// A new writer is built for each call, so no buffer state is shared between sends.
    /// </summary>
    private NetworkWriter StartRpc(int rpcHash)
    {
        NetworkWriter writer = new NetworkWriter();
        // A two-byte zero slot comes first, ahead of the message type. The header fields must keep
        // this order because they are read back by position.
        writer.Write((short)0);
        // MsgType.Rpc labels the message as an RPC for the receiving side.
        writer.Write(MsgType.Rpc);
        // The RPC's id constant, cast to uint and packed, selects which RPC the following payload
        // belongs to.
        writer.WritePackedUInt32((uint)rpcHash);
        // The netId of this object's NetworkIdentity names the object the RPC is for. GetComponent
        // runs on every call and needs that component on the same GameObject.
        writer.Write(GetComponent<NetworkIdentity>().netId);
        return writer;
    }

    /// <summary>
    /// Writes the header plus one NetworkInstanceId, then sends on channel 0 under the RPC's name.
    /// </summary>
    public void CallRpcVehicleEnterStateSync(NetworkInstanceId id)
    {
        // Checked before StartRpc, so a client call allocates no writer and only logs.
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcVehicleEnterStateSync called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcVehicleEnterStateSync);
        writer.Write(id);
        // SendRPCInternal is NetworkBehaviour's send step; it takes the finished writer, channel
        // id 0, and the RPC name.
        SendRPCInternal(writer, 0, "RpcVehicleEnterStateSync");
    }

    /// <summary>
    /// One id after the header.
    /// </summary>
    public void CallRpcRequestBuyInfoForVehicle(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcRequestBuyInfoForVehicle called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcRequestBuyInfoForVehicle);
        writer.Write(id);
        SendRPCInternal(writer, 0, "RpcRequestBuyInfoForVehicle");
    }

    /// <summary>
    /// One id after the header.
    /// </summary>
    public void CallRpcRequestBuyInfoForBuy_Object(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcRequestBuyInfoForBuy_Object called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcRequestBuyInfoForBuy_Object);
        writer.Write(id);
        SendRPCInternal(writer, 0, "RpcRequestBuyInfoForBuy_Object");
    }

    /// <summary>
    /// No payload: the header alone tells receivers which RPC to run on which object.
    /// </summary>
    public void CallRpcRequestCustomization()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcRequestCustomization called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcRequestCustomization);
        SendRPCInternal(writer, 0, "RpcRequestCustomization");
    }

    /// <summary>
    /// A packed int. A cost of 120 fits in one byte, while a negative cost is first reinterpreted
    /// as a large uint (-1 becomes 4294967295) and takes the packed format's longest encoding.
    /// </summary>
    public void CallRpcSendGasAreaCost(int newCost)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSendGasAreaCost called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSendGasAreaCost);
        writer.WritePackedUInt32((uint)newCost);
        SendRPCInternal(writer, 0, "RpcSendGasAreaCost");
    }

    /// <summary>
    /// Id then two bools, in the order the parameters list them.
    /// </summary>
    public void CallRpcRequestControllingInfo(NetworkInstanceId id, bool controlState, bool buyState)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcRequestControllingInfo called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcRequestControllingInfo);
        writer.Write(id);
        writer.Write(controlState);
        writer.Write(buyState);
        SendRPCInternal(writer, 0, "RpcRequestControllingInfo");
    }

    /// <summary>
    /// Name string, two packed ints, then a float. Any reader of this payload has to take the four
    /// fields in exactly this order.
    /// </summary>
    public void CallRpcRequestStationInfo(string stationName, int discount, int reputation, float cash)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcRequestStationInfo called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcRequestStationInfo);
        writer.Write(stationName);
        writer.WritePackedUInt32((uint)discount);
        writer.WritePackedUInt32((uint)reputation);
        writer.Write(cash);
        SendRPCInternal(writer, 0, "RpcRequestStationInfo");
    }

    /// <summary>
    /// Header only, with no arguments.
    /// </summary>
    public void CallRpcRestartToBasePosition()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcRestartToBasePosition called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcRestartToBasePosition);
        SendRPCInternal(writer, 0, "RpcRestartToBasePosition");
    }

    /// <summary>
    /// Two floats, the change and then the total, each written as 4 raw bytes.
    /// </summary>
    public void CallRpcOnAddCash(float amount, float totalAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnAddCash called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnAddCash);
        writer.Write(amount);
        writer.Write(totalAmount);
        SendRPCInternal(writer, 0, "RpcOnAddCash");
    }

    /// <summary>
    /// Two packed ints; small values such as 5 and 130 take one byte each.
    /// </summary>
    public void CallRpcOnReputationAdd(int amount, int totalAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnReputationAdd called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnReputationAdd);
        writer.WritePackedUInt32((uint)amount);
        writer.WritePackedUInt32((uint)totalAmount);
        SendRPCInternal(writer, 0, "RpcOnReputationAdd");
    }

    /// <summary>
    /// One float.
    /// </summary>
    public void CallRpcOnFuelAdd(float newAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnFuelAdd called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnFuelAdd);
        writer.Write(newAmount);
        SendRPCInternal(writer, 0, "RpcOnFuelAdd");
    }

    /// <summary>
    /// The enum is written as a plain 32-bit int, not packed, so it always takes 4 bytes whatever
    /// its value.
    /// </summary>
    public void CallRpcOnUpgradeFromClient(UpgradeType type)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnUpgradeFromClient called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnUpgradeFromClient);
        writer.Write((int)type);
        SendRPCInternal(writer, 0, "RpcOnUpgradeFromClient");
    }

    /// <summary>
    /// One bool.
    /// </summary>
    public void CallRpcTellEveryoneIsControllingState(bool newState)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcTellEveryoneIsControllingState called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcTellEveryoneIsControllingState);
        writer.Write(newState);
        SendRPCInternal(writer, 0, "RpcTellEveryoneIsControllingState");
    }

    /// <summary>
    /// String then bool.
    /// </summary>
    public void CallRpcAnimationUpdate(string name, bool value)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAnimationUpdate called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcAnimationUpdate);
        writer.Write(name);
        writer.Write(value);
        SendRPCInternal(writer, 0, "RpcAnimationUpdate");
    }

    /// <summary>
    /// One string.
    /// </summary>
    public void CallRpcAnimationUpdateTrigger(string name)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAnimationUpdateTrigger called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcAnimationUpdateTrigger);
        writer.Write(name);
        SendRPCInternal(writer, 0, "RpcAnimationUpdateTrigger");
    }

    /// <summary>
    /// Id then string.
    /// </summary>
    public void CallRpcAnimationUpdateTriggerForCustomer(NetworkInstanceId id, string name)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAnimationUpdateTriggerForCustomer called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcAnimationUpdateTriggerForCustomer);
        writer.Write(id);
        writer.Write(name);
        SendRPCInternal(writer, 0, "RpcAnimationUpdateTriggerForCustomer");
    }

    /// <summary>
    /// Id, string, bool; the animator and NPC bool variants below write the same layout.
    /// </summary>
    public void CallRpcAnimationUpdateBoolForCustomer(NetworkInstanceId id, string name, bool newState)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAnimationUpdateBoolForCustomer called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcAnimationUpdateBoolForCustomer);
        writer.Write(id);
        writer.Write(name);
        writer.Write(newState);
        SendRPCInternal(writer, 0, "RpcAnimationUpdateBoolForCustomer");
    }

    /// <summary>
    /// One id; the After variant below writes the same.
    /// </summary>
    public void CallRpcOnPreGetFoodForCustomer_WantFood(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnPreGetFoodForCustomer_WantFood called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnPreGetFoodForCustomer_WantFood);
        writer.Write(id);
        SendRPCInternal(writer, 0, "RpcOnPreGetFoodForCustomer_WantFood");
    }

    /// <summary>
    /// One id.
    /// </summary>
    public void CallRpcOnAfterGetFoodForCustomer_WantFood(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnAfterGetFoodForCustomer_WantFood called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnAfterGetFoodForCustomer_WantFood);
        writer.Write(id);
        SendRPCInternal(writer, 0, "RpcOnAfterGetFoodForCustomer_WantFood");
    }

    /// <summary>
    /// Id, string, bool, like the customer bool variant.
    /// </summary>
    public void CallRpcAnimationUpdateBoolForAnimator(NetworkInstanceId id, string name, bool newState)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAnimationUpdateBoolForAnimator called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcAnimationUpdateBoolForAnimator);
        writer.Write(id);
        writer.Write(name);
        writer.Write(newState);
        SendRPCInternal(writer, 0, "RpcAnimationUpdateBoolForAnimator");
    }

    /// <summary>
    /// Id then string, like the customer trigger variant.
    /// </summary>
    public void CallRpcAnimationUpdateTriggerForAnimator(NetworkInstanceId id, string name)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAnimationUpdateTriggerForAnimator called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcAnimationUpdateTriggerForAnimator);
        writer.Write(id);
        writer.Write(name);
        SendRPCInternal(writer, 0, "RpcAnimationUpdateTriggerForAnimator");
    }

    /// <summary>
    /// Id, string, bool.
    /// </summary>
    public void CallRpcAnimationUpdateBoolForNPC(NetworkInstanceId id, string name, bool newState)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAnimationUpdateBoolForNPC called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcAnimationUpdateBoolForNPC);
        writer.Write(id);
        writer.Write(name);
        writer.Write(newState);
        SendRPCInternal(writer, 0, "RpcAnimationUpdateBoolForNPC");
    }

    /// <summary>
    /// Write(Vector3) puts three floats after the header, x then y then z.
    /// </summary>
    public void CallRpcSendViewDirection(Vector3 pos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSendViewDirection called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSendViewDirection);
        writer.Write(pos);
        SendRPCInternal(writer, 0, "RpcSendViewDirection");
    }

    /// <summary>
    /// Two NetworkInstanceIds around a bool. Both ids share a type, so only their position
    /// distinguishes the target from the player.
    /// </summary>
    public void CallRpcInteract(NetworkInstanceId netId, bool newState, NetworkInstanceId playerId)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcInteract called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcInteract);
        writer.Write(netId);
        writer.Write(newState);
        writer.Write(playerId);
        SendRPCInternal(writer, 0, "RpcInteract");
    }

    /// <summary>
    /// One id.
    /// </summary>
    public void CallRpcVehicleExit(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcVehicleExit called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcVehicleExit);
        writer.Write(id);
        SendRPCInternal(writer, 0, "RpcVehicleExit");
    }

    /// <summary>
    /// Packed discount. A discount of 15 takes one byte, and a negative one takes the longest
    /// packed form.
    /// </summary>
    public void CallRpcDiscountChange(int newDiscount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDiscountChange called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcDiscountChange);
        writer.WritePackedUInt32((uint)newDiscount);
        SendRPCInternal(writer, 0, "RpcDiscountChange");
    }

    /// <summary>
    /// Id, Vector3, bool.
    /// </summary>
    public void CallRpcMoveObject(NetworkInstanceId id, Vector3 pos, bool rotate)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcMoveObject called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcMoveObject);
        writer.Write(id);
        writer.Write(pos);
        writer.Write(rotate);
        SendRPCInternal(writer, 0, "RpcMoveObject");
    }

    /// <summary>
    /// Same as CallRpcMoveObject, but a second id replaces the bool.
    /// </summary>
    public void CallRpcMoveObjectWithSender(NetworkInstanceId id, Vector3 pos, NetworkInstanceId sender)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcMoveObjectWithSender called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcMoveObjectWithSender);
        writer.Write(id);
        writer.Write(pos);
        writer.Write(sender);
        SendRPCInternal(writer, 0, "RpcMoveObjectWithSender");
    }

    /// <summary>
    /// Id then a float.
    /// </summary>
    public void CallRpcSetCarriableCost(NetworkInstanceId id, float newCost)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSetCarriableCost called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSetCarriableCost);
        writer.Write(id);
        writer.Write(newCost);
        SendRPCInternal(writer, 0, "RpcSetCarriableCost");
    }

    /// <summary>
    /// One id.
    /// </summary>
    public void CallRpcSetNotInteractableCarriable(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSetNotInteractableCarriable called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSetNotInteractableCarriable);
        writer.Write(id);
        SendRPCInternal(writer, 0, "RpcSetNotInteractableCarriable");
    }

    /// <summary>
    /// Packed index, then bool.
    /// </summary>
    public void CallRpcChangeSoilStateWithIndex(int index, bool state)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcChangeSoilStateWithIndex called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcChangeSoilStateWithIndex);
        writer.WritePackedUInt32((uint)index);
        writer.Write(state);
        SendRPCInternal(writer, 0, "RpcChangeSoilStateWithIndex");
    }

    /// <summary>
    /// Same packed-index-and-bool layout as the soil sender.
    /// </summary>
    public void CallRpcSetToiletToDirty(int index, bool state)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSetToiletToDirty called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSetToiletToDirty);
        writer.WritePackedUInt32((uint)index);
        writer.Write(state);
        SendRPCInternal(writer, 0, "RpcSetToiletToDirty");
    }

    /// <summary>
    /// A single bool and no id; the only object named is this player, through the header.
    /// </summary>
    public void CallRpcCarWashMachineDisable(bool newState)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcCarWashMachineDisable called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcCarWashMachineDisable);
        writer.Write(newState);
        SendRPCInternal(writer, 0, "RpcCarWashMachineDisable");
    }

    /// <summary>
    /// One id.
    /// </summary>
    public void CallRpcOnVehicleManualWash(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnVehicleManualWash called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnVehicleManualWash);
        writer.Write(id);
        SendRPCInternal(writer, 0, "RpcOnVehicleManualWash");
    }

    /// <summary>
    /// A single bool, like CallRpcCarWashMachineDisable.
    /// </summary>
    public void CallRpcLiftMachineDisable(bool newState)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcLiftMachineDisable called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcLiftMachineDisable);
        writer.Write(newState);
        SendRPCInternal(writer, 0, "RpcLiftMachineDisable");
    }

    /// <summary>
    /// One id.
    /// </summary>
    public void CallRpcDisableGasFill(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDisableGasFill called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcDisableGasFill);
        writer.Write(id);
        SendRPCInternal(writer, 0, "RpcDisableGasFill");
    }

    /// <summary>
    /// Id then bool.
    /// </summary>
    public void CallRpcChangeVehicleOutlineState(NetworkInstanceId id, bool state)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcChangeVehicleOutlineState called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcChangeVehicleOutlineState);
        writer.Write(id);
        writer.Write(state);
        SendRPCInternal(writer, 0, "RpcChangeVehicleOutlineState");
    }

    /// <summary>
    /// Id then a Vector3.
    /// </summary>
    public void CallRpcOnVehicleFuelInteractionComplete(NetworkInstanceId id, Vector3 pos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnVehicleFuelInteractionComplete called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnVehicleFuelInteractionComplete);
        writer.Write(id);
        writer.Write(pos);
        SendRPCInternal(writer, 0, "RpcOnVehicleFuelInteractionComplete");
    }

    /// <summary>
    /// Id then a string.
    /// </summary>
    public void CallRpcAttachGasPumpToVehicle(NetworkInstanceId id, string pumpName)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAttachGasPumpToVehicle called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcAttachGasPumpToVehicle);
        writer.Write(id);
        writer.Write(pumpName);
        SendRPCInternal(writer, 0, "RpcAttachGasPumpToVehicle");
    }

    /// <summary>
    /// Write(Color) puts four floats (r, g, b, a) after the id.
    /// </summary>
    public void CallRpcChangeColor(NetworkInstanceId id, Color color)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcChangeColor called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcChangeColor);
        writer.Write(id);
        writer.Write(color);
        SendRPCInternal(writer, 0, "RpcChangeColor");
    }

    /// <summary>
    /// One string.
    /// </summary>
    public void CallRpcStationNameChange(string newName)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcStationNameChange called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcStationNameChange);
        writer.Write(newName);
        SendRPCInternal(writer, 0, "RpcStationNameChange");
    }

    /// <summary>
    /// One id.
    /// </summary>
    public void CallRpcOnVehicleRepaired(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnVehicleRepaired called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnVehicleRepaired);
        writer.Write(id);
        SendRPCInternal(writer, 0, "RpcOnVehicleRepaired");
    }

    /// <summary>
    /// One id.
    /// </summary>
    public void CallRpcTryToBuyVehicle(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcTryToBuyVehicle called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcTryToBuyVehicle);
        writer.Write(id);
        SendRPCInternal(writer, 0, "RpcTryToBuyVehicle");
    }

    /// <summary>
    /// Ten fields: two packed ints, two floats, then six packed ints. Any reader has to take them
    /// back in exactly this sequence, because the counts share a type and are told apart only by
    /// position.
    /// </summary>
    public void CallRpcSendMarketDataToEveryone(int totelOrderAmount, int totalSellAmount, float totalEarnAmount, float totalProfitAmount, int inMarketSnackCount, int inMarketSodaCount, int inMarketIceCreamCount, int inMarketBeerCount, int inMarketCigaretteCount, int inMarketSardineCount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSendMarketDataToEveryone called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSendMarketDataToEveryone);
        writer.WritePackedUInt32((uint)totelOrderAmount);
        writer.WritePackedUInt32((uint)totalSellAmount);
        writer.Write(totalEarnAmount);
        writer.Write(totalProfitAmount);
        writer.WritePackedUInt32((uint)inMarketSnackCount);
        writer.WritePackedUInt32((uint)inMarketSodaCount);
        writer.WritePackedUInt32((uint)inMarketIceCreamCount);
        writer.WritePackedUInt32((uint)inMarketBeerCount);
        writer.WritePackedUInt32((uint)inMarketCigaretteCount);
        writer.WritePackedUInt32((uint)inMarketSardineCount);
        SendRPCInternal(writer, 0, "RpcSendMarketDataToEveryone");
    }

    /// <summary>
    /// Header only.
    /// </summary>
    public void CallRpcBuyNpc()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcBuyNpc called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcBuyNpc);
        SendRPCInternal(writer, 0, "RpcBuyNpc");
    }

    /// <summary>
    /// One packed index.
    /// </summary>
    public void CallRpcSpawnOnCashRegisterDepo(int index)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSpawnOnCashRegisterDepo called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSpawnOnCashRegisterDepo);
        writer.WritePackedUInt32((uint)index);
        SendRPCInternal(writer, 0, "RpcSpawnOnCashRegisterDepo");
    }

    /// <summary>
    /// Id then bool.
    /// </summary>
    public void CallRpcCustomerThiefState(NetworkInstanceId id, bool state)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcCustomerThiefState called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcCustomerThiefState);
        writer.Write(id);
        writer.Write(state);
        SendRPCInternal(writer, 0, "RpcCustomerThiefState");
    }

    /// <summary>
    /// JobType as a plain 32-bit int, then the string, then a Vector3.
    /// </summary>
    public void CallRpcSpawnJob(JobType type, string text, Vector3 position)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSpawnJob called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSpawnJob);
        writer.Write((int)type);
        writer.Write(text);
        writer.Write(position);
        SendRPCInternal(writer, 0, "RpcSpawnJob");
    }

    /// <summary>
    /// One float. This and the multiplier senders below differ only in the id constant and the
    /// name, so receivers tell them apart by that id alone.
    /// </summary>
    public void CallRpcOnChangeFuelPriceMultiplier(float newAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnChangeFuelPriceMultiplier called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnChangeFuelPriceMultiplier);
        writer.Write(newAmount);
        SendRPCInternal(writer, 0, "RpcOnChangeFuelPriceMultiplier");
    }

    /// <summary>
    /// One float.
    /// </summary>
    public void CallRpcOnChangeSodaPriceMultiplier(float newAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnChangeSodaPriceMultiplier called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnChangeSodaPriceMultiplier);
        writer.Write(newAmount);
        SendRPCInternal(writer, 0, "RpcOnChangeSodaPriceMultiplier");
    }

    /// <summary>
    /// One float.
    /// </summary>
    public void CallRpcOnChangeIceCreamMultiplier(float newAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnChangeIceCreamMultiplier called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnChangeIceCreamMultiplier);
        writer.Write(newAmount);
        SendRPCInternal(writer, 0, "RpcOnChangeIceCreamMultiplier");
    }

    /// <summary>
    /// One float.
    /// </summary>
    public void CallRpcOnChangeSnackMultiplier(float newAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnChangeSnackMultiplier called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnChangeSnackMultiplier);
        writer.Write(newAmount);
        SendRPCInternal(writer, 0, "RpcOnChangeSnackMultiplier");
    }

    /// <summary>
    /// One float.
    /// </summary>
    public void CallRpcOnChangeCarWashMultiplier(float newAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnChangeCarWashMultiplier called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnChangeCarWashMultiplier);
        writer.Write(newAmount);
        SendRPCInternal(writer, 0, "RpcOnChangeCarWashMultiplier");
    }

    /// <summary>
    /// One float.
    /// </summary>
    public void CallRpcOnChangeWheelPumpMultiplier(float newAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnChangeWheelPumpMultiplier called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnChangeWheelPumpMultiplier);
        writer.Write(newAmount);
        SendRPCInternal(writer, 0, "RpcOnChangeWheelPumpMultiplier");
    }

    /// <summary>
    /// One float.
    /// </summary>
    public void CallRpcOnChangeCigaretteMultiplier(float newAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnChangeCigaretteMultiplier called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnChangeCigaretteMultiplier);
        writer.Write(newAmount);
        SendRPCInternal(writer, 0, "RpcOnChangeCigaretteMultiplier");
    }

    /// <summary>
    /// One float.
    /// </summary>
    public void CallRpcOnChangeBeerMultiplier(float newAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnChangeBeerMultiplier called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnChangeBeerMultiplier);
        writer.Write(newAmount);
        SendRPCInternal(writer, 0, "RpcOnChangeBeerMultiplier");
    }

    /// <summary>
    /// One float.
    /// </summary>
    public void CallRpcOnChangeSardineMultiplier(float newAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnChangeSardineMultiplier called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnChangeSardineMultiplier);
        writer.Write(newAmount);
        SendRPCInternal(writer, 0, "RpcOnChangeSardineMultiplier");
    }

    /// <summary>
    /// One id.
    /// </summary>
    public void CallRpcDoBlackout(NetworkInstanceId target)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcDoBlackout called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcDoBlackout);
        writer.Write(target);
        SendRPCInternal(writer, 0, "RpcDoBlackout");
    }

    /// <summary>
    /// One string.
    /// </summary>
    public void CallRpcSetAllBillboards(string text)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSetAllBillboards called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSetAllBillboards);
        writer.Write(text);
        SendRPCInternal(writer, 0, "RpcSetAllBillboards");
    }

    /// <summary>
    /// Id then string; CallRpcSetAdvertisementWorker below has the identical layout.
    /// </summary>
    public void CallRpcSetAdvertisementPlane(NetworkInstanceId id, string text)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSetAdvertisementPlane called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSetAdvertisementPlane);
        writer.Write(id);
        writer.Write(text);
        SendRPCInternal(writer, 0, "RpcSetAdvertisementPlane");
    }

    /// <summary>
    /// Id then string.
    /// </summary>
    public void CallRpcSetAdvertisementWorker(NetworkInstanceId id, string text)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSetAdvertisementWorker called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSetAdvertisementWorker);
        writer.Write(id);
        writer.Write(text);
        SendRPCInternal(writer, 0, "RpcSetAdvertisementWorker");
    }

    /// <summary>
    /// Packed index then a float.
    /// </summary>
    public void CallRpcSyncCryptos(int index, float value)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSyncCryptos called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSyncCryptos);
        writer.WritePackedUInt32((uint)index);
        writer.Write(value);
        SendRPCInternal(writer, 0, "RpcSyncCryptos");
    }

    /// <summary>
    /// String then a float.
    /// </summary>
    public void CallRpcOnCryptoChanged(string cryptoName, float haveAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnCryptoChanged called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnCryptoChanged);
        writer.Write(cryptoName);
        writer.Write(haveAmount);
        SendRPCInternal(writer, 0, "RpcOnCryptoChanged");
    }

    /// <summary>
    /// One id.
    /// </summary>
    public void CallRpcOnSellBuyObject(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnSellBuyObject called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnSellBuyObject);
        writer.Write(id);
        SendRPCInternal(writer, 0, "RpcOnSellBuyObject");
    }

    /// <summary>
    /// One string.
    /// </summary>
    public void CallRpcSelectMining(string cryptoName)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSelectMining called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSelectMining);
        writer.Write(cryptoName);
        SendRPCInternal(writer, 0, "RpcSelectMining");
    }

    /// <summary>
    /// One packed int; the Fired sender below has the identical layout.
    /// </summary>
    public void CallRpcOnRestaurantWorkerHired(int type)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnRestaurantWorkerHired called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnRestaurantWorkerHired);
        writer.WritePackedUInt32((uint)type);
        SendRPCInternal(writer, 0, "RpcOnRestaurantWorkerHired");
    }

    /// <summary>
    /// One packed int.
    /// </summary>
    public void CallRpcOnRestaurantWorkerFired(int type)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnRestaurantWorkerFired called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnRestaurantWorkerFired);
        writer.WritePackedUInt32((uint)type);
        SendRPCInternal(writer, 0, "RpcOnRestaurantWorkerFired");
    }

    /// <summary>
    /// Id then a packed index. The spoiler, roof scoop, exhaust and rim senders below write the
    /// same two fields.
    /// </summary>
    public void CallRpcOnModificationPaint(NetworkInstanceId id, int index)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnModificationPaint called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnModificationPaint);
        writer.Write(id);
        writer.WritePackedUInt32((uint)index);
        SendRPCInternal(writer, 0, "RpcOnModificationPaint");
    }

    public void CallRpcOnModificationSpoiler(NetworkInstanceId id, int index)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnModificationSpoiler called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnModificationSpoiler);
        writer.Write(id);
        writer.WritePackedUInt32((uint)index);
        SendRPCInternal(writer, 0, "RpcOnModificationSpoiler");
    }

    public void CallRpcOnModificationRoofScoop(NetworkInstanceId id, int index)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnModificationRoofScoop called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnModificationRoofScoop);
        writer.Write(id);
        writer.WritePackedUInt32((uint)index);
        SendRPCInternal(writer, 0, "RpcOnModificationRoofScoop");
    }

    public void CallRpcOnModificationExhaust(NetworkInstanceId id, int index)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnModificationExhaust called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnModificationExhaust);
        writer.Write(id);
        writer.WritePackedUInt32((uint)index);
        SendRPCInternal(writer, 0, "RpcOnModificationExhaust");
    }

    public void CallRpcOnModificationRim(NetworkInstanceId id, int index)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnModificationRim called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnModificationRim);
        writer.Write(id);
        writer.WritePackedUInt32((uint)index);
        SendRPCInternal(writer, 0, "RpcOnModificationRim");
    }

    /// <summary>
    /// One id.
    /// </summary>
    public void CallRpcOnMinigameInteract(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnMinigameInteract called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnMinigameInteract);
        writer.Write(id);
        SendRPCInternal(writer, 0, "RpcOnMinigameInteract");
    }

    /// <summary>
    /// Two ids, told apart only by position.
    /// </summary>
    public void CallRpcOnMinigamePlayerExit(NetworkInstanceId id, NetworkInstanceId playerID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcOnMinigamePlayerExit called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcOnMinigamePlayerExit);
        writer.Write(id);
        writer.Write(playerID);
        SendRPCInternal(writer, 0, "RpcOnMinigamePlayerExit");
    }

    /// <summary>
    /// One id.
    /// </summary>
    public void CallRpcActivatePingPong(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcActivatePingPong called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcActivatePingPong);
        writer.Write(id);
        SendRPCInternal(writer, 0, "RpcActivatePingPong");
    }

    /// <summary>
    /// The string n, then a packed amount.
    /// </summary>
    public void CallRpcRestaurantIngredientAmountSet(string n, int amount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcRestaurantIngredientAmountSet called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcRestaurantIngredientAmountSet);
        writer.Write(n);
        writer.WritePackedUInt32((uint)amount);
        SendRPCInternal(writer, 0, "RpcRestaurantIngredientAmountSet");
    }

    /// <summary>
    /// One bool.
    /// </summary>
    public void CallRpcSetRestaurantOpenClosedSign(bool state)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSetRestaurantOpenClosedSign called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcSetRestaurantOpenClosedSign);
        writer.Write(state);
        SendRPCInternal(writer, 0, "RpcSetRestaurantOpenClosedSign");
    }

    /// <summary>
    /// Header only, with no payload after the netId.
    /// </summary>
    public void CallRpcResetAllTraffic()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcResetAllTraffic called on client.");
            return;
        }
        NetworkWriter writer = StartRpc(kRpcRpcResetAllTraffic);
        SendRPCInternal(writer, 0, "RpcResetAllTraffic");
    }
}

/*
 * Receives host-to-client remote calls for the player object and turns each one into a typed
 * method call on the NetworkPlayer instance. Every handler is static and takes the target
 * behaviour plus a NetworkReader positioned at the call's arguments. It first checks that a client
 * is running; if not, it logs and returns without touching the reader. Otherwise it casts the
 * target to NetworkPlayer and reads each argument in turn. C# evaluates arguments left to right,
 * so the reads follow the order the host wrote them. No state is kept between handlers: each
 * message is decoded on its own and its payload is consumed in a single pass.
 */
using UnityEngine.Networking;

public partial class NetworkPlayer : NetworkBehaviour
{
    #region client

    #region NetworkReaders

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcSendSteamID(NetworkBehaviour obj, NetworkReader reader)
    {
        // This guard is shared by every handler. When no client is active, the method logs and
        // returns before any read, so the payload stays unread and no instance method runs.
        if (!NetworkClient.active)
        {
            // LogError writes an error entry and does not throw, so control reaches the return and
            // the handler ends without an exception for its caller.
            UnityEngine.Debug.LogError("RPC RpcSendSteamID called on server.");
            // Returning early skips the cast below, so the target is cast to NetworkPlayer only
            // when a client is active. A target of another type would then raise
            // InvalidCastException.
            return;
        }
        ((NetworkPlayer) obj).RpcSendSteamID(reader.ReadPackedUInt64(), reader.ReadString(), reader.ReadSingle());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcSendAllSteamIDs(NetworkBehaviour obj, NetworkReader reader)
    {
        // Carries no arguments: the reader is accepted only to fit the shared handler signature
        // and is never read here.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcSendAllSteamIDs called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcSendAllSteamIDs();
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcSetPosition(NetworkBehaviour obj, NetworkReader reader)
    {
        // Reads one Vector3, which is three floats, and forwards it as the position; nothing else
        // is in the payload.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcSetPosition called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcSetPosition(reader.ReadVector3());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcVehicleInfo(NetworkBehaviour obj, NetworkReader reader)
    {
        // Reads four values in a fixed sequence: a network instance id, a Vector3, a Quaternion of
        // four floats, then a string. If the host's layout differed, every later read would be
        // shifted.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcVehicleInfo called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcVehicleInfo(reader.ReadNetworkId(), reader.ReadVector3(), reader.ReadQuaternion(), reader.ReadString());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcVehicleEnterStateSync(NetworkBehaviour obj, NetworkReader reader)
    {
        // Decodes a single network instance id; which object it refers to is resolved inside the
        // forwarded call, not here.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcVehicleEnterStateSync called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcVehicleEnterStateSync(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcRequestBuyInfoForVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        // Same one-id layout as the enter-state handler, forwarded to the vehicle buy-info
        // request.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcRequestBuyInfoForVehicle called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcRequestBuyInfoForVehicle(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcRequestBuyInfoForBuy_Object(NetworkBehaviour obj, NetworkReader reader)
    {
        // Identical to the vehicle buy-info handler except for the target method; both read only a
        // network instance id.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcRequestBuyInfoForBuy_Object called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcRequestBuyInfoForBuy_Object(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcRequestCustomization(NetworkBehaviour obj, NetworkReader reader)
    {
        // No payload; like the all-IDs handler, it leaves the reader untouched.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcRequestCustomization called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcRequestCustomization();
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcSendGasAreaCost(NetworkBehaviour obj, NetworkReader reader)
    {
        // The cost travels as a packed unsigned 32-bit value, so small amounts take fewer bytes.
        // It is then cast to int, so 250 stays 250. Under the default unchecked conversion, a
        // value above int.MaxValue such as 4294967295 would arrive as -1.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcSendGasAreaCost called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcSendGasAreaCost((int) reader.ReadPackedUInt32());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcRequestControllingInfo(NetworkBehaviour obj, NetworkReader reader)
    {
        // Reads an id, then two booleans. The first boolean read becomes the second argument and
        // the next becomes the third, so swapping them on either side would silently exchange
        // their meanings.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcRequestControllingInfo called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcRequestControllingInfo(reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcRequestStationInfo(NetworkBehaviour obj, NetworkReader reader)
    {
        // Four reads: a string, two packed integers cast to int, then a float. Each packed integer
        // goes through the same uint-to-int cast as the gas area cost.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcRequestStationInfo called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcRequestStationInfo(reader.ReadString(), (int) reader.ReadPackedUInt32(), (int) reader.ReadPackedUInt32(), reader.ReadSingle());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcRestartToBasePosition(NetworkBehaviour obj, NetworkReader reader)
    {
        // Takes no arguments and forwards straight to the base-position restart.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcRestartToBasePosition called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcRestartToBasePosition();
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnAddCash(NetworkBehaviour obj, NetworkReader reader)
    {
        // Two floats, read in order, with the first read becoming the first parameter. Both are
        // plain four-byte singles, not packed.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnAddCash called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnAddCash(reader.ReadSingle(), reader.ReadSingle());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnReputationAdd(NetworkBehaviour obj, NetworkReader reader)
    {
        // Two packed values cast to int and read left to right. For reputation values 5 and 120,
        // the host must have written 5 first for it to land in the first parameter.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnReputationAdd called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnReputationAdd((int) reader.ReadPackedUInt32(), (int) reader.ReadPackedUInt32());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnFuelAdd(NetworkBehaviour obj, NetworkReader reader)
    {
        // One float forwarded as the fuel amount; no range check is made here, so zero or negative
        // values pass through unchanged.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnFuelAdd called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnFuelAdd(reader.ReadSingle());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnUpgradeFromClient(NetworkBehaviour obj, NetworkReader reader)
    {
        // The upgrade kind arrives as a fixed four-byte Int32, unlike the packed integers
        // elsewhere, and is cast to UpgradeType. C# allows any int in that cast, even one that
        // matches no named member.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnUpgradeFromClient called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnUpgradeFromClient((UpgradeType) reader.ReadInt32());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcTellEveryoneIsControllingState(NetworkBehaviour obj, NetworkReader reader)
    {
        // A single boolean forwarded as the controlling state.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcTellEveryoneIsControllingState called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcTellEveryoneIsControllingState(reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcAnimationUpdate(NetworkBehaviour obj, NetworkReader reader)
    {
        // Reads a string, then a boolean, matching the parameter order of the animation update.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAnimationUpdate called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcAnimationUpdate(reader.ReadString(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcAnimationUpdateTrigger(NetworkBehaviour obj, NetworkReader reader)
    {
        // Trigger variant: only a string is read, with no boolean value following it.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAnimationUpdateTrigger called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcAnimationUpdateTrigger(reader.ReadString());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcAnimationUpdateTriggerForCustomer(NetworkBehaviour obj, NetworkReader reader)
    {
        // Reads the target id before the trigger string. This customer variant differs from the
        // plain trigger handler only by that leading id.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAnimationUpdateTriggerForCustomer called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcAnimationUpdateTriggerForCustomer(reader.ReadNetworkId(), reader.ReadString());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcAnimationUpdateBoolForCustomer(NetworkBehaviour obj, NetworkReader reader)
    {
        // Id, string, boolean: the same three-value layout used by the animator and NPC bool
        // handlers below.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAnimationUpdateBoolForCustomer called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcAnimationUpdateBoolForCustomer(reader.ReadNetworkId(), reader.ReadString(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnPreGetFoodForCustomer_WantFood(NetworkBehaviour obj, NetworkReader reader)
    {
        // Reads one network instance id for the pre-food step. The after-food handler below shares
        // this layout but arrives as a separate message.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnPreGetFoodForCustomer_WantFood called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnPreGetFoodForCustomer_WantFood(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnAfterGetFoodForCustomer_WantFood(NetworkBehaviour obj, NetworkReader reader)
    {
        // Same single-id layout as the pre-food handler, dispatched to the after-food method.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnAfterGetFoodForCustomer_WantFood called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnAfterGetFoodForCustomer_WantFood(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcAnimationUpdateBoolForAnimator(NetworkBehaviour obj, NetworkReader reader)
    {
        // Same id, string, boolean layout as the customer bool handler; only the forwarded method
        // differs.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAnimationUpdateBoolForAnimator called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcAnimationUpdateBoolForAnimator(reader.ReadNetworkId(), reader.ReadString(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcAnimationUpdateTriggerForAnimator(NetworkBehaviour obj, NetworkReader reader)
    {
        // Id then string, matching the customer trigger handler's layout.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAnimationUpdateTriggerForAnimator called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcAnimationUpdateTriggerForAnimator(reader.ReadNetworkId(), reader.ReadString());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcAnimationUpdateBoolForNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        // Third handler with the id, string, boolean layout, forwarded to the NPC variant.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAnimationUpdateBoolForNPC called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcAnimationUpdateBoolForNPC(reader.ReadNetworkId(), reader.ReadString(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcSendViewDirection(NetworkBehaviour obj, NetworkReader reader)
    {
        // A single Vector3 forwarded as the view direction; it is not normalised here.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcSendViewDirection called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcSendViewDirection(reader.ReadVector3());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcInteract(NetworkBehaviour obj, NetworkReader reader)
    {
        // Reads an id, a boolean, and a second id. The two ids are separate reads, so the first
        // always goes to the first parameter and the last to the third.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcInteract called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcInteract(reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcVehicleExit(NetworkBehaviour obj, NetworkReader reader)
    {
        // One id forwarded to RpcVehicleExit. RpcOnVehicleExit further down also reads one id but
        // is a separate message with its own handler.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcVehicleExit called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcVehicleExit(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcDiscountChange(NetworkBehaviour obj, NetworkReader reader)
    {
        // The discount arrives as a packed value cast to int, the same conversion as the gas area
        // cost.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcDiscountChange called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcDiscountChange((int) reader.ReadPackedUInt32());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcMoveObject(NetworkBehaviour obj, NetworkReader reader)
    {
        // Reads an id, a Vector3 destination, and a boolean, in that order.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcMoveObject called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcMoveObject(reader.ReadNetworkId(), reader.ReadVector3(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcMoveObjectWithSender(NetworkBehaviour obj, NetworkReader reader)
    {
        // Like the move handler, but the trailing boolean is replaced by a second id, read last.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcMoveObjectWithSender called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcMoveObjectWithSender(reader.ReadNetworkId(), reader.ReadVector3(), reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcSetCarriableCost(NetworkBehaviour obj, NetworkReader reader)
    {
        // Reads the object id, then the cost as an unpacked four-byte float.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcSetCarriableCost called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcSetCarriableCost(reader.ReadNetworkId(), reader.ReadSingle());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcSetNotInteractableCarriable(NetworkBehaviour obj, NetworkReader reader)
    {
        // One id forwarded to mark that carriable as not interactable.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcSetNotInteractableCarriable called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcSetNotInteractableCarriable(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcChangeSoilStateWithIndex(NetworkBehaviour obj, NetworkReader reader)
    {
        // An index sent as a packed value and cast to int, followed by a boolean state. The index
        // is not bounds-checked in this handler.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcChangeSoilStateWithIndex called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcChangeSoilStateWithIndex((int) reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcSetToiletToDirty(NetworkBehaviour obj, NetworkReader reader)
    {
        // Same index-plus-boolean layout as the soil state handler.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcSetToiletToDirty called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcSetToiletToDirty((int) reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcCarWashMachineDisable(NetworkBehaviour obj, NetworkReader reader)
    {
        // A single boolean for the wash machine's disable state.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcCarWashMachineDisable called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcCarWashMachineDisable(reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnVehicleManualWash(NetworkBehaviour obj, NetworkReader reader)
    {
        // One id identifying the vehicle for the manual wash.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnVehicleManualWash called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnVehicleManualWash(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcLiftMachineDisable(NetworkBehaviour obj, NetworkReader reader)
    {
        // Same single-boolean layout as the car wash disable handler.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcLiftMachineDisable called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcLiftMachineDisable(reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcDisableGasFill(NetworkBehaviour obj, NetworkReader reader)
    {
        // One id identifying the gas fill to disable.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcDisableGasFill called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcDisableGasFill(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcChangeVehicleOutlineState(NetworkBehaviour obj, NetworkReader reader)
    {
        // Id, then a boolean outline state.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcChangeVehicleOutlineState called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcChangeVehicleOutlineState(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnVehicleFuelInteractionComplete(NetworkBehaviour obj, NetworkReader reader)
    {
        // Id followed by a Vector3, read in that order.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnVehicleFuelInteractionComplete called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnVehicleFuelInteractionComplete(reader.ReadNetworkId(), reader.ReadVector3());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcAttachGasPumpToVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        // Id followed by a string naming what the pump attaches to.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAttachGasPumpToVehicle called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcAttachGasPumpToVehicle(reader.ReadNetworkId(), reader.ReadString());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcChangeColor(NetworkBehaviour obj, NetworkReader reader)
    {
        // Id, then a Color, which UNET reads as four floats: red, green, blue, alpha.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcChangeColor called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcChangeColor(reader.ReadNetworkId(), reader.ReadColor());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcStationNameChange(NetworkBehaviour obj, NetworkReader reader)
    {
        // A single string forwarded as the new station name; no length or content check is done
        // here.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcStationNameChange called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcStationNameChange(reader.ReadString());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcKickPlayer(NetworkBehaviour obj, NetworkReader reader)
    {
        // One id forwarded to the kick method; the only check in this handler is whether a client
        // is active.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcKickPlayer called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcKickPlayer(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcSyncTime(NetworkBehaviour obj, NetworkReader reader)
    {
        // One float forwarded as the synced time value.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcSyncTime called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcSyncTime(reader.ReadSingle());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcSpawnTankerTruck(NetworkBehaviour obj, NetworkReader reader)
    {
        // One float forwarded to the tanker truck spawn.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcSpawnTankerTruck called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcSpawnTankerTruck(reader.ReadSingle());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcUpdateCashRegisterText(NetworkBehaviour obj, NetworkReader reader)
    {
        // A single string for the cash register display.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcUpdateCashRegisterText called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcUpdateCashRegisterText(reader.ReadString());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnBusDoorStateChanged(NetworkBehaviour obj, NetworkReader reader)
    {
        // Id, then a boolean door state. The cart, vehicle-set and tow truck handlers that follow
        // share this layout.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnBusDoorStateChanged called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnBusDoorStateChanged(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcShoppingCartOwnerState(NetworkBehaviour obj, NetworkReader reader)
    {
        // Same id-and-boolean layout as the bus door handler.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcShoppingCartOwnerState called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcShoppingCartOwnerState(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnVehicleSettedStateChanged(NetworkBehaviour obj, NetworkReader reader)
    {
        // Same id-and-boolean layout, forwarded to the vehicle state change.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnVehicleSettedStateChanged called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnVehicleSettedStateChanged(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnTowTruckControllerStateChange(NetworkBehaviour obj, NetworkReader reader)
    {
        // Same id-and-boolean layout, forwarded to the tow truck controller.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnTowTruckControllerStateChange called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnTowTruckControllerStateChange(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnChatMessageSent(NetworkBehaviour obj, NetworkReader reader)
    {
        // Two strings read in order, with the first read becoming the first parameter. Swapping
        // the host's write order would swap the two fields.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnChatMessageSent called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnChatMessageSent(reader.ReadString(), reader.ReadString());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcClientReceiveCheckingPingMessageFromServer(NetworkBehaviour obj, NetworkReader reader)
    {
        // No arguments; the arrival of the message is the whole signal, and the reader is left
        // unread.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcClientReceiveCheckingPingMessageFromServer called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcClientReceiveCheckingPingMessageFromServer();
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnLiftStateChanged(NetworkBehaviour obj, NetworkReader reader)
    {
        // Id and boolean, the same layout as the bus door handler.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnLiftStateChanged called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnLiftStateChanged(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcAddRepariablePartToVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        // Id, then a packed value cast to int.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAddRepariablePartToVehicle called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcAddRepariablePartToVehicle(reader.ReadNetworkId(), (int) reader.ReadPackedUInt32());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcAddPumpPartToVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        // Id, packed int, then a Vector3; the Vector3 comes last and adds three floats to the
        // payload.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAddPumpPartToVehicle called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcAddPumpPartToVehicle(reader.ReadNetworkId(), (int) reader.ReadPackedUInt32(), reader.ReadVector3());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcRemovePumpPartToVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        // One id identifying the vehicle whose pump part is removed.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcRemovePumpPartToVehicle called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcRemovePumpPartToVehicle(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcAddPaintablePartToVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        // One id identifying the vehicle that receives the paintable part.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcAddPaintablePartToVehicle called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcAddPaintablePartToVehicle(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcRemovePaintablePartToVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        // One id, the same layout as the paintable-part add handler above.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcRemovePaintablePartToVehicle called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcRemovePaintablePartToVehicle(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcSendPaintBytes(NetworkBehaviour obj, NetworkReader reader)
    {
        // Four reads in this order: id, boolean, Color, id. The ids sit at either end, so the
        // first and last reads are both network instance ids.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcSendPaintBytes called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcSendPaintBytes(reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadColor(), reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnHiredStateChanged(NetworkBehaviour obj, NetworkReader reader)
    {
        // A single boolean for the hired state.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnHiredStateChanged called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnHiredStateChanged(reader.ReadBoolean());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnVehicleEntered(NetworkBehaviour obj, NetworkReader reader)
    {
        // One id for the entered vehicle. The exit handler below is a separate message with the
        // same layout.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnVehicleEntered called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnVehicleEntered(reader.ReadNetworkId());
    }

    // NetworkReader for Rpc support
    protected static void InvokeRpcRpcOnVehicleExit(NetworkBehaviour obj, NetworkReader reader)
    {
        // One id. This handler is distinct from the RpcVehicleExit handler above, though both read
        // the same layout.
        if (!NetworkClient.active)
        {
            UnityEngine.Debug.LogError("RPC RpcOnVehicleExit called on server.");
            return;
        }
        ((NetworkPlayer) obj).RpcOnVehicleExit(reader.ReadNetworkId());
    }

    #endregion
    #endregion
}

/*
 * Turns incoming command payloads into calls on a NetworkPlayer, with one static method per
 * command. Each method first checks NetworkServer.active. On a client it logs an error and returns
 * before reading anything, so the command's body does not run there. Otherwise it casts the target
 * behaviour to NetworkPlayer and reads the arguments straight off the reader into the call. C#
 * evaluates arguments left to right, so the read order is the parameter order and must match the
 * order in which the values were written. Integers travel as packed unsigned values and enums as
 * plain 32-bit ints, and each is cast back on arrival.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class NetworkPlayer
{
    /// <summary>
    /// Reads a packed 64-bit value and then a string, in that order. The reader has no field
    /// markers, so reading them the other way round would misparse both. The cast to NetworkPlayer
    /// throws InvalidCastException if obj is any other behaviour type.
    /// </summary>
    protected static void InvokeCmdCmdSendSteamID(NetworkBehaviour obj, NetworkReader reader)
    {
        // The server check comes before any read, so on a client the reader is left untouched and
        // the command is dropped after the log line.
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendSteamID called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdSendSteamID(reader.ReadPackedUInt64(), reader.ReadString());
    }

    /// <summary>
    /// Carries no payload, so the reader is never read and any bytes left in it are ignored.
    /// </summary>
    protected static void InvokeCmdCmdSendAllSteamIDs(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendAllSteamIDs called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdSendAllSteamIDs();
    }

    /// <summary>
    /// Payload-free, like several request commands that follow; obj is its only input.
    /// </summary>
    protected static void InvokeCmdCmdSendPosition(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendPosition called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdSendPosition();
    }

    /// <summary>
    /// No arguments are read, and the call runs on whichever NetworkPlayer obj is.
    /// </summary>
    protected static void InvokeCmdCmdVehicleInfo(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdVehicleInfo called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdVehicleInfo();
    }

    /// <summary>
    /// Argument-free; it shares the same guard-then-cast shape as the other argument-free commands.
    /// </summary>
    protected static void InvokeCmdCmdRequestModification(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRequestModification called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdRequestModification();
    }

    /// <summary>
    /// Argument-free; only the cast target decides which player runs it.
    /// </summary>
    protected static void InvokeCmdCmdVehicleEnterStateSync(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdVehicleEnterStateSync called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdVehicleEnterStateSync();
    }

    /// <summary>
    /// Starts a run of argument-free requests (buy info, gas cost, upgrades) that differ only in
    /// the method they call.
    /// </summary>
    protected static void InvokeCmdCmdRequestBuyInfo(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRequestBuyInfo called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdRequestBuyInfo();
    }

    /// <summary>
    /// Argument-free; the reader is passed in but not used.
    /// </summary>
    protected static void InvokeCmdCmdRequestGasCost(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRequestGasCost called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdRequestGasCost();
    }

    /// <summary>
    /// Argument-free; the reader is passed in but not used.
    /// </summary>
    protected static void InvokeCmdCmdRequestUpgrades(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRequestUpgrades called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdRequestUpgrades();
    }

    /// <summary>
    /// Reads one NetworkInstanceId; the handler receives the id itself, not the object it names.
    /// </summary>
    protected static void InvokeCmdCmdRequestBuyInfoForBuy_Object(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRequestBuyInfoForBuy_Object called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdRequestBuyInfoForBuy_Object(reader.ReadNetworkId());
    }

    /// <summary>
    /// Argument-free, with the same guard-then-cast shape.
    /// </summary>
    protected static void InvokeCmdCmdRequestCustomization(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRequestCustomization called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdRequestCustomization();
    }

    /// <summary>
    /// The packed value is cast back to int in C#'s default unchecked context, so 4294967295
    /// becomes -1. Any int written as (uint) therefore survives the round trip, negative values
    /// included.
    /// </summary>
    protected static void InvokeCmdCmdSendGasAreaCost(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendGasAreaCost called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdSendGasAreaCost((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Argument-free; nothing but obj feeds the call.
    /// </summary>
    protected static void InvokeCmdCmdRequestControllingInfo(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRequestControllingInfo called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdRequestControllingInfo();
    }

    /// <summary>
    /// Argument-free; nothing but obj feeds the call.
    /// </summary>
    protected static void InvokeCmdCmdRequestStationInfo(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRequestStationInfo called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdRequestStationInfo();
    }

    /// <summary>
    /// ReadSingle returns the 4-byte float as written. Nothing here checks its range, so zero,
    /// negative or NaN amounts reach the handler unchanged.
    /// </summary>
    protected static void InvokeCmdCmdOnAddCash(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnAddCash called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnAddCash(reader.ReadSingle());
    }

    /// <summary>
    /// Same one-float shape as CmdOnAddCash, and likewise unchecked here.
    /// </summary>
    protected static void InvokeCmdCmdOnAddCashToMe(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnAddCashToMe called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnAddCashToMe(reader.ReadSingle());
    }

    /// <summary>
    /// Packed int like CmdSendGasAreaCost. A reputation of 25 fits in one byte, while a negative
    /// value travels as a large unsigned number and is cast back to its negative form.
    /// </summary>
    protected static void InvokeCmdCmdOnReputationAdd(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnReputationAdd called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnReputationAdd((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// One float, passed straight through.
    /// </summary>
    protected static void InvokeCmdCmdOnFuelAdd(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnFuelAdd called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnFuelAdd(reader.ReadSingle());
    }

    /// <summary>
    /// Reads a plain 32-bit int, not a packed one, and casts it to UpgradeType. C# enum casts do
    /// not check membership, so an int with no named member still reaches the handler.
    /// </summary>
    protected static void InvokeCmdCmdOnUpgradeFromClient(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnUpgradeFromClient called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnUpgradeFromClient((UpgradeType)reader.ReadInt32());
    }

    /// <summary>
    /// One bool, read and forwarded.
    /// </summary>
    protected static void InvokeCmdCmdTellEveryoneIsControllingState(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdTellEveryoneIsControllingState called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdTellEveryoneIsControllingState(reader.ReadBoolean());
    }

    /// <summary>
    /// String first, then bool; the reads must stay in that order to line up with the payload.
    /// </summary>
    protected static void InvokeCmdCmdAnimationUpdate(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAnimationUpdate called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdAnimationUpdate(reader.ReadString(), reader.ReadBoolean());
    }

    /// <summary>
    /// A single string read.
    /// </summary>
    protected static void InvokeCmdCmdAnimationUpdateTrigger(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAnimationUpdateTrigger called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdAnimationUpdateTrigger(reader.ReadString());
    }

    /// <summary>
    /// Id then string. Both are read before the handler runs, since C# evaluates every argument
    /// before making the call.
    /// </summary>
    protected static void InvokeCmdCmdAnimationUpdateTriggerForCustomer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAnimationUpdateTriggerForCustomer called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdAnimationUpdateTriggerForCustomer(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// A single NetworkInstanceId.
    /// </summary>
    protected static void InvokeCmdCmdPumpVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdPumpVehicle called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdPumpVehicle(reader.ReadNetworkId());
    }

    /// <summary>
    /// Three reads in parameter order: id, string, bool. The animator and NPC bool variants below
    /// use the same three-field layout.
    /// </summary>
    protected static void InvokeCmdCmdAnimationUpdateBoolForCustomer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAnimationUpdateBoolForCustomer called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdAnimationUpdateBoolForCustomer(reader.ReadNetworkId(), reader.ReadString(), reader.ReadBoolean());
    }

    /// <summary>
    /// One id; the After variant below reads the same single id.
    /// </summary>
    protected static void InvokeCmdCmdOnPreGetFoodForCustomer_WantFood(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnPreGetFoodForCustomer_WantFood called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnPreGetFoodForCustomer_WantFood(reader.ReadNetworkId());
    }

    /// <summary>
    /// One id, the same layout as the Pre variant above.
    /// </summary>
    protected static void InvokeCmdCmdOnAfterGetFoodForCustomer_WantFood(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnAfterGetFoodForCustomer_WantFood called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnAfterGetFoodForCustomer_WantFood(reader.ReadNetworkId());
    }

    /// <summary>
    /// Argument-free.
    /// </summary>
    protected static void InvokeCmdCmdRequestRestaurantInfo(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRequestRestaurantInfo called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdRequestRestaurantInfo();
    }

    /// <summary>
    /// Same id, string, bool layout as the customer bool variant.
    /// </summary>
    protected static void InvokeCmdCmdAnimationUpdateBoolForAnimator(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAnimationUpdateBoolForAnimator called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdAnimationUpdateBoolForAnimator(reader.ReadNetworkId(), reader.ReadString(), reader.ReadBoolean());
    }

    /// <summary>
    /// Id then string, matching the customer trigger variant.
    /// </summary>
    protected static void InvokeCmdCmdAnimationUpdateTriggerForAnimator(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAnimationUpdateTriggerForAnimator called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdAnimationUpdateTriggerForAnimator(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// Id, string, bool, in that order, like the other bool animation commands.
    /// </summary>
    protected static void InvokeCmdCmdAnimationUpdateBoolForNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAnimationUpdateBoolForNPC called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdAnimationUpdateBoolForNPC(reader.ReadNetworkId(), reader.ReadString(), reader.ReadBoolean());
    }

    /// <summary>
    /// ReadVector3 consumes three floats, x then y then z.
    /// </summary>
    protected static void InvokeCmdCmdSendViewDirection(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendViewDirection called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdSendViewDirection(reader.ReadVector3());
    }

    /// <summary>
    /// Two NetworkInstanceIds around a bool. Both ids have the same type, so only their position
    /// tells the first from the third.
    /// </summary>
    protected static void InvokeCmdCmdTryInteract(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdTryInteract called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdTryInteract(reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadNetworkId());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdVehicleExit(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdVehicleExit called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdVehicleExit(reader.ReadNetworkId());
    }

    /// <summary>
    /// Another packed int. A discount of 10 arrives as 10, and values past int.MaxValue wrap to
    /// negative on the cast.
    /// </summary>
    protected static void InvokeCmdCmdDiscountChange(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDiscountChange called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdDiscountChange((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// One id, passed on exactly as read.
    /// </summary>
    protected static void InvokeCmdCmdDestroyNetworkObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDestroyNetworkObject called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdDestroyNetworkObject(reader.ReadNetworkId());
    }

    /// <summary>
    /// Id, Vector3 and bool, read in that order.
    /// </summary>
    protected static void InvokeCmdCmdMoveObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMoveObject called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdMoveObject(reader.ReadNetworkId(), reader.ReadVector3(), reader.ReadBoolean());
    }

    /// <summary>
    /// Like CmdMoveObject, except the last field is a second NetworkInstanceId instead of a bool.
    /// </summary>
    protected static void InvokeCmdCmdMoveObjectWithSender(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMoveObjectWithSender called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdMoveObjectWithSender(reader.ReadNetworkId(), reader.ReadVector3(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Id then a float cost.
    /// </summary>
    protected static void InvokeCmdCmdSetCarriableCost(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetCarriableCost called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdSetCarriableCost(reader.ReadNetworkId(), reader.ReadSingle());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdSetNotInteractableCarriable(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetNotInteractableCarriable called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdSetNotInteractableCarriable(reader.ReadNetworkId());
    }

    /// <summary>
    /// A packed int index, then a bool. The index is passed on as read, with no bounds check here.
    /// </summary>
    protected static void InvokeCmdCmdChangeSoilStateWithIndex(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeSoilStateWithIndex called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdChangeSoilStateWithIndex((int)reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    /// <summary>
    /// Same int-and-bool layout as CmdChangeSoilStateWithIndex.
    /// </summary>
    protected static void InvokeCmdCmdSetToiletToDirty(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSetToiletToDirty called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdSetToiletToDirty((int)reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdOnVehicleManualWash(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnVehicleManualWash called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnVehicleManualWash(reader.ReadNetworkId());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdDisableGasFill(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDisableGasFill called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdDisableGasFill(reader.ReadNetworkId());
    }

    /// <summary>
    /// Id then bool.
    /// </summary>
    protected static void InvokeCmdCmdChangeVehicleOutlineState(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeVehicleOutlineState called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdChangeVehicleOutlineState(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// Id then a Vector3, which is four reads' worth of fields in all.
    /// </summary>
    protected static void InvokeCmdCmdOnVehicleFuelInteractionComplete(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnVehicleFuelInteractionComplete called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnVehicleFuelInteractionComplete(reader.ReadNetworkId(), reader.ReadVector3());
    }

    /// <summary>
    /// One string.
    /// </summary>
    protected static void InvokeCmdCmdStationNameChange(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdStationNameChange called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdStationNameChange(reader.ReadString());
    }

    /// <summary>
    /// Six packed uints, each cast to int. Left-to-right evaluation means the first read fills the
    /// first parameter, so payload values 3, 0, 2, 0, 0, 1 arrive as the six parameters in that
    /// same order.
    /// </summary>
    protected static void InvokeCmdCmdSpawnDeliveryTruck(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnDeliveryTruck called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdSpawnDeliveryTruck((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// One float.
    /// </summary>
    protected static void InvokeCmdCmdSpawnTankerTruck(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnTankerTruck called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdSpawnTankerTruck(reader.ReadSingle());
    }

    /// <summary>
    /// One string.
    /// </summary>
    protected static void InvokeCmdCmdUpdateCashRegisterText(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdUpdateCashRegisterText called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdUpdateCashRegisterText(reader.ReadString());
    }

    /// <summary>
    /// Id and bool; CmdShoppingCartOwnerState and CmdOnTowTruckControllerStateChange below share
    /// this layout.
    /// </summary>
    protected static void InvokeCmdCmdOnBusDoorStateChanged(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnBusDoorStateChanged called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnBusDoorStateChanged(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// Id and bool.
    /// </summary>
    protected static void InvokeCmdCmdShoppingCartOwnerState(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdShoppingCartOwnerState called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdShoppingCartOwnerState(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// Id and bool.
    /// </summary>
    protected static void InvokeCmdCmdOnTowTruckControllerStateChange(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnTowTruckControllerStateChange called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnTowTruckControllerStateChange(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// Two strings; the first read goes to the first parameter. Because both have the same type, a
    /// change in the written order would swap them without any error.
    /// </summary>
    protected static void InvokeCmdCmdOnChatMessageSent(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnChatMessageSent called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnChatMessageSent(reader.ReadString(), reader.ReadString());
    }

    /// <summary>
    /// No payload is read.
    /// </summary>
    protected static void InvokeCmdCmdServerReceiveCheckingPingRequest(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdServerReceiveCheckingPingRequest called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdServerReceiveCheckingPingRequest();
    }

    /// <summary>
    /// Id and bool.
    /// </summary>
    protected static void InvokeCmdCmdOnLiftStateChanged(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnLiftStateChanged called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnLiftStateChanged(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// Id then a packed int.
    /// </summary>
    protected static void InvokeCmdCmdAddRepariablePartToVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAddRepariablePartToVehicle called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdAddRepariablePartToVehicle(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Id, packed int, Vector3; that is five values on the wire once the vector's three floats are
    /// counted.
    /// </summary>
    protected static void InvokeCmdCmdAddPumpPartToVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAddPumpPartToVehicle called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdAddPumpPartToVehicle(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32(), reader.ReadVector3());
    }

    /// <summary>
    /// One id; the paintable add and remove commands below use the same single-id layout.
    /// </summary>
    protected static void InvokeCmdCmdRemovePumpPartToVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRemovePumpPartToVehicle called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdRemovePumpPartToVehicle(reader.ReadNetworkId());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdAddPaintablePartToVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAddPaintablePartToVehicle called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdAddPaintablePartToVehicle(reader.ReadNetworkId());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdRemovePaintablePartToVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRemovePaintablePartToVehicle called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdRemovePaintablePartToVehicle(reader.ReadNetworkId());
    }

    /// <summary>
    /// Four reads: id, bool, a Color and a second id. ReadColor takes four floats (r, g, b, a), so
    /// the second id starts after them.
    /// </summary>
    protected static void InvokeCmdCmdSendPaintBytes(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendPaintBytes called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdSendPaintBytes(reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadColor(), reader.ReadNetworkId());
    }

    /// <summary>
    /// One bool.
    /// </summary>
    protected static void InvokeCmdCmdOnHiredStateChanged(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnHiredStateChanged called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnHiredStateChanged(reader.ReadBoolean());
    }

    /// <summary>
    /// One id; CmdOnVehicleExit below reads the same.
    /// </summary>
    protected static void InvokeCmdCmdOnVehicleEntered(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnVehicleEntered called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnVehicleEntered(reader.ReadNetworkId());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdOnVehicleExit(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnVehicleExit called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnVehicleExit(reader.ReadNetworkId());
    }

    /// <summary>
    /// Id and bool.
    /// </summary>
    protected static void InvokeCmdCmdVehicleState(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdVehicleState called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdVehicleState(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// Two ids in a row, told apart only by position.
    /// </summary>
    protected static void InvokeCmdCmdOnCustomerWantsCoffee(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnCustomerWantsCoffee called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnCustomerWantsCoffee(reader.ReadNetworkId(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Two ids, laid out the same way as CmdOnCustomerWantsCoffee.
    /// </summary>
    protected static void InvokeCmdCmdOnCustomerWantsFood(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnCustomerWantsFood called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnCustomerWantsFood(reader.ReadNetworkId(), reader.ReadNetworkId());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdOnCustomerGetCoffee(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnCustomerGetCoffee called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnCustomerGetCoffee(reader.ReadNetworkId());
    }

    /// <summary>
    /// Id then string.
    /// </summary>
    protected static void InvokeCmdCmdOnCustomerGetFood(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnCustomerGetFood called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnCustomerGetFood(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// Id followed by two strings, which are distinguished only by order.
    /// </summary>
    protected static void InvokeCmdCmdGasPumpUpdate(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdGasPumpUpdate called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdGasPumpUpdate(reader.ReadNetworkId(), reader.ReadString(), reader.ReadString());
    }

    /// <summary>
    /// Packed int then bool.
    /// </summary>
    protected static void InvokeCmdCmdDoFire(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDoFire called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdDoFire((int)reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    /// <summary>
    /// Id and bool.
    /// </summary>
    protected static void InvokeCmdCmdChangeColliderState(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeColliderState called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdChangeColliderState(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdDoRagdoll(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDoRagdoll called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdDoRagdoll(reader.ReadNetworkId());
    }

    /// <summary>
    /// Id then string.
    /// </summary>
    protected static void InvokeCmdCmdOnTvUrlChanged(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnTvUrlChanged called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnTvUrlChanged(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// One id. The fuel, wash, lift and market role commands all share this shape and differ only
    /// in the method called.
    /// </summary>
    protected static void InvokeCmdCmdChangeAiFuelRole(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeAiFuelRole called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdChangeAiFuelRole(reader.ReadNetworkId());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdChangeAiWashRole(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeAiWashRole called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdChangeAiWashRole(reader.ReadNetworkId());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdChangeAiLiftRole(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeAiLiftRole called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdChangeAiLiftRole(reader.ReadNetworkId());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdChangeAiMarketRole(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeAiMarketRole called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdChangeAiMarketRole(reader.ReadNetworkId());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdFireEmployee(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdFireEmployee called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdFireEmployee(reader.ReadNetworkId());
    }

    /// <summary>
    /// Id, bool, then a packed int. The int comes last here, unlike CmdChangeSoilStateWithIndex,
    /// where it comes first.
    /// </summary>
    protected static void InvokeCmdCmdSendTrafficCarWheelPositionAndRotation(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendTrafficCarWheelPositionAndRotation called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdSendTrafficCarWheelPositionAndRotation(reader.ReadNetworkId(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdChangeTrafficCarDoorState(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeTrafficCarDoorState called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdChangeTrafficCarDoorState(reader.ReadNetworkId());
    }

    /// <summary>
    /// A plain 32-bit int cast to SoundType, unchecked like every enum cast, then a Vector3.
    /// </summary>
    protected static void InvokeCmdCmdPlaySoundOnEveryone(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdPlaySoundOnEveryone called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdPlaySoundOnEveryone((SoundType)reader.ReadInt32(), reader.ReadVector3());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdCrashCrate(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdCrashCrate called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdCrashCrate(reader.ReadNetworkId());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdOnVehicleRepaired(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnVehicleRepaired called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnVehicleRepaired(reader.ReadNetworkId());
    }

    /// <summary>
    /// One id.
    /// </summary>
    protected static void InvokeCmdCmdTryToBuyVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdTryToBuyVehicle called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdTryToBuyVehicle(reader.ReadNetworkId());
    }

    /// <summary>
    /// One bool.
    /// </summary>
    protected static void InvokeCmdCmdOnExtinguisherStateChanged(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdOnExtinguisherStateChanged called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdOnExtinguisherStateChanged(reader.ReadBoolean());
    }

    /// <summary>
    /// One bool, with the same guard, cast and read pattern as the handlers above.
    /// </summary>
    protected static void InvokeCmdCmdBuyNPC(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBuyNPC called on client.");
            return;
        }
        ((NetworkPlayer)obj).CmdBuyNPC(reader.ReadBoolean());
    }
}

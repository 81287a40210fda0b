/*
 * Unpacks server-to-client RPCs aimed at a player object and passes each one to its NetworkPlayer
 * handler, and packs four RPCs about player identity, position and vehicle info from the server
 * side. Each static InvokeRpc method gets the target behaviour and a NetworkReader already
 * positioned at the arguments. It checks that a client is running, casts the target to
 * NetworkPlayer and reads the arguments straight into the handler call. Each CallRpc method runs
 * only while a server is active. It writes a fixed header, an RPC hash constant, this object's
 * netId and then the arguments, and gives the buffer to SendRPCInternal on channel 0. The wire
 * carries raw values with no tags, so the order of reads on one side must match the order of
 * writes on the other.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class NetworkPlayer : NetworkBehaviour
{
    /// <summary>
    /// Reads a network id, a boolean and a packed unsigned integer, in that order, and passes them
    /// to RpcVehicleState. C# evaluates arguments left to right, so the order of the reader calls
    /// is the order on the wire. Swapping two reads of different types would pass misread values to
    /// the handler instead of failing. The packed value is cast to int, so the handler always
    /// receives a signed integer.
    /// </summary>
    protected static void InvokeRpcRpcVehicleState(NetworkBehaviour obj, NetworkReader reader)
    {
        // When no client is active, this logs and returns before any argument is read, so the
        // handler never runs and the reader is left untouched.
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcVehicleState called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcVehicleState(reader.ReadNetworkId(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Two network ids are read back to back. The first read fills the first parameter and the
    /// second read fills the second, so the sender must write them in that same order.
    /// </summary>
    protected static void InvokeRpcRpcOnCustomerWantsCoffee(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnCustomerWantsCoffee called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnCustomerWantsCoffee(reader.ReadNetworkId(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Uses the same two-id layout as RpcOnCustomerWantsCoffee.
    /// </summary>
    protected static void InvokeRpcRpcOnCustomerWantsFood(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnCustomerWantsFood called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnCustomerWantsFood(reader.ReadNetworkId(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads only a single network id.
    /// </summary>
    protected static void InvokeRpcRpcOnCustomerGetCoffee(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnCustomerGetCoffee called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnCustomerGetCoffee(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads a network id followed by a string. The id must be fully consumed before ReadString
    /// starts, or the string would be decoded from the id's bytes.
    /// </summary>
    protected static void InvokeRpcRpcOnCustomerGetFood(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnCustomerGetFood called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnCustomerGetFood(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// Reads a network id and then two strings. Because both strings have the same type, a swapped
    /// pair would not be caught here; the handler would just see the values in the wrong
    /// parameters.
    /// </summary>
    protected static void InvokeRpcRpcGasPumpUpdate(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcGasPumpUpdate called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcGasPumpUpdate(reader.ReadNetworkId(), reader.ReadString(), reader.ReadString());
    }

    /// <summary>
    /// Reads no network id here, only a packed integer and then a boolean. This is the reverse of
    /// the boolean-then-integer tail used by RpcVehicleState, so the two layouts are not
    /// interchangeable.
    /// </summary>
    protected static void InvokeRpcRpcDoFire(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDoFire called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcDoFire((int)reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    /// <summary>
    /// Reads a network id and then a boolean.
    /// </summary>
    protected static void InvokeRpcRpcChangeColliderState(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcChangeColliderState called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcChangeColliderState(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// Reads one network id and passes it on unchanged.
    /// </summary>
    protected static void InvokeRpcRpcDoRagdoll(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDoRagdoll called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcDoRagdoll(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads a network id and then a string, both passed through without any check on the string's
    /// content or length.
    /// </summary>
    protected static void InvokeRpcRpcOnTvUrlChanged(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnTvUrlChanged called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnTvUrlChanged(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// The fuel, wash, lift and market role RPCs share one layout: a network id and then a boolean.
    /// Only the handler they reach differs.
    /// </summary>
    protected static void InvokeRpcRpcChangeAiFuelRole(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcChangeAiFuelRole called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcChangeAiFuelRole(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// Uses the same id-then-boolean layout as the fuel role RPC.
    /// </summary>
    protected static void InvokeRpcRpcChangeAiWashRole(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcChangeAiWashRole called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcChangeAiWashRole(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// Uses the same id-then-boolean layout as the other role RPCs.
    /// </summary>
    protected static void InvokeRpcRpcChangeAiLiftRole(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcChangeAiLiftRole called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcChangeAiLiftRole(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// Uses the last of the four id-then-boolean role layouts.
    /// </summary>
    protected static void InvokeRpcRpcChangeAiMarketRole(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcChangeAiMarketRole called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcChangeAiMarketRole(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// Reads a single network id.
    /// </summary>
    protected static void InvokeRpcRpcFireEmployee(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcFireEmployee called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcFireEmployee(reader.ReadNetworkId());
    }

    /// <summary>
    /// Uses the same id, boolean, packed-integer order as RpcVehicleState.
    /// </summary>
    protected static void InvokeRpcRpcSendTrafficCarWheelPositionAndRotation(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSendTrafficCarWheelPositionAndRotation called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcSendTrafficCarWheelPositionAndRotation(reader.ReadNetworkId(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads only a network id.
    /// </summary>
    protected static void InvokeRpcRpcChangeTrafficCarDoorState(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcChangeTrafficCarDoorState called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcChangeTrafficCarDoorState(reader.ReadNetworkId());
    }

    /// <summary>
    /// The sound type arrives as a fixed four-byte Int32 and is cast to SoundType without checking
    /// that it names a defined member, so an unknown number reaches the handler as is. The position
    /// follows as a Vector3.
    /// </summary>
    protected static void InvokeRpcRpcPlaySoundOnEveryone(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcPlaySoundOnEveryone called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcPlaySoundOnEveryone((SoundType)reader.ReadInt32(), reader.ReadVector3());
    }

    /// <summary>
    /// Reads a single network id.
    /// </summary>
    protected static void InvokeRpcRpcCrashCrate(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcCrashCrate called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcCrashCrate(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads just one boolean, with no network id.
    /// </summary>
    protected static void InvokeRpcRpcOnExtinguisherStateChanged(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnExtinguisherStateChanged called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnExtinguisherStateChanged(reader.ReadBoolean());
    }

    /// <summary>
    /// Takes no arguments, so nothing is read from the reader before the handler runs.
    /// </summary>
    protected static void InvokeRpcRpcOnGasTruckReachedToDepo(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnGasTruckReachedToDepo called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnGasTruckReachedToDepo();
    }

    /// <summary>
    /// Reads a single network id.
    /// </summary>
    protected static void InvokeRpcRpcOnVehicleRepaired(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnVehicleRepaired called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnVehicleRepaired(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads a single network id and passes it to RpcTryToBuyVehicle.
    /// </summary>
    protected static void InvokeRpcRpcTryToBuyVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcTryToBuyVehicle called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcTryToBuyVehicle(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads ten values in a fixed sequence: two packed integers, two four-byte floats, then six
    /// packed integers. For example, the third and fourth handler parameters are the floats.
    /// Misreading the count or type of any one value shifts every value after it.
    /// </summary>
    protected static void InvokeRpcRpcSendMarketDataToEveryone(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSendMarketDataToEveryone called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcSendMarketDataToEveryone((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadSingle(), reader.ReadSingle(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Takes no arguments; the reader is not used.
    /// </summary>
    protected static void InvokeRpcRpcBuyNpc(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcBuyNpc called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcBuyNpc();
    }

    /// <summary>
    /// Reads one packed unsigned integer, cast to int.
    /// </summary>
    protected static void InvokeRpcRpcSpawnOnCashRegisterDepo(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSpawnOnCashRegisterDepo called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcSpawnOnCashRegisterDepo((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads a network id and then a boolean.
    /// </summary>
    protected static void InvokeRpcRpcCustomerThiefState(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcCustomerThiefState called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcCustomerThiefState(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// Reads the job type as a fixed Int32 cast to JobType without a range check, then a string,
    /// then a Vector3 position.
    /// </summary>
    protected static void InvokeRpcRpcSpawnJob(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSpawnJob called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcSpawnJob((JobType)reader.ReadInt32(), reader.ReadString(), reader.ReadVector3());
    }

    /// <summary>
    /// Each price-multiplier RPC from here through sardines reads exactly one float with ReadSingle
    /// and passes it on unchanged. No range check happens at this layer, so zero or negative values
    /// reach the handler.
    /// </summary>
    protected static void InvokeRpcRpcOnChangeFuelPriceMultiplier(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnChangeFuelPriceMultiplier called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnChangeFuelPriceMultiplier(reader.ReadSingle());
    }

    /// <summary>
    /// Uses the same single-float layout as the fuel multiplier.
    /// </summary>
    protected static void InvokeRpcRpcOnChangeSodaPriceMultiplier(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnChangeSodaPriceMultiplier called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnChangeSodaPriceMultiplier(reader.ReadSingle());
    }

    /// <summary>
    /// Reads one float, passed to RpcOnChangeIceCreamMultiplier.
    /// </summary>
    protected static void InvokeRpcRpcOnChangeIceCreamMultiplier(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnChangeIceCreamMultiplier called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnChangeIceCreamMultiplier(reader.ReadSingle());
    }

    /// <summary>
    /// Reads one float, passed to RpcOnChangeSnackMultiplier.
    /// </summary>
    protected static void InvokeRpcRpcOnChangeSnackMultiplier(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnChangeSnackMultiplier called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnChangeSnackMultiplier(reader.ReadSingle());
    }

    /// <summary>
    /// Reads one float, passed to RpcOnChangeCarWashMultiplier.
    /// </summary>
    protected static void InvokeRpcRpcOnChangeCarWashMultiplier(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnChangeCarWashMultiplier called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnChangeCarWashMultiplier(reader.ReadSingle());
    }

    /// <summary>
    /// Reads one float, passed to RpcOnChangeWheelPumpMultiplier.
    /// </summary>
    protected static void InvokeRpcRpcOnChangeWheelPumpMultiplier(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnChangeWheelPumpMultiplier called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnChangeWheelPumpMultiplier(reader.ReadSingle());
    }

    /// <summary>
    /// Reads one float, passed to RpcOnChangeCigaretteMultiplier.
    /// </summary>
    protected static void InvokeRpcRpcOnChangeCigaretteMultiplier(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnChangeCigaretteMultiplier called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnChangeCigaretteMultiplier(reader.ReadSingle());
    }

    /// <summary>
    /// Reads one float, passed to RpcOnChangeBeerMultiplier.
    /// </summary>
    protected static void InvokeRpcRpcOnChangeBeerMultiplier(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnChangeBeerMultiplier called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnChangeBeerMultiplier(reader.ReadSingle());
    }

    /// <summary>
    /// This is the last single-float multiplier RPC.
    /// </summary>
    protected static void InvokeRpcRpcOnChangeSardineMultiplier(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnChangeSardineMultiplier called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnChangeSardineMultiplier(reader.ReadSingle());
    }

    /// <summary>
    /// Reads a single network id.
    /// </summary>
    protected static void InvokeRpcRpcDoBlackout(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcDoBlackout called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcDoBlackout(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads one string and no network id.
    /// </summary>
    protected static void InvokeRpcRpcSetAllBillboards(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSetAllBillboards called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcSetAllBillboards(reader.ReadString());
    }

    /// <summary>
    /// Reads a network id and then a string.
    /// </summary>
    protected static void InvokeRpcRpcSetAdvertisementPlane(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSetAdvertisementPlane called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcSetAdvertisementPlane(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// Uses the same id-then-string layout as RpcSetAdvertisementPlane.
    /// </summary>
    protected static void InvokeRpcRpcSetAdvertisementWorker(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSetAdvertisementWorker called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcSetAdvertisementWorker(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// Reads a packed integer cast to int and then a float.
    /// </summary>
    protected static void InvokeRpcRpcSyncCryptos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSyncCryptos called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcSyncCryptos((int)reader.ReadPackedUInt32(), reader.ReadSingle());
    }

    /// <summary>
    /// Reads a string first and a float second. This is the opposite of RpcSyncCryptos, which puts
    /// an integer before its float.
    /// </summary>
    protected static void InvokeRpcRpcOnCryptoChanged(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnCryptoChanged called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnCryptoChanged(reader.ReadString(), reader.ReadSingle());
    }

    /// <summary>
    /// Reads a single network id.
    /// </summary>
    protected static void InvokeRpcRpcOnSellBuyObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnSellBuyObject called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnSellBuyObject(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads one string.
    /// </summary>
    protected static void InvokeRpcRpcSelectMining(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSelectMining called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcSelectMining(reader.ReadString());
    }

    /// <summary>
    /// Reads one packed integer cast to int.
    /// </summary>
    protected static void InvokeRpcRpcOnRestaurantWorkerHired(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnRestaurantWorkerHired called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnRestaurantWorkerHired((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Uses the same single packed-integer layout as the hire RPC.
    /// </summary>
    protected static void InvokeRpcRpcOnRestaurantWorkerFired(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnRestaurantWorkerFired called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnRestaurantWorkerFired((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The five modification RPCs (paint, spoiler, roof scoop, exhaust, rim) each read a network id
    /// and then a packed integer cast to int.
    /// </summary>
    protected static void InvokeRpcRpcOnModificationPaint(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnModificationPaint called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnModificationPaint(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads a network id and then a packed integer.
    /// </summary>
    protected static void InvokeRpcRpcOnModificationSpoiler(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnModificationSpoiler called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnModificationSpoiler(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads a network id and then a packed integer.
    /// </summary>
    protected static void InvokeRpcRpcOnModificationRoofScoop(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnModificationRoofScoop called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnModificationRoofScoop(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads a network id and then a packed integer.
    /// </summary>
    protected static void InvokeRpcRpcOnModificationExhaust(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnModificationExhaust called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnModificationExhaust(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads a network id and then a packed integer.
    /// </summary>
    protected static void InvokeRpcRpcOnModificationRim(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnModificationRim called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnModificationRim(reader.ReadNetworkId(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads a single network id.
    /// </summary>
    protected static void InvokeRpcRpcOnMinigameInteract(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnMinigameInteract called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnMinigameInteract(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads two network ids, which are delivered in the order they were written.
    /// </summary>
    protected static void InvokeRpcRpcOnMinigamePlayerExit(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcOnMinigamePlayerExit called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcOnMinigamePlayerExit(reader.ReadNetworkId(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads a single network id.
    /// </summary>
    protected static void InvokeRpcRpcActivatePingPong(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcActivatePingPong called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcActivatePingPong(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads the string first and the packed integer second.
    /// </summary>
    protected static void InvokeRpcRpcRestaurantIngredientAmountSet(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcRestaurantIngredientAmountSet called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcRestaurantIngredientAmountSet(reader.ReadString(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads one boolean.
    /// </summary>
    protected static void InvokeRpcRpcSetRestaurantOpenClosedSign(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSetRestaurantOpenClosedSign called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcSetRestaurantOpenClosedSign(reader.ReadBoolean());
    }

    /// <summary>
    /// Takes no arguments, so the reader is left untouched.
    /// </summary>
    protected static void InvokeRpcRpcResetAllTraffic(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcResetAllTraffic called on server.");
            return;
        }

        ((NetworkPlayer)obj).RpcResetAllTraffic();
    }

    /// <summary>
    /// Packs an id, a name and a cash amount into an RPC from this player object. If no server is
    /// active, it only logs and returns, so nothing is sent.
    /// </summary>
    public void CallRpcSendSteamID(ulong id, string chrname, float cash)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSendSteamID called on client.");
            return;
        }

        // A new writer is made on every call, so no buffer is shared between sends.
        NetworkWriter networkWriter = new NetworkWriter();
        // The two leading shorts form the fixed header that every sender in this file writes
        // first.
        networkWriter.Write((short)0);
        networkWriter.Write(MsgType.Rpc);
        // The RPC hash constant comes after the header, written as a packed unsigned integer.
        networkWriter.WritePackedUInt32((uint)NetworkPlayer.kRpcRpcSendSteamID);
        // The netId of this object's NetworkIdentity tells receivers which instance the RPC
        // targets. The component is looked up again on every call.
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        // The 64-bit id is written packed, so small values take fewer bytes than a fixed eight.
        networkWriter.WritePackedUInt64(id);
        networkWriter.Write(chrname);
        // The cash amount is written as a fixed four-byte float after the name, so the receiver
        // must read a string before this float.
        networkWriter.Write(cash);
        // Sends on channel 0; the RPC name string is passed along with the buffer.
        SendRPCInternal(networkWriter, 0, "RpcSendSteamID");
    }

    /// <summary>
    /// Writes only the header, the hash and the netId, with no arguments after them.
    /// </summary>
    public void CallRpcSendAllSteamIDs()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSendAllSteamIDs called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write(MsgType.Rpc);
        networkWriter.WritePackedUInt32((uint)NetworkPlayer.kRpcRpcSendAllSteamIDs);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcSendAllSteamIDs");
    }

    /// <summary>
    /// Sends a position for this player object as one Vector3 after the netId.
    /// </summary>
    public void CallRpcSetPosition(Vector3 pos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSetPosition called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write(MsgType.Rpc);
        networkWriter.WritePackedUInt32((uint)NetworkPlayer.kRpcRpcSetPosition);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(pos);
        SendRPCInternal(networkWriter, 0, "RpcSetPosition");
    }

    /// <summary>
    /// Writes the arguments in the order id, position, rotation, gas pump name. A receiver must
    /// read a network id, a Vector3, a Quaternion and then a string, or every later value will be
    /// misread.
    /// </summary>
    public void CallRpcVehicleInfo(NetworkInstanceId id, Vector3 pos, Quaternion rot, string gasPumpName)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcVehicleInfo called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write(MsgType.Rpc);
        networkWriter.WritePackedUInt32((uint)NetworkPlayer.kRpcRpcVehicleInfo);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(id);
        networkWriter.Write(pos);
        // The rotation is written as a Quaternion, not as Euler angles, so the receiver gets the
        // four components exactly as they were.
        networkWriter.Write(rot);
        networkWriter.Write(gasPumpName);
        // Hands the finished buffer to SendRPCInternal on channel 0, the same channel every sender
        // here uses.
        SendRPCInternal(networkWriter, 0, "RpcVehicleInfo");
    }
}

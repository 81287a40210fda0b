/*
 * Sends this player's commands about vehicles, parts, staff, customers, world objects, sounds and
 * chat to the server, with one wrapper per command. Every wrapper has the same shape. It first
 * refuses to run without an active client. On a host it calls the matching Cmd method directly.
 * Otherwise it builds a message under that command's kCmd key, writes the arguments in parameter
 * order and passes it to SendCommandInternal with a channel number and the command name. A
 * serialized message can only be read back in the order it was written, so the writes and the
 * parameters must stay in step.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class NetworkPlayer
{
    /// <summary>
    /// Chat wrapper. text goes first and steam second, and both are strings, so a caller that
    /// passes them the other way round still compiles and is sent as given.
    /// </summary>
    public void CallCmdOnChatMessageSent(string text, string steam)
    {
        // Without an active client there is no connection to send on. The call logs an error and
        // is dropped, and the Cmd body does not run either, so the action is lost rather than
        // queued.
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOnChatMessageSent called on server.");
            return;
        }
        // On a host this object is both client and server, so the Cmd runs inside this call and
        // its effects exist before the wrapper returns. A remote client only sees them after the
        // server handles the message.
        if (isServer)
        {
            CmdOnChatMessageSent(text, steam);
            return;
        }
        // Each wrapper starts its message with its own kCmd key, which selects the command on the
        // receiving side; reusing another wrapper's key would deliver this payload to that other
        // command.
        NetworkWriter writer = StartCommand(kCmdCmdOnChatMessageSent);
        writer.Write(text);
        writer.Write(steam);
        // Channel 0 is used by every wrapper in this file except CmdGasPumpUpdate, which sends on
        // channel 2.
        SendCommandInternal(writer, 0, "CmdOnChatMessageSent");
    }

    /// <summary>
    /// The only wrapper with no arguments. The message is the command key alone, so it tells the
    /// server nothing beyond which player object it came through and when.
    /// </summary>
    public void CallCmdServerReceiveCheckingPingRequest()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdServerReceiveCheckingPingRequest called on server.");
            return;
        }
        if (isServer)
        {
            CmdServerReceiveCheckingPingRequest();
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdServerReceiveCheckingPingRequest);
        SendCommandInternal(writer, 0, "CmdServerReceiveCheckingPingRequest");
    }

    /// <summary>
    /// Sends an object's network id and then a flag. Like every id-taking wrapper here, the object
    /// is named only by its NetworkInstanceId, never by reference, and that id is all that crosses
    /// the wire.
    /// </summary>
    public void CallCmdOnLiftStateChanged(NetworkInstanceId id, bool newState)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOnLiftStateChanged called on server.");
            return;
        }
        if (isServer)
        {
            CmdOnLiftStateChanged(id, newState);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdOnLiftStateChanged);
        writer.Write(id);
        writer.Write(newState);
        SendCommandInternal(writer, 0, "CmdOnLiftStateChanged");
    }

    public void CallCmdAddRepariablePartToVehicle(NetworkInstanceId id, int index)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAddRepariablePartToVehicle called on server.");
            return;
        }
        if (isServer)
        {
            CmdAddRepariablePartToVehicle(id, index);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdAddRepariablePartToVehicle);
        writer.Write(id);
        // The int index is cast to uint and packed, so a small index such as 3 takes a single
        // byte. A negative index is not rejected and goes out as a large value, with -1 becoming
        // 4294967295.
        writer.WritePackedUInt32((uint)index);
        SendCommandInternal(writer, 0, "CmdAddRepariablePartToVehicle");
    }

    /// <summary>
    /// Of the part wrappers, only this one sends a position, written as a Vector3 after the packed
    /// index.
    /// </summary>
    public void CallCmdAddPumpPartToVehicle(NetworkInstanceId id, int index, Vector3 pos)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAddPumpPartToVehicle called on server.");
            return;
        }
        if (isServer)
        {
            CmdAddPumpPartToVehicle(id, index, pos);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdAddPumpPartToVehicle);
        writer.Write(id);
        writer.WritePackedUInt32((uint)index);
        writer.Write(pos);
        SendCommandInternal(writer, 0, "CmdAddPumpPartToVehicle");
    }

    /// <summary>
    /// Sends the id alone, without the index or position that the add wrapper above carries.
    /// </summary>
    public void CallCmdRemovePumpPartToVehicle(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdRemovePumpPartToVehicle called on server.");
            return;
        }
        if (isServer)
        {
            CmdRemovePumpPartToVehicle(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdRemovePumpPartToVehicle);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdRemovePumpPartToVehicle");
    }

    /// <summary>
    /// The paintable add and the remove that follows both send just the id and differ only by
    /// command key.
    /// </summary>
    public void CallCmdAddPaintablePartToVehicle(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAddPaintablePartToVehicle called on server.");
            return;
        }
        if (isServer)
        {
            CmdAddPaintablePartToVehicle(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdAddPaintablePartToVehicle);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdAddPaintablePartToVehicle");
    }

    public void CallCmdRemovePaintablePartToVehicle(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdRemovePaintablePartToVehicle called on server.");
            return;
        }
        if (isServer)
        {
            CmdRemovePaintablePartToVehicle(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdRemovePaintablePartToVehicle);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdRemovePaintablePartToVehicle");
    }

    /// <summary>
    /// id and fromID share a type, so swapping them at a call site compiles and is sent as given.
    /// The Color travels between them, after the isEqual flag.
    /// </summary>
    public void CallCmdSendPaintBytes(NetworkInstanceId id, bool isEqual, Color current, NetworkInstanceId fromID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSendPaintBytes called on server.");
            return;
        }
        if (isServer)
        {
            CmdSendPaintBytes(id, isEqual, current, fromID);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdSendPaintBytes);
        writer.Write(id);
        writer.Write(isEqual);
        writer.Write(current);
        writer.Write(fromID);
        SendCommandInternal(writer, 0, "CmdSendPaintBytes");
    }

    /// <summary>
    /// No object id is sent with the flag; the message reaches the server only through this
    /// player's object.
    /// </summary>
    public void CallCmdOnHiredStateChanged(bool newState)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOnHiredStateChanged called on server.");
            return;
        }
        if (isServer)
        {
            CmdOnHiredStateChanged(newState);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdOnHiredStateChanged);
        writer.Write(newState);
        SendCommandInternal(writer, 0, "CmdOnHiredStateChanged");
    }

    /// <summary>
    /// Enter and the exit wrapper below send the same id-only payload and differ only in key.
    /// </summary>
    public void CallCmdOnVehicleEntered(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOnVehicleEntered called on server.");
            return;
        }
        if (isServer)
        {
            CmdOnVehicleEntered(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdOnVehicleEntered);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdOnVehicleEntered");
    }

    public void CallCmdOnVehicleExit(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOnVehicleExit called on server.");
            return;
        }
        if (isServer)
        {
            CmdOnVehicleExit(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdOnVehicleExit);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdOnVehicleExit");
    }

    /// <summary>
    /// The flag follows the id, so one command carries both states, unlike the separate enter and
    /// exit commands.
    /// </summary>
    public void CallCmdVehicleState(NetworkInstanceId id, bool newState)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdVehicleState called on server.");
            return;
        }
        if (isServer)
        {
            CmdVehicleState(id, newState);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdVehicleState);
        writer.Write(id);
        writer.Write(newState);
        SendCommandInternal(writer, 0, "CmdVehicleState");
    }

    /// <summary>
    /// Both arguments are NetworkInstanceIds, id first and chairID second. The food request below
    /// uses the same layout, so a swap at the call site goes unnoticed by the compiler.
    /// </summary>
    public void CallCmdOnCustomerWantsCoffee(NetworkInstanceId id, NetworkInstanceId chairID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOnCustomerWantsCoffee called on server.");
            return;
        }
        if (isServer)
        {
            CmdOnCustomerWantsCoffee(id, chairID);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdOnCustomerWantsCoffee);
        writer.Write(id);
        writer.Write(chairID);
        SendCommandInternal(writer, 0, "CmdOnCustomerWantsCoffee");
    }

    public void CallCmdOnCustomerWantsFood(NetworkInstanceId id, NetworkInstanceId chairID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOnCustomerWantsFood called on server.");
            return;
        }
        if (isServer)
        {
            CmdOnCustomerWantsFood(id, chairID);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdOnCustomerWantsFood);
        writer.Write(id);
        writer.Write(chairID);
        SendCommandInternal(writer, 0, "CmdOnCustomerWantsFood");
    }

    /// <summary>
    /// Only the id is sent; the food counterpart below also carries a name string after it.
    /// </summary>
    public void CallCmdOnCustomerGetCoffee(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOnCustomerGetCoffee called on server.");
            return;
        }
        if (isServer)
        {
            CmdOnCustomerGetCoffee(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdOnCustomerGetCoffee);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdOnCustomerGetCoffee");
    }

    public void CallCmdOnCustomerGetFood(NetworkInstanceId id, string getFoodName)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOnCustomerGetFood called on server.");
            return;
        }
        if (isServer)
        {
            CmdOnCustomerGetFood(id, getFoodName);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdOnCustomerGetFood);
        writer.Write(id);
        writer.Write(getFoodName);
        SendCommandInternal(writer, 0, "CmdOnCustomerGetFood");
    }

    /// <summary>
    /// Sends the id and then two strings, literLabel followed by payoutLabel, so the server
    /// receives text exactly as the caller formatted it, not numbers.
    /// </summary>
    public void CallCmdGasPumpUpdate(NetworkInstanceId id, string literLabel, string payoutLabel)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdGasPumpUpdate called on server.");
            return;
        }
        if (isServer)
        {
            CmdGasPumpUpdate(id, literLabel, payoutLabel);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdGasPumpUpdate);
        writer.Write(id);
        writer.Write(literLabel);
        writer.Write(payoutLabel);
        // This is channel 2 here versus 0 everywhere else. What each index means is set by the
        // network manager's channel configuration, so changing that list changes how this update
        // is delivered.
        SendCommandInternal(writer, 2, "CmdGasPumpUpdate");
    }

    /// <summary>
    /// No object id is sent; the target is chosen by index alone. The index is packed as an
    /// unsigned value, like the other int indices in this file.
    /// </summary>
    public void CallCmdDoFire(int index, bool state)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdDoFire called on server.");
            return;
        }
        if (isServer)
        {
            CmdDoFire(index, state);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdDoFire);
        writer.WritePackedUInt32((uint)index);
        writer.Write(state);
        SendCommandInternal(writer, 0, "CmdDoFire");
    }

    /// <summary>
    /// id then flag, the same layout as CmdVehicleState and CmdOnLiftStateChanged.
    /// </summary>
    public void CallCmdChangeColliderState(NetworkInstanceId id, bool newState)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdChangeColliderState called on server.");
            return;
        }
        if (isServer)
        {
            CmdChangeColliderState(id, newState);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdChangeColliderState);
        writer.Write(id);
        writer.Write(newState);
        SendCommandInternal(writer, 0, "CmdChangeColliderState");
    }

    public void CallCmdDoRagdoll(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdDoRagdoll called on server.");
            return;
        }
        if (isServer)
        {
            CmdDoRagdoll(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdDoRagdoll);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdDoRagdoll");
    }

    /// <summary>
    /// The url travels as a plain string after the id; the wrapper neither checks nor shortens it.
    /// </summary>
    public void CallCmdOnTvUrlChanged(NetworkInstanceId id, string url)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOnTvUrlChanged called on server.");
            return;
        }
        if (isServer)
        {
            CmdOnTvUrlChanged(id, url);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdOnTvUrlChanged);
        writer.Write(id);
        writer.Write(url);
        SendCommandInternal(writer, 0, "CmdOnTvUrlChanged");
    }

    /// <summary>
    /// This wrapper and the three role wrappers after it (wash, lift, market) each send just an id
    /// under their own key. A role change is therefore a separate command per role, not one command
    /// carrying a role value.
    /// </summary>
    public void CallCmdChangeAiFuelRole(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdChangeAiFuelRole called on server.");
            return;
        }
        if (isServer)
        {
            CmdChangeAiFuelRole(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdChangeAiFuelRole);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdChangeAiFuelRole");
    }

    public void CallCmdChangeAiWashRole(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdChangeAiWashRole called on server.");
            return;
        }
        if (isServer)
        {
            CmdChangeAiWashRole(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdChangeAiWashRole);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdChangeAiWashRole");
    }

    public void CallCmdChangeAiLiftRole(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdChangeAiLiftRole called on server.");
            return;
        }
        if (isServer)
        {
            CmdChangeAiLiftRole(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdChangeAiLiftRole);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdChangeAiLiftRole");
    }

    public void CallCmdChangeAiMarketRole(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdChangeAiMarketRole called on server.");
            return;
        }
        if (isServer)
        {
            CmdChangeAiMarketRole(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdChangeAiMarketRole);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdChangeAiMarketRole");
    }

    /// <summary>
    /// Fires by id only. As with the role changes, nothing about the employee is checked before
    /// sending.
    /// </summary>
    public void CallCmdFireEmployee(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdFireEmployee called on server.");
            return;
        }
        if (isServer)
        {
            CmdFireEmployee(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdFireEmployee);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdFireEmployee");
    }

    /// <summary>
    /// The layout is id, then flag, then rotateIndex packed as unsigned, so a negative rotateIndex
    /// is cast before it is sent.
    /// </summary>
    public void CallCmdSendTrafficCarWheelPositionAndRotation(NetworkInstanceId id, bool state, int rotateIndex)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSendTrafficCarWheelPositionAndRotation called on server.");
            return;
        }
        if (isServer)
        {
            CmdSendTrafficCarWheelPositionAndRotation(id, state, rotateIndex);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdSendTrafficCarWheelPositionAndRotation);
        writer.Write(id);
        writer.Write(state);
        writer.WritePackedUInt32((uint)rotateIndex);
        SendCommandInternal(writer, 0, "CmdSendTrafficCarWheelPositionAndRotation");
    }

    /// <summary>
    /// No door state is sent, only the id.
    /// </summary>
    public void CallCmdChangeTrafficCarDoorState(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdChangeTrafficCarDoorState called on server.");
            return;
        }
        if (isServer)
        {
            CmdChangeTrafficCarDoorState(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdChangeTrafficCarDoorState);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdChangeTrafficCarDoorState");
    }

    /// <summary>
    /// Sound requests carry no object id, only the sound and a world position.
    /// </summary>
    public void CallCmdPlaySoundOnEveryone(SoundType type, Vector3 pos)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdPlaySoundOnEveryone called on server.");
            return;
        }
        if (isServer)
        {
            CmdPlaySoundOnEveryone(type, pos);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdPlaySoundOnEveryone);
        // The enum is cast to int and written as four bytes. Its value is its position in
        // SoundType, for example Crash is 2, so peers must share that member order. The host path
        // passes the enum itself.
        writer.Write((int)type);
        writer.Write(pos);
        SendCommandInternal(writer, 0, "CmdPlaySoundOnEveryone");
    }

    public void CallCmdCrashCrate(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdCrashCrate called on server.");
            return;
        }
        if (isServer)
        {
            CmdCrashCrate(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdCrashCrate);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdCrashCrate");
    }

    public void CallCmdOnVehicleRepaired(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOnVehicleRepaired called on server.");
            return;
        }
        if (isServer)
        {
            CmdOnVehicleRepaired(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdOnVehicleRepaired);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdOnVehicleRepaired");
    }

    /// <summary>
    /// Only the vehicle id is sent; the wrapper checks no cash or ownership before sending.
    /// </summary>
    public void CallCmdTryToBuyVehicle(NetworkInstanceId id)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdTryToBuyVehicle called on server.");
            return;
        }
        if (isServer)
        {
            CmdTryToBuyVehicle(id);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdTryToBuyVehicle);
        writer.Write(id);
        SendCommandInternal(writer, 0, "CmdTryToBuyVehicle");
    }

    /// <summary>
    /// Like the hired-state wrapper, this sends a bare flag with no object id.
    /// </summary>
    public void CallCmdOnExtinguisherStateChanged(bool newState)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOnExtinguisherStateChanged called on server.");
            return;
        }
        if (isServer)
        {
            CmdOnExtinguisherStateChanged(newState);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdOnExtinguisherStateChanged);
        writer.Write(newState);
        SendCommandInternal(writer, 0, "CmdOnExtinguisherStateChanged");
    }

    /// <summary>
    /// Sends a single save flag; the named variant below sends eight strings instead.
    /// </summary>
    public void CallCmdBuyNPC(bool save)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBuyNPC called on server.");
            return;
        }
        if (isServer)
        {
            CmdBuyNPC(save);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdBuyNPC);
        writer.Write(save);
        SendCommandInternal(writer, 0, "CmdBuyNPC");
    }

    public void CallCmdBuyNPCWithNames(string prefabName, string npcName, string seed, string canFuelString, string canMarketString, string canWashString, string canRepairString, string payoutPerDayString)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBuyNPCWithNames called on server.");
            return;
        }
        if (isServer)
        {
            CmdBuyNPCWithNames(prefabName, npcName, seed, canFuelString, canMarketString, canWashString, canRepairString, payoutPerDayString);
            return;
        }
        NetworkWriter writer = StartCommand(kCmdCmdBuyNPCWithNames);
        // Eight strings go out in parameter order. The role flags and the payout are strings too,
        // so swapping any two at a call site still compiles, and each is sent as whatever text the
        // caller formed.
        writer.Write(prefabName);
        writer.Write(npcName);
        writer.Write(seed);
        writer.Write(canFuelString);
        writer.Write(canMarketString);
        writer.Write(canWashString);
        writer.Write(canRepairString);
        writer.Write(payoutPerDayString);
        SendCommandInternal(writer, 0, "CmdBuyNPCWithNames");
    }
}

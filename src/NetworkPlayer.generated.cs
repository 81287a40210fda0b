/*
 * Turns the local player's actions into UNET command messages that run on the server's copy of
 * this object. Every CallCmd method takes the same path. It refuses to run when no client is
 * active. It runs the matching Cmd method in place when this instance is also the server.
 * Otherwise it builds a message with StartCommand, appends its arguments in a fixed order and
 * hands the writer to SendCommandInternal on channel 0. The command hash picks the handler and
 * netId picks the target object, and the receiving side must read the arguments in the same order
 * they are written here.
 */
using UnityEngine.Networking;

public partial class NetworkPlayer
{
/// <summary>
/// Builds the header that every command message shares and returns the writer positioned for the
/// arguments. A new writer is made on each call, so no state is shared between sends, and the
/// caller must pass it to SendCommandInternal after writing its arguments.
/// </summary>
private NetworkWriter StartCommand(int commandHash)
{
    NetworkWriter writer = new NetworkWriter();
    // Reserves two bytes at the very start for the message size, which UNET writes when
    // SendCommandInternal finishes the message, so this must stay the first field.
    writer.Write((short)0);
    // Marks the message as a command, so the receiving connection routes it to command dispatch
    // rather than to another message type.
    writer.Write(MsgType.Command);
    // Selects which command handler runs. It is written packed, so it takes one to five bytes
    // depending on the value.
    writer.WritePackedUInt32((uint)commandHash);
    // Names the object the server should call the command on. GetComponent runs on every send and
    // throws if this object has no NetworkIdentity.
    writer.Write(GetComponent<NetworkIdentity>().netId);
    return writer;
}

public void CallCmdSpawnOnCashRegisterDepo(System.Int32 index)
{
    // With no active client there is no connection to send on, so a server-only instance logs an
    // error and drops the call instead of running the command.
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdSpawnOnCashRegisterDepo called on server.");
        return;
    }
    // On a host, client and server share this object, so the command body runs at once and
    // synchronously, with no serialization and no authority check. On a remote client the same
    // body runs later, when the message reaches the server.
    if (isServer)
    {
        CmdSpawnOnCashRegisterDepo(index);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdSpawnOnCashRegisterDepo);
    // The int is cast to uint and packed. An index of 7 fits in one byte, while -1 becomes
    // 4294967295 and takes five bytes, so a negative value comes back only if the reader casts it
    // back to int.
    writer.WritePackedUInt32((uint)index);
    // SendCommandInternal finishes the message and sends it on channel 0, or skips it with a
    // warning when this object is neither the local player nor has authority. Every command in
    // this class uses that same channel.
    SendCommandInternal(writer, 0, "CmdSpawnOnCashRegisterDepo");
}

public void CallCmdCustomerThiefState(UnityEngine.Networking.NetworkInstanceId id, System.Boolean state)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdCustomerThiefState called on server.");
        return;
    }
    if (isServer)
    {
        CmdCustomerThiefState(id, state);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdCustomerThiefState);
    // The id goes first and the flag second, and the reader must take them in this order.
    writer.Write(id);
    writer.Write(state);
    SendCommandInternal(writer, 0, "CmdCustomerThiefState");
}

public void CallCmdSpawnJob(JobType type, System.String text)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdSpawnJob called on server.");
        return;
    }
    if (isServer)
    {
        CmdSpawnJob(type, text);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdSpawnJob);
    // The enum goes out as a full four-byte int rather than packed, so the reader has to read an
    // int and cast it back to JobType.
    writer.Write((int)type);
    // A null text is written as an empty string, so the server sees "" where a host call would
    // pass null straight through.
    writer.Write(text);
    SendCommandInternal(writer, 0, "CmdSpawnJob");
}

public void CallCmdOnChangeFuelPriceMultiplier(System.Single newAmount)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnChangeFuelPriceMultiplier called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnChangeFuelPriceMultiplier(newAmount);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnChangeFuelPriceMultiplier);
    // Each price multiplier setter sends only the raw float. No range or sign is checked on this
    // side, so a zero or negative multiplier reaches the server unchanged.
    writer.Write(newAmount);
    SendCommandInternal(writer, 0, "CmdOnChangeFuelPriceMultiplier");
}

public void CallCmdOnChangeSodaPriceMultiplier(System.Single newAmount)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnChangeSodaPriceMultiplier called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnChangeSodaPriceMultiplier(newAmount);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnChangeSodaPriceMultiplier);
    writer.Write(newAmount);
    SendCommandInternal(writer, 0, "CmdOnChangeSodaPriceMultiplier");
}

public void CallCmdOnChangeIceCreamMultiplier(System.Single newAmount)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnChangeIceCreamMultiplier called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnChangeIceCreamMultiplier(newAmount);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnChangeIceCreamMultiplier);
    writer.Write(newAmount);
    SendCommandInternal(writer, 0, "CmdOnChangeIceCreamMultiplier");
}

public void CallCmdOnChangeSnackMultiplier(System.Single newAmount)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnChangeSnackMultiplier called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnChangeSnackMultiplier(newAmount);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnChangeSnackMultiplier);
    writer.Write(newAmount);
    SendCommandInternal(writer, 0, "CmdOnChangeSnackMultiplier");
}

public void CallCmdOnChangeCarWashMultiplier(System.Single newAmount)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnChangeCarWashMultiplier called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnChangeCarWashMultiplier(newAmount);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnChangeCarWashMultiplier);
    writer.Write(newAmount);
    SendCommandInternal(writer, 0, "CmdOnChangeCarWashMultiplier");
}

public void CallCmdOnChangeWheelPumpMultiplier(System.Single newAmount)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnChangeWheelPumpMultiplier called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnChangeWheelPumpMultiplier(newAmount);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnChangeWheelPumpMultiplier);
    writer.Write(newAmount);
    SendCommandInternal(writer, 0, "CmdOnChangeWheelPumpMultiplier");
}

public void CallCmdOnChangeCigaretteMultiplier(System.Single newAmount)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnChangeCigaretteMultiplier called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnChangeCigaretteMultiplier(newAmount);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnChangeCigaretteMultiplier);
    writer.Write(newAmount);
    SendCommandInternal(writer, 0, "CmdOnChangeCigaretteMultiplier");
}

public void CallCmdOnChangeBeerMultiplier(System.Single newAmount)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnChangeBeerMultiplier called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnChangeBeerMultiplier(newAmount);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnChangeBeerMultiplier);
    writer.Write(newAmount);
    SendCommandInternal(writer, 0, "CmdOnChangeBeerMultiplier");
}

public void CallCmdOnChangeSardineMultiplier(System.Single newAmount)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnChangeSardineMultiplier called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnChangeSardineMultiplier(newAmount);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnChangeSardineMultiplier);
    writer.Write(newAmount);
    SendCommandInternal(writer, 0, "CmdOnChangeSardineMultiplier");
}

public void CallCmdHitToSoccerball(UnityEngine.Vector3 dir)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdHitToSoccerball called on server.");
        return;
    }
    if (isServer)
    {
        CmdHitToSoccerball(dir);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdHitToSoccerball);
    // A Vector3 is sent as three floats, x then y then z, with no normalization, so the length of
    // dir arrives as the caller gave it.
    writer.Write(dir);
    SendCommandInternal(writer, 0, "CmdHitToSoccerball");
}

public void CallCmdDoBlackout(UnityEngine.Networking.NetworkInstanceId target)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdDoBlackout called on server.");
        return;
    }
    if (isServer)
    {
        CmdDoBlackout(target);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdDoBlackout);
    // Only the target's network id travels, not the object itself, so the server has to resolve it
    // on its own side.
    writer.Write(target);
    SendCommandInternal(writer, 0, "CmdDoBlackout");
}

public void CallCmdSetAllBillboards(System.String text)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdSetAllBillboards called on server.");
        return;
    }
    if (isServer)
    {
        CmdSetAllBillboards(text);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdSetAllBillboards);
    // The same billboard text is sent once, and the server's Cmd body applies it; the text is
    // subject to the same null-to-empty rule as the other strings.
    writer.Write(text);
    SendCommandInternal(writer, 0, "CmdSetAllBillboards");
}

public void CallCmdSpawnAdvertisementPlane(UnityEngine.Vector3 position, System.String text)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdSpawnAdvertisementPlane called on server.");
        return;
    }
    if (isServer)
    {
        CmdSpawnAdvertisementPlane(position, text);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdSpawnAdvertisementPlane);
    // Both advertisement spawn commands share this position-then-text layout, so only the command
    // hash tells them apart on arrival.
    writer.Write(position);
    writer.Write(text);
    SendCommandInternal(writer, 0, "CmdSpawnAdvertisementPlane");
}

public void CallCmdSpawnAdvertisementWorker(UnityEngine.Vector3 position, System.String text)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdSpawnAdvertisementWorker called on server.");
        return;
    }
    if (isServer)
    {
        CmdSpawnAdvertisementWorker(position, text);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdSpawnAdvertisementWorker);
    writer.Write(position);
    writer.Write(text);
    SendCommandInternal(writer, 0, "CmdSpawnAdvertisementWorker");
}

public void CallCmdSyncCryptos(System.Int32 index, System.Single value)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdSyncCryptos called on server.");
        return;
    }
    if (isServer)
    {
        CmdSyncCryptos(index, value);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdSyncCryptos);
    // The index is packed like the other ints here, and the value follows as a plain four-byte
    // float.
    writer.WritePackedUInt32((uint)index);
    writer.Write(value);
    SendCommandInternal(writer, 0, "CmdSyncCryptos");
}

public void CallCmdOnCryptoResetted(System.String cryptoName)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnCryptoResetted called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnCryptoResetted(cryptoName);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnCryptoResetted);
    // The crypto is identified by its name string here, while CallCmdSyncCryptos identifies one by
    // packed index.
    writer.Write(cryptoName);
    SendCommandInternal(writer, 0, "CmdOnCryptoResetted");
}

public void CallCmdOnCryptoChanged(System.String cryptoName, System.Single addition)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnCryptoChanged called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnCryptoChanged(cryptoName, addition);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnCryptoChanged);
    // The name goes first and the float addition second, so the reader must take the string before
    // the float.
    writer.Write(cryptoName);
    writer.Write(addition);
    SendCommandInternal(writer, 0, "CmdOnCryptoChanged");
}

public void CallCmdOnSellBuyObject(UnityEngine.Networking.NetworkInstanceId id)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnSellBuyObject called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnSellBuyObject(id);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnSellBuyObject);
    // A single id covers both buying and selling. Which one happens is not carried in the message,
    // so the server side must work it out from the object.
    writer.Write(id);
    SendCommandInternal(writer, 0, "CmdOnSellBuyObject");
}

public void CallCmdSelectMining(System.String cryptoName)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdSelectMining called on server.");
        return;
    }
    if (isServer)
    {
        CmdSelectMining(cryptoName);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdSelectMining);
    // Only the name is sent. The host path passes the same string directly, so a null name reaches
    // a host as null but a remote server as "".
    writer.Write(cryptoName);
    SendCommandInternal(writer, 0, "CmdSelectMining");
}

public void CallCmdOnRestaurantWorkerHired(System.Int32 type)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnRestaurantWorkerHired called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnRestaurantWorkerHired(type);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnRestaurantWorkerHired);
    // The worker type is a plain Int32 sent packed, not an enum, so type numbers up to 240 cost
    // one byte.
    writer.WritePackedUInt32((uint)type);
    SendCommandInternal(writer, 0, "CmdOnRestaurantWorkerHired");
}

public void CallCmdOnRestaurantWorkerFired(System.Int32 type)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnRestaurantWorkerFired called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnRestaurantWorkerFired(type);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnRestaurantWorkerFired);
    // Hiring and firing send identical payloads, and only the command hash separates them.
    writer.WritePackedUInt32((uint)type);
    SendCommandInternal(writer, 0, "CmdOnRestaurantWorkerFired");
}

public void CallCmdOnModificationPaint(UnityEngine.Networking.NetworkInstanceId id, System.Int32 index)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnModificationPaint called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnModificationPaint(id, index);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnModificationPaint);
    // All five modification commands send the car's id first and the packed part index second, and
    // only the command hash differs between them.
    writer.Write(id);
    writer.WritePackedUInt32((uint)index);
    SendCommandInternal(writer, 0, "CmdOnModificationPaint");
}

public void CallCmdOnModificationSpoiler(UnityEngine.Networking.NetworkInstanceId id, System.Int32 index)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnModificationSpoiler called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnModificationSpoiler(id, index);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnModificationSpoiler);
    writer.Write(id);
    writer.WritePackedUInt32((uint)index);
    SendCommandInternal(writer, 0, "CmdOnModificationSpoiler");
}

public void CallCmdOnModificationRoofScoop(UnityEngine.Networking.NetworkInstanceId id, System.Int32 index)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnModificationRoofScoop called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnModificationRoofScoop(id, index);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnModificationRoofScoop);
    writer.Write(id);
    writer.WritePackedUInt32((uint)index);
    SendCommandInternal(writer, 0, "CmdOnModificationRoofScoop");
}

public void CallCmdOnModificationExhaust(UnityEngine.Networking.NetworkInstanceId id, System.Int32 index)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnModificationExhaust called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnModificationExhaust(id, index);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnModificationExhaust);
    writer.Write(id);
    writer.WritePackedUInt32((uint)index);
    SendCommandInternal(writer, 0, "CmdOnModificationExhaust");
}

public void CallCmdOnModificationRim(UnityEngine.Networking.NetworkInstanceId id, System.Int32 index)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnModificationRim called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnModificationRim(id, index);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnModificationRim);
    writer.Write(id);
    writer.WritePackedUInt32((uint)index);
    SendCommandInternal(writer, 0, "CmdOnModificationRim");
}

public void CallCmdOnMinigameInteract(UnityEngine.Networking.NetworkInstanceId id)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnMinigameInteract called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnMinigameInteract(id);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnMinigameInteract);
    // Only the minigame's id is sent. The interacting player is implied by which player object
    // issues the command.
    writer.Write(id);
    SendCommandInternal(writer, 0, "CmdOnMinigameInteract");
}

public void CallCmdOnMinigamePlayerExit(UnityEngine.Networking.NetworkInstanceId id, UnityEngine.Networking.NetworkInstanceId playerID)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdOnMinigamePlayerExit called on server.");
        return;
    }
    if (isServer)
    {
        CmdOnMinigamePlayerExit(id, playerID);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdOnMinigamePlayerExit);
    // Both arguments share a type, so swapping them would still compile and send but would swap
    // which id is the minigame and which is the player.
    writer.Write(id);
    writer.Write(playerID);
    SendCommandInternal(writer, 0, "CmdOnMinigamePlayerExit");
}

public void CallCmdActivatePingPong(UnityEngine.Networking.NetworkInstanceId id)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdActivatePingPong called on server.");
        return;
    }
    if (isServer)
    {
        CmdActivatePingPong(id);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdActivatePingPong);
    // Sends just the id, so activation carries no extra state from this client.
    writer.Write(id);
    SendCommandInternal(writer, 0, "CmdActivatePingPong");
}

public void CallCmdRestaurantBuyIngredient(System.String n, System.Boolean max)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdRestaurantBuyIngredient called on server.");
        return;
    }
    if (isServer)
    {
        CmdRestaurantBuyIngredient(n, max);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdRestaurantBuyIngredient);
    // The ingredient name n is written first, followed by the max flag as one byte.
    writer.Write(n);
    writer.Write(max);
    SendCommandInternal(writer, 0, "CmdRestaurantBuyIngredient");
}

public void CallCmdRestaurantSellIngredient(System.String n, System.Boolean max)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdRestaurantSellIngredient called on server.");
        return;
    }
    if (isServer)
    {
        CmdRestaurantSellIngredient(n, max);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdRestaurantSellIngredient);
    // Selling mirrors buying byte for byte, so a reader that mixed up the two hashes would still
    // parse the message cleanly.
    writer.Write(n);
    writer.Write(max);
    SendCommandInternal(writer, 0, "CmdRestaurantSellIngredient");
}

public void CallCmdSetRestaurantOpenClosedSign(System.Boolean state)
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdSetRestaurantOpenClosedSign called on server.");
        return;
    }
    if (isServer)
    {
        CmdSetRestaurantOpenClosedSign(state);
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdSetRestaurantOpenClosedSign);
    // A bool is written as a single byte.
    writer.Write(state);
    SendCommandInternal(writer, 0, "CmdSetRestaurantOpenClosedSign");
}

public void CallCmdActivateFirstRecipe()
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdActivateFirstRecipe called on server.");
        return;
    }
    if (isServer)
    {
        CmdActivateFirstRecipe();
        return;
    }
    // With no arguments the message holds only the StartCommand header, so the server learns just
    // which command to run and on which object.
    NetworkWriter writer = StartCommand(kCmdCmdActivateFirstRecipe);
    SendCommandInternal(writer, 0, "CmdActivateFirstRecipe");
}

public void CallCmdDisableAllRecipes()
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdDisableAllRecipes called on server.");
        return;
    }
    if (isServer)
    {
        CmdDisableAllRecipes();
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdDisableAllRecipes);
    // Like the first-recipe command, this one sends only the header, and its effect is decided
    // entirely by the server's Cmd body.
    SendCommandInternal(writer, 0, "CmdDisableAllRecipes");
}

public void CallCmdResetAllTraffic()
{
    if (!NetworkClient.active)
    {
        UnityEngine.Debug.LogError("Command function CmdResetAllTraffic called on server.");
        return;
    }
    if (isServer)
    {
        CmdResetAllTraffic();
        return;
    }
    NetworkWriter writer = StartCommand(kCmdCmdResetAllTraffic);
    // This is also a header-only send. On a remote client it still needs this object to be the
    // local player or to have authority, or the reset is never sent.
    SendCommandInternal(writer, 0, "CmdResetAllTraffic");
}
}

/*
 * Server-side senders that broadcast shared game events to clients as UNET remote procedure calls.
 * Each one packs its arguments into a NetworkWriter and hands it to SendRPCInternal. Every message
 * has the same layout: a reserved size short, the message type, the packed hash naming the RPC,
 * this object's netId, then the arguments in parameter order. The receiving side must read the
 * fields in exactly this order and with the same encodings, so reordering or retyping any write
 * breaks decoding of that message. Every method refuses to send when no server is running and logs
 * an error instead.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class NetworkPlayer : NetworkBehaviour
{
    /// <summary>
    /// Tells clients about a kick aimed at the object identified by id. The netId written first
    /// addresses this NetworkPlayer, while id names the target, so the two writes must not be
    /// swapped.
    /// </summary>
    public void CallRpcKickPlayer(NetworkInstanceId id)
    {
        // Only a running server may broadcast these RPCs. On a pure client the call logs an error
        // and returns without sending anything or throwing, so the log is the caller's only
        // signal.
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcKickPlayer called on client.");
        }
        else
        {
            // A fresh writer is built on every call, so no message shares buffer state with
            // another; none of these methods reuses a writer.
            var writer = new NetworkWriter();
            // Reserves two bytes at the very start for the message size, which is filled in when
            // the message is finished before sending. This placeholder must stay the first write.
            writer.Write((short)0);
            // Message type 2 is UNET's RPC message type, which routes the payload on the client to
            // the RPC dispatcher rather than to another message handler.
            writer.Write(MsgType.Rpc);
            // The packed hash selects which RPC handler the client runs. It must match the hash
            // registered on the receiving side, or the message is not matched to RpcKickPlayer.
            writer.WritePackedUInt32((uint)NetworkPlayer.kRpcRpcKickPlayer);
            // netId tells each client which NetworkPlayer instance should run the handler.
            // GetComponent runs on every call, and if no NetworkIdentity is present this line
            // fails before anything is sent.
            writer.Write(GetComponent<NetworkIdentity>().netId);
            writer.Write(id);
            // Sends on channel 0, as every sender here does except the gas pump update. The
            // finished message goes to clients that are ready.
            SendRPCInternal(writer, 0, "RpcKickPlayer");
        }
    }

    /// <summary>
    /// Broadcasts the server's time value as a raw 4-byte float. Above 16,777,216 the gap between
    /// representable floats exceeds 1, so very large values lose whole units in transit.
    /// </summary>
    public void CallRpcSyncTime(float time)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSyncTime called on client.");
        }
        else
        {
            var writer = new NetworkWriter();
            writer.Write((short)0);
            writer.Write(MsgType.Rpc);
            writer.WritePackedUInt32((uint)NetworkPlayer.kRpcRpcSyncTime);
            writer.Write(GetComponent<NetworkIdentity>().netId);
            writer.Write(time);
            SendRPCInternal(writer, 0, "RpcSyncTime");
        }
    }

    /// <summary>
    /// Announces a tanker truck carrying fuelAmount. The amount is written as-is with no range
    /// check, so zero or negative values reach clients unchanged.
    /// </summary>
    public void CallRpcSpawnTankerTruck(float fuelAmount)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSpawnTankerTruck called on client.");
        }
        else
        {
            var writer = new NetworkWriter();
            writer.Write((short)0);
            writer.Write(MsgType.Rpc);
            writer.WritePackedUInt32((uint)NetworkPlayer.kRpcRpcSpawnTankerTruck);
            writer.Write(GetComponent<NetworkIdentity>().netId);
            writer.Write(fuelAmount);
            SendRPCInternal(writer, 0, "RpcSpawnTankerTruck");
        }
    }

    /// <summary>
    /// Pushes already-formatted register display text. All formatting therefore happens on the
    /// server, and every client shows the identical string.
    /// </summary>
    public void CallRpcUpdateCashRegisterText(string text)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcUpdateCashRegisterText called on client.");
        }
        else
        {
            var writer = new NetworkWriter();
            writer.Write((short)0);
            writer.Write(MsgType.Rpc);
            writer.WritePackedUInt32((uint)NetworkPlayer.kRpcRpcUpdateCashRegisterText);
            writer.Write(GetComponent<NetworkIdentity>().netId);
            // Strings are written length-prefixed in UTF-8, so a character outside ASCII costs
            // more than one byte of the message.
            writer.Write(text);
            SendRPCInternal(writer, 0, "RpcUpdateCashRegisterText");
        }
    }

    /// <summary>
    /// Shares the new state of the bus door belonging to the object with the given id. The id is
    /// written before the bool, and readers must take them in that order.
    /// </summary>
    public void CallRpcOnBusDoorStateChanged(NetworkInstanceId id, bool newState)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnBusDoorStateChanged called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnBusDoorStateChanged);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(newState);
                  SendRPCInternal(writer, 0, "RpcOnBusDoorStateChanged");
              }
    }

    /// <summary>
    /// Uses the same id-then-bool layout as the door message, here carrying the owner state of the
    /// shopping cart with the given id.
    /// </summary>
    public void CallRpcShoppingCartOwnerState(NetworkInstanceId id, bool newState)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcShoppingCartOwnerState called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcShoppingCartOwnerState);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(newState);
                  SendRPCInternal(writer, 0, "RpcShoppingCartOwnerState");
              }
    }

    /// <summary>
    /// Sends the id-then-bool pair for a vehicle's setted state. Only the flag travels, so clients
    /// must apply the matching behaviour for true and false themselves.
    /// </summary>
    public void CallRpcOnVehicleSettedStateChanged(NetworkInstanceId id, bool newState)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnVehicleSettedStateChanged called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnVehicleSettedStateChanged);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(newState);
                  SendRPCInternal(writer, 0, "RpcOnVehicleSettedStateChanged");
              }
    }

    /// <summary>
    /// Sends the id-then-bool pair for a tow truck controller's state. Like the other toggle
    /// messages, repeating the same value is not filtered here.
    /// </summary>
    public void CallRpcOnTowTruckControllerStateChange(NetworkInstanceId id, bool newState)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnTowTruckControllerStateChange called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnTowTruckControllerStateChange);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(newState);
                  SendRPCInternal(writer, 0, "RpcOnTowTruckControllerStateChange");
              }
    }

    /// <summary>
    /// Relays a chat message together with the steam string. text is written before steam, so a
    /// reader that swapped them would show the sender field as the message body.
    /// </summary>
    public void CallRpcOnChatMessageSent(string text, string steam)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnChatMessageSent called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnChatMessageSent);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(text);
                  writer.Write(steam);
                  SendRPCInternal(writer, 0, "RpcOnChatMessageSent");
              }
    }

    /// <summary>
    /// Carries nothing beyond this object's netId, so the RPC hash alone is the whole message and
    /// its arrival is its only content.
    /// </summary>
    public void CallRpcClientReceiveCheckingPingMessageFromServer()
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcClientReceiveCheckingPingMessageFromServer called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcClientReceiveCheckingPingMessageFromServer);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  SendRPCInternal(writer, 0, "RpcClientReceiveCheckingPingMessageFromServer");
              }
    }

    /// <summary>
    /// Sends the id-then-bool pair for a lift's new state, using the same encoding as the door and
    /// cart messages.
    /// </summary>
    public void CallRpcOnLiftStateChanged(NetworkInstanceId id, bool newState)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnLiftStateChanged called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnLiftStateChanged);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(newState);
                  SendRPCInternal(writer, 0, "RpcOnLiftStateChanged");
              }
    }

    /// <summary>
    /// Tells clients to attach the repairable part chosen by index to the vehicle with the given
    /// id.
    /// </summary>
    public void CallRpcAddRepariablePartToVehicle(NetworkInstanceId id, int index)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcAddRepariablePartToVehicle called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcAddRepariablePartToVehicle);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  // The int is cast to uint and packed, so small indices take fewer bytes. A
                  // negative index such as -1 becomes 4294967295 and takes the longest packed
                  // form.
                  writer.WritePackedUInt32((uint) index);
                  SendRPCInternal(writer, 0, "RpcAddRepariablePartToVehicle");
              }
    }

    /// <summary>
    /// Adds the pump part chosen by index to a vehicle and also sends pos, so every client places
    /// the part at the server's position.
    /// </summary>
    public void CallRpcAddPumpPartToVehicle(NetworkInstanceId id, int index, Vector3 pos)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcAddPumpPartToVehicle called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcAddPumpPartToVehicle);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.WritePackedUInt32((uint) index);
                  // Vector3 goes out as three floats, x, y and z, after the packed index, so the
                  // reader must unpack the index before reading the position.
                  writer.Write(pos);
                  SendRPCInternal(writer, 0, "RpcAddPumpPartToVehicle");
              }
    }

    /// <summary>
    /// Counterpart of the pump add message. Only the vehicle id travels, so no index or position is
    /// needed for the removal.
    /// </summary>
    public void CallRpcRemovePumpPartToVehicle(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcRemovePumpPartToVehicle called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcRemovePumpPartToVehicle);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  SendRPCInternal(writer, 0, "RpcRemovePumpPartToVehicle");
              }
    }

    /// <summary>
    /// Sends only the vehicle id for adding a paintable part. Unlike the repairable and pump
    /// messages, no part index is written, so the id alone must be enough for clients.
    /// </summary>
    public void CallRpcAddPaintablePartToVehicle(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcAddPaintablePartToVehicle called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcAddPaintablePartToVehicle);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  SendRPCInternal(writer, 0, "RpcAddPaintablePartToVehicle");
              }
    }

    /// <summary>
    /// Mirrors the paintable add message with the same id-only payload, so the two are told apart
    /// only by their RPC hash.
    /// </summary>
    public void CallRpcRemovePaintablePartToVehicle(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcRemovePaintablePartToVehicle called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcRemovePaintablePartToVehicle);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  SendRPCInternal(writer, 0, "RpcRemovePaintablePartToVehicle");
              }
    }

    /// <summary>
    /// Sends a paint update for the object id in this order: the isEqual flag, the current color,
    /// then fromID naming a second network object. That gives two ids around the colour.
    /// </summary>
    public void CallRpcSendPaintBytes(NetworkInstanceId id, bool isEqual, Color current, NetworkInstanceId fromID)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcSendPaintBytes called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcSendPaintBytes);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(isEqual);
                  // Color is written as four floats, r, g, b, a, so full precision travels and
                  // nothing here clamps components to the 0 to 1 range.
                  writer.Write(current);
                  writer.Write(fromID);
                  SendRPCInternal(writer, 0, "RpcSendPaintBytes");
              }
    }

    /// <summary>
    /// Carries only a bool and no target id, so the hired state concerns the NetworkPlayer
    /// addressed by netId itself.
    /// </summary>
    public void CallRpcOnHiredStateChanged(bool newState)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnHiredStateChanged called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnHiredStateChanged);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(newState);
                  SendRPCInternal(writer, 0, "RpcOnHiredStateChanged");
              }
    }

    /// <summary>
    /// Sends only the id of the vehicle entered. Which player entered is implied by the netId of
    /// this NetworkPlayer, not written separately.
    /// </summary>
    public void CallRpcOnVehicleEntered(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnVehicleEntered called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnVehicleEntered);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  SendRPCInternal(writer, 0, "RpcOnVehicleEntered");
              }
    }

    /// <summary>
    /// Exit counterpart of the enter message, with the same id-only payload addressed through this
    /// player's netId.
    /// </summary>
    public void CallRpcOnVehicleExit(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnVehicleExit called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnVehicleExit);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  SendRPCInternal(writer, 0, "RpcOnVehicleExit");
              }
    }

    /// <summary>
    /// Sends a vehicle's id, a bool state and passengerCount. The count is packed as unsigned, so a
    /// count of 3 costs a single byte while a negative count becomes a very large unsigned value.
    /// </summary>
    public void CallRpcVehicleState(NetworkInstanceId id, bool newState, int passengerCount)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcVehicleState called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcVehicleState);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(newState);
                  writer.WritePackedUInt32((uint) passengerCount);
                  SendRPCInternal(writer, 0, "RpcVehicleState");
              }
    }

    /// <summary>
    /// Sends two ids back to back, the customer first and the chair second. Since both have the
    /// same type, swapping them on either side would still decode but would target the wrong
    /// objects.
    /// </summary>
    public void CallRpcOnCustomerWantsCoffee(NetworkInstanceId id, NetworkInstanceId chairID)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnCustomerWantsCoffee called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnCustomerWantsCoffee);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(chairID);
                  SendRPCInternal(writer, 0, "RpcOnCustomerWantsCoffee");
              }
    }

    /// <summary>
    /// Uses the same customer-then-chair id layout as the coffee request, told apart only by its
    /// RPC hash.
    /// </summary>
    public void CallRpcOnCustomerWantsFood(NetworkInstanceId id, NetworkInstanceId chairID)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnCustomerWantsFood called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnCustomerWantsFood);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(chairID);
                  SendRPCInternal(writer, 0, "RpcOnCustomerWantsFood");
              }
    }

    /// <summary>
    /// Sends only the customer id for a delivered coffee. No item name is needed, unlike the food
    /// delivery.
    /// </summary>
    public void CallRpcOnCustomerGetCoffee(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnCustomerGetCoffee called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnCustomerGetCoffee);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  SendRPCInternal(writer, 0, "RpcOnCustomerGetCoffee");
              }
    }

    /// <summary>
    /// Sends the customer id followed by the food name string, so clients learn which item was
    /// handed over by name rather than by index.
    /// </summary>
    public void CallRpcOnCustomerGetFood(NetworkInstanceId id, string getFoodName)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnCustomerGetFood called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnCustomerGetFood);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(getFoodName);
                  SendRPCInternal(writer, 0, "RpcOnCustomerGetFood");
              }
    }

    /// <summary>
    /// Updates one pump's litre and payout labels as preformatted strings. Clients display the
    /// server's text directly instead of computing it from fuel values.
    /// </summary>
    public void CallRpcGasPumpUpdate(
        NetworkInstanceId id,
        string literLabel,
        string payoutLabel)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcGasPumpUpdate called on client.");
        }
        else
        {
            var writer = new NetworkWriter();
            writer.Write((short)0);
            writer.Write(MsgType.Rpc);
            writer.WritePackedUInt32((uint)NetworkPlayer.kRpcRpcGasPumpUpdate);
            writer.Write(GetComponent<NetworkIdentity>().netId);
            writer.Write(id);
            writer.Write(literLabel);
            writer.Write(payoutLabel);
            // Unlike every other sender here, this uses channel 2, so pump readouts follow that
            // channel index's delivery settings in the network configuration rather than channel
            // 0's.
            SendRPCInternal(writer, 2, "RpcGasPumpUpdate");
        }
    }

    /// <summary>
    /// Toggles a fire chosen by index with no network id. Every machine must map the same index to
    /// the same fire for the state to land correctly.
    /// </summary>
    public void CallRpcDoFire(int index, bool state)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcDoFire called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcDoFire);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  // The index is packed as unsigned before the bool, so the reader must unpack it
                  // first and then read the state byte.
                  writer.WritePackedUInt32((uint) index);
                  writer.Write(state);
                  SendRPCInternal(writer, 0, "RpcDoFire");
              }
    }

    /// <summary>
    /// Sends the id-then-bool pair that switches a collider state on the object with the given id.
    /// </summary>
    public void CallRpcChangeColliderState(NetworkInstanceId id, bool newState)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcChangeColliderState called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcChangeColliderState);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(newState);
                  SendRPCInternal(writer, 0, "RpcChangeColliderState");
              }
    }

    /// <summary>
    /// Sends only the id of the object to ragdoll. The message carries no force or direction, so
    /// any such values on clients come from their own state.
    /// </summary>
    public void CallRpcDoRagdoll(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcDoRagdoll called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcDoRagdoll);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  SendRPCInternal(writer, 0, "RpcDoRagdoll");
              }
    }

    /// <summary>
    /// Passes the url string for the TV object to clients exactly as given. Nothing here checks or
    /// shortens it, and a long url makes the message longer.
    /// </summary>
    public void CallRpcOnTvUrlChanged(NetworkInstanceId id, string url)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnTvUrlChanged called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnTvUrlChanged);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(url);
                  SendRPCInternal(writer, 0, "RpcOnTvUrlChanged");
              }
    }

    /// <summary>
    /// First of four role senders that share the id-then-bool layout, here for the fuel role of the
    /// object with the given id.
    /// </summary>
    public void CallRpcChangeAiFuelRole(NetworkInstanceId id, bool newState)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcChangeAiFuelRole called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcChangeAiFuelRole);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(newState);
                  SendRPCInternal(writer, 0, "RpcChangeAiFuelRole");
              }
    }

    /// <summary>
    /// Same layout as the fuel role message, carrying the wash role flag.
    /// </summary>
    public void CallRpcChangeAiWashRole(NetworkInstanceId id, bool newState)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcChangeAiWashRole called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcChangeAiWashRole);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(newState);
                  SendRPCInternal(writer, 0, "RpcChangeAiWashRole");
              }
    }

    /// <summary>
    /// Same layout as the other role messages, carrying the lift role flag.
    /// </summary>
    public void CallRpcChangeAiLiftRole(NetworkInstanceId id, bool newState)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcChangeAiLiftRole called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcChangeAiLiftRole);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(newState);
                  SendRPCInternal(writer, 0, "RpcChangeAiLiftRole");
              }
    }

    /// <summary>
    /// Last of the role senders, carrying the market role flag with the same id-then-bool encoding.
    /// </summary>
    public void CallRpcChangeAiMarketRole(NetworkInstanceId id, bool newState)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcChangeAiMarketRole called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcChangeAiMarketRole);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(newState);
                  SendRPCInternal(writer, 0, "RpcChangeAiMarketRole");
              }
    }

    /// <summary>
    /// Sends only the id of the employee being fired. No role or state values follow, so the id
    /// must identify the whole change.
    /// </summary>
    public void CallRpcFireEmployee(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcFireEmployee called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcFireEmployee);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  SendRPCInternal(writer, 0, "RpcFireEmployee");
              }
    }

    /// <summary>
    /// Sends a traffic car's id, a bool state and a packed rotateIndex, in that order. A negative
    /// rotateIndex is packed as a large unsigned value.
    /// </summary>
    public void CallRpcSendTrafficCarWheelPositionAndRotation(NetworkInstanceId id, bool state, int rotateIndex)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcSendTrafficCarWheelPositionAndRotation called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcSendTrafficCarWheelPositionAndRotation);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  writer.Write(state);
                  writer.WritePackedUInt32((uint) rotateIndex);
                  SendRPCInternal(writer, 0, "RpcSendTrafficCarWheelPositionAndRotation");
              }
    }

    /// <summary>
    /// Carries only the traffic car id and no target state, so the message says which car's door
    /// changes but not what the door becomes.
    /// </summary>
    public void CallRpcChangeTrafficCarDoorState(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcChangeTrafficCarDoorState called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcChangeTrafficCarDoorState);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  SendRPCInternal(writer, 0, "RpcChangeTrafficCarDoorState");
              }
    }

    /// <summary>
    /// Plays a sound for every client at pos. The SoundType is cast to int and written as a full
    /// four-byte int rather than packed, so every value costs four bytes.
    /// </summary>
    public void CallRpcPlaySoundOnEveryone(SoundType type, Vector3 pos)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcPlaySoundOnEveryone called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcPlaySoundOnEveryone);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  // The enum travels as its underlying number, so sender and receiver must agree
                  // on the same SoundType member values.
                  writer.Write((int) type);
                  writer.Write(pos);
                  SendRPCInternal(writer, 0, "RpcPlaySoundOnEveryone");
              }
    }

    /// <summary>
    /// Sends only the id of the crate to break. Every client resolves that id to its own copy of
    /// the crate.
    /// </summary>
    public void CallRpcCrashCrate(NetworkInstanceId id)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcCrashCrate called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcCrashCrate);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(id);
                  SendRPCInternal(writer, 0, "RpcCrashCrate");
              }
    }

    /// <summary>
    /// Carries only a bool and no target id, so the extinguisher state belongs to the player
    /// addressed by netId.
    /// </summary>
    public void CallRpcOnExtinguisherStateChanged(bool newState)
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnExtinguisherStateChanged called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnExtinguisherStateChanged);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  writer.Write(newState);
                  SendRPCInternal(writer, 0, "RpcOnExtinguisherStateChanged");
              }
    }

    /// <summary>
    /// Has no arguments, so the message is just the header, hash and this object's netId, and its
    /// arrival alone signals that the gas truck reached the depot.
    /// </summary>
    public void CallRpcOnGasTruckReachedToDepo()
    {
        if (!NetworkServer.active)
          {
              Debug.LogError("RPC Function RpcOnGasTruckReachedToDepo called on client.");
          }
          else
              {
                  var writer = new NetworkWriter();
                  writer.Write((short)0);
                  writer.Write((short) ((ushort) 2));
                  writer.WritePackedUInt32((uint) NetworkPlayer.kRpcRpcOnGasTruckReachedToDepo);
                  writer.Write(GetComponent<NetworkIdentity>().netId);
                  SendRPCInternal(writer, 0, "RpcOnGasTruckReachedToDepo");
              }
    }
}

// Stands in for UNET's server, local client and connections when one process is the host: the
// spawned-object table, OnStart* calls at spawn, and the loopback that delivers queued command and
// RPC messages at the next Host.networkStep (only those queued before that step began). Does not
// do: remote clients, transport, channels, observers, state synchronisation.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkConnection
    {
        public bool isConnected { get; internal set; } = true;
    }

    public class NetworkClient
    {
        public static bool active { get; internal set; }
    }

    public class ClientScene
    {
        public static GameObject FindLocalObject(NetworkInstanceId netId)
        {
            NetworkIdentity id = NetworkServer.Find(netId);
            return id != null ? id.gameObject : null;
        }
    }

    public sealed class NetworkServer
    {
        static readonly Dictionary<NetworkInstanceId, NetworkIdentity> objects = new();
        static List<byte[]> queue = new();
        static uint nextId = 1;

        public static bool active { get; private set; }
        public static bool localClientActive { get; private set; }
        internal static NetworkConnection localConnection, clientConnection;

        static NetworkServer()
        {
            Host.networkStep += Deliver;
            Host.onReset += Shutdown;
        }

        internal static void StartHost()
        {
            Shutdown();
            active = localClientActive = NetworkClient.active = true;
            localConnection = new NetworkConnection();
            clientConnection = new NetworkConnection();
        }

        internal static void Shutdown()
        {
            foreach (NetworkIdentity id in new List<NetworkIdentity>(objects.Values))
                if (id != null) Object.Destroy(id.gameObject);
            objects.Clear();
            queue.Clear();
            nextId = 1;
            active = localClientActive = NetworkClient.active = false;
            if (localConnection != null) localConnection.isConnected = clientConnection.isConnected = false;
            localConnection = clientConnection = null;
        }

        internal static NetworkIdentity Find(NetworkInstanceId netId) => objects.TryGetValue(netId, out NetworkIdentity id) ? id : null;

        internal static void Unregister(NetworkIdentity id)
        {
            if (objects.TryGetValue(id.m_NetId, out NetworkIdentity found) && ReferenceEquals(found, id)) objects.Remove(id.m_NetId);
        }

        public static void Spawn(GameObject obj)
        {
            if (!active)
            {
                Debug.LogError("SpawnObject for " + obj + ", NetworkServer is not active. Cannot spawn objects without an active server.");
                return;
            }
            NetworkIdentity id = obj.GetComponent<NetworkIdentity>();
            if (id == null)
            {
                Debug.LogError("SpawnObject " + obj + " has no NetworkIdentity. Please add a NetworkIdentity to " + obj);
                return;
            }
            if (id.spawned) return;
            id.m_NetId = new NetworkInstanceId(nextId++);
            objects[id.m_NetId] = id;
            NetworkBehaviour[] bs = id.behaviours;
            foreach (NetworkBehaviour b in bs) b.OnStartServer();
            foreach (NetworkBehaviour b in bs) b.OnStartClient();
            if (id.hasAuthority) foreach (NetworkBehaviour b in bs) b.OnStartAuthority();
            if (id.isLocalPlayer) foreach (NetworkBehaviour b in bs) b.OnStartLocalPlayer();
        }

        internal static void AddPlayerForConnection(GameObject player)
        {
            NetworkIdentity id = player.GetComponent<NetworkIdentity>();
            if (id == null) return;
            id.isLocalPlayer = id.hasAuthority = true;
            id.connectionToClient = localConnection;
            Spawn(player);
        }

        public static void Destroy(GameObject obj)
        {
            if (obj == null) return;
            NetworkIdentity id = obj.GetComponent<NetworkIdentity>();
            if (id != null && id.spawned)
            {
                foreach (NetworkBehaviour b in id.behaviours) b.OnNetworkDestroy();
                Unregister(id);
            }
            Object.Destroy(obj);
        }

        public static bool SpawnObjects()
        {
            if (!active) return true;
            foreach (GameObject go in Host.objects.ToArray())
            {
                NetworkIdentity id = go.GetComponent<NetworkIdentity>();
                // Any unspawned identity in Host.objects qualifies, including one created at run
                // time. UNET spawns only scene objects that carry a scene id, and it also gives
                // them server authority, which is not done here.
                if (id == null || id.spawned || go.transform.root.gameObject.asset) continue;
                id.gameObject.SetActive(true);
                Spawn(id.gameObject);
            }
            return true;
        }

        internal static void Queue(NetworkWriter writer)
        {
            byte[] msg = writer.ToArray();
            int size = msg.Length - 4;
            msg[0] = (byte)size;
            msg[1] = (byte)(size >> 8);
            queue.Add(msg);
        }

        static void Deliver()
        {
            if (queue.Count == 0) return;
            List<byte[]> batch = queue;
            queue = new List<byte[]>();
            foreach (byte[] msg in batch)
            {
                var reader = new NetworkReader(msg);
                reader.ReadInt16();
                short type = reader.ReadInt16();
                int hash = (int)reader.ReadPackedUInt32();
                NetworkIdentity id = Find(reader.ReadNetworkId());
                // Delivery does not check ownership, unlike UNET's server, which drops a command
                // sent by a connection that does not own the target object. Here the only guard is
                // the sender-side authority check in NetworkBehaviour.SendCommandInternal.
                if (id == null) continue;
                var table = type == MsgType.Command ? NetworkBehaviour.commands : NetworkBehaviour.rpcs;
                NetworkBehaviour target = null;
                if (table.TryGetValue(hash, out var handler))
                    target = System.Array.Find(id.behaviours, b => handler.type.IsInstanceOfType(b));
                if (target == null)
                {
                    Debug.LogError("Found no receiver for incoming message " + type + " [" + hash + "] on " + id.gameObject);
                    continue;
                }
                try { handler.func(target, reader); }
                catch (System.Exception e) { Host.Exception(e); }
            }
        }
    }
}

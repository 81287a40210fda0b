// Stands in for UNET's NetworkBehaviour: state read from the object's NetworkIdentity (on the
// object or a parent), the OnStart*/OnNetworkDestroy calls, the weaver's helpers and the
// command/RPC delegate tables; SendCommandInternal/SendRPCInternal hand the finished message to the
// host's loopback (NetworkServer). Does not do: state serialization or dirty bits, send intervals, channels.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        public delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);

        internal static readonly Dictionary<int, (System.Type type, CmdDelegate func)> commands = new(), rpcs = new();

        [System.NonSerialized] NetworkIdentity m_Identity;

        internal NetworkIdentity identity
        {
            get
            {
                // When no NetworkIdentity is found on the object or any parent, this getter
                // returns null without logging, unlike UNET, which logs an error. Only a found
                // identity is cached, so the search repeats on each access until one exists.
                for (Transform t = transform; m_Identity == null && t != null; t = t.parent)
                    m_Identity = t.GetComponent<NetworkIdentity>();
                return m_Identity;
            }
        }

        public bool isServer => identity != null && identity.isServer;
        public bool isLocalPlayer => identity != null && identity.isLocalPlayer;
        public bool hasAuthority => identity != null && identity.hasAuthority;
        public NetworkInstanceId netId => identity != null ? identity.netId : default;
        public NetworkConnection connectionToClient => identity != null ? identity.connectionToClient : null;
        public NetworkConnection connectionToServer => identity != null ? identity.connectionToServer : null;

        public virtual void OnStartServer() { }
        public virtual void OnStartClient() { }
        public virtual void OnStartLocalPlayer() { }
        public virtual void OnStartAuthority() { }
        public virtual void OnNetworkDestroy() { }
        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) => false;
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
        public virtual float GetNetworkSendInterval() => 0.1f;

        [field: System.NonSerialized] protected bool syncVarHookGuard { get; set; }

        protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit) { fieldValue = value; }

        /// <summary>
        /// Registering a hash that is already in the table replaces the earlier delegate here,
        /// while UNET keeps the first one registered.
        /// </summary>
        public static void RegisterCommandDelegate(System.Type invokeClass, int cmdHash, CmdDelegate func) => commands[cmdHash] = (invokeClass, func);
        public static void RegisterRpcDelegate(System.Type invokeClass, int cmdHash, CmdDelegate func) => rpcs[cmdHash] = (invokeClass, func);

        protected void SendCommandInternal(NetworkWriter writer, int channelId, string cmdName)
        {
            if (!isLocalPlayer && !hasAuthority)
            {
                Debug.LogWarning("Trying to send command for object without authority.");
                return;
            }
            NetworkServer.Queue(writer);
        }

        protected void SendRPCInternal(NetworkWriter writer, int channelId, string rpcName)
        {
            if (!isServer)
            {
                Debug.LogWarning("ClientRpc call on un-spawned object");
                return;
            }
            NetworkServer.Queue(writer);
        }
    }
}

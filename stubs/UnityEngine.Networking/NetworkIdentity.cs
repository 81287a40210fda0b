// Stands in for UNET's NetworkIdentity on the single host: the netId given at spawn, the
// local-player and authority flags, the owning connection. Does not do: observers, scene ids,
// asset ids, localPlayerAuthority or serverOnly settings.
namespace UnityEngine.Networking
{
    public sealed class NetworkIdentity : MonoBehaviour
    {
        [System.NonSerialized] internal NetworkInstanceId m_NetId;

        public NetworkInstanceId netId => m_NetId;
        public bool isServer => spawned && NetworkServer.active;
        public bool isClient => spawned && NetworkClient.active;
        [field: System.NonSerialized] public bool isLocalPlayer { get; internal set; }
        [field: System.NonSerialized] public bool hasAuthority { get; internal set; }
        [field: System.NonSerialized] public NetworkConnection connectionToClient { get; internal set; }
        public NetworkConnection connectionToServer => isClient ? NetworkServer.clientConnection : null;

        internal bool spawned => NetworkServer.Find(m_NetId) == this;

        internal NetworkBehaviour[] behaviours =>
            System.Array.FindAll(GetComponentsInChildren<NetworkBehaviour>(true), b => b.identity == this);

        public bool AssignClientAuthority(NetworkConnection conn)
        {
            // Each refusal returns false without logging. UNET logs an error for a call off the
            // server, for a null connection and for an object that already has another owner.
            if (!isServer || conn == null || (connectionToClient != null && connectionToClient != conn)) return false;
            connectionToClient = conn;
            if (!hasAuthority)
            {
                hasAuthority = true;
                foreach (NetworkBehaviour b in behaviours) b.OnStartAuthority();
            }
            return true;
        }

        public bool RemoveClientAuthority(NetworkConnection conn)
        {
            if (!isServer || isLocalPlayer || conn == null || connectionToClient != conn) return false;
            connectionToClient = null;
            hasAuthority = false;
            return true;
        }

        void OnDestroy() => NetworkServer.Unregister(this);
    }
}

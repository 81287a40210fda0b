// Stands in for UNET's NetworkManager in host mode: StartHost makes this process server and local
// client and spawns playerPrefab as the local player at once; StopHost destroys the spawned objects.
// Does not do: remote clients, scene changes (onlineScene/offlineScene), start positions, matchmaking,
// DontDestroyOnLoad of itself.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;
        public GameObject playerPrefab;
        public List<GameObject> spawnPrefabs = new List<GameObject>();
        public bool isNetworkActive;

        public NetworkManager() { if (singleton == null) singleton = this; }

        public virtual NetworkClient StartHost()
        {
            NetworkServer.StartHost();
            isNetworkActive = true;
            OnStartHost();
            OnServerAddPlayer(NetworkServer.localConnection, 0);
            return new NetworkClient();
        }

        public virtual void StopHost()
        {
            OnStopHost();
            NetworkServer.Shutdown();
            isNetworkActive = false;
        }

        public virtual void OnStartHost() { }
        public virtual void OnStopHost() { }

        public virtual void OnServerAddPlayer(NetworkConnection conn, short playerControllerId)
        {
            if (playerPrefab == null)
            {
                Debug.LogError("The PlayerPrefab is empty on the NetworkManager. Please setup a PlayerPrefab object.");
                return;
            }
            NetworkServer.AddPlayerForConnection(conn, Instantiate(playerPrefab), playerControllerId);
        }
    }
}

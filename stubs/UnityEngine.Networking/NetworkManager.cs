// Stands in for UNET's NetworkManager in host mode: StartHost makes this process server and local
// client and spawns playerPrefab as the local player at once; StopHost destroys the spawned objects.
// StartClient can reach no host outside this process: a frame later the connection has failed and,
// as UNET reports it, OnClientDisconnect runs (the client stops, the error is logged).
// Does not do: remote clients, scene changes (onlineScene/offlineScene), start positions, matchmaking,
// the singleton, DontDestroyOnLoad of itself.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkManager : MonoBehaviour
    {
        public string networkAddress = "localhost";
        public GameObject playerPrefab;
        public List<GameObject> spawnPrefabs = new List<GameObject>();

        public virtual NetworkClient StartHost()
        {
            NetworkServer.StartHost();
            if (playerPrefab == null) Debug.LogError("The PlayerPrefab is empty on the NetworkManager. Please setup a PlayerPrefab object.");
            else NetworkServer.AddPlayerForConnection(Instantiate(playerPrefab));
            return new NetworkClient();
        }

        public virtual void StopHost() => NetworkServer.Shutdown();

        public NetworkClient StartClient()
        {
            NetworkClient.active = true;
            StartCoroutine(FailToConnect());
            return new NetworkClient();
        }

        IEnumerator FailToConnect()
        {
            yield return null;
            OnClientDisconnect(new NetworkConnection { isConnected = false });
        }

        public virtual void OnClientDisconnect(NetworkConnection conn)
        {
            NetworkClient.active = false;
            Debug.LogError("ClientDisconnected due to error: Timeout");
        }
    }
}

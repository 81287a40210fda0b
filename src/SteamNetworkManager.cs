/*
 * Runs the game's networking over Steam lobbies. A host creates a lobby, loads the game scene and
 * starts hosting once GameManager exists. A joining player enters a lobby and connects as a client
 * to its owner. Awake keeps one persistent instance and registers three Steamworks callbacks that
 * drive the rest: lobby creation, lobby entry and the lobby list. lobbyConnectionState tracks each
 * attempt through CONNECTING to CONNECTED or FAILED, and both Disconnect and a client disconnect
 * leave the lobby and reset lobbyID to Nil.
 */
using System.Collections;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class SteamNetworkManager : NetworkManager
{
    public enum SessionConnectionState { DISCONNECTED, CONNECTING, CONNECTED, FAILED }

    public static SteamNetworkManager Instance;
    public static string version = "1.0";

    public SessionConnectionState lobbyConnectionState;
    public bool singleplayer;
    public int maxPlayers = 4;
    public GameObject[] npcPrefabs;
    public List<GameObject> networkPrefabs => spawnPrefabs;

    CSteamID lobbyID;
    Callback<LobbyCreated_t> lobbyCreated;
    Callback<LobbyEnter_t> lobbyEntered;
    Callback<LobbyMatchList_t> lobbyMatchList;

    void Awake()
    {
        // Every menu load brings a new copy: it refreshes the lobby list and leaves.
        SteamMatchmaking.RequestLobbyList();
        // A duplicate is destroyed before it registers callbacks, so only the first instance ever
        // handles lobby events.
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        lobbyCreated = Callback<LobbyCreated_t>.Create(OnLobbyCreated);
        lobbyEntered = Callback<LobbyEnter_t>.Create(OnLobbyEntered);
        lobbyMatchList = Callback<LobbyMatchList_t>.Create(OnLobbyMatchList);
    }

    public void CreateMatch()
    {
        lobbyConnectionState = SessionConnectionState.CONNECTING;
        // singleplayer makes the lobby private, keeping it out of public lobby lists; maxPlayers
        // caps the number of members.
        SteamMatchmaking.CreateLobby(singleplayer ? ELobbyType.k_ELobbyTypePrivate : ELobbyType.k_ELobbyTypePublic, maxPlayers);
    }

    void OnLobbyCreated(LobbyCreated_t result)
    {
        if (result.m_eResult != EResult.k_EResultOK)
        {
            lobbyConnectionState = SessionConnectionState.FAILED;
            return;
        }
        lobbyID = new CSteamID(result.m_ulSteamIDLobby);
        SteamMatchmaking.SetLobbyData(lobbyID, "name", SteamFriends.GetFriendPersonaName(SteamUser.GetSteamID()));
        SteamMatchmaking.SetLobbyData(lobbyID, "language", SteamUtils.GetSteamUILanguage());
        lobbyConnectionState = SessionConnectionState.CONNECTED;

        // The coroutine runs on this object, which was kept with DontDestroyOnLoad, so it survives
        // the scene load it waits for.
        SceneManager.LoadScene(2);
        StartCoroutine(StartHostAfterLoad());
    }

    IEnumerator StartHostAfterLoad()
    {
        // The player prefab needs the game scene's objects: wait for the scene load.
        yield return new WaitUntil(() => GameManager.instance);
        StartHost();
    }

    public void JoinLobby(CSteamID id)
    {
        lobbyConnectionState = SessionConnectionState.CONNECTING;
        SteamMatchmaking.JoinLobby(id);
    }

    void OnLobbyEntered(LobbyEnter_t result)
    {
        CSteamID id = new CSteamID(result.m_ulSteamIDLobby);
        // The owner also receives this callback for its own lobby. It already hosts from
        // OnLobbyCreated, so it must not start a client.
        if (SteamMatchmaking.GetLobbyOwner(id) == SteamUser.GetSteamID())
            return;

        if (result.m_EChatRoomEnterResponse != (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess)
        {
            lobbyConnectionState = SessionConnectionState.FAILED;
            return;
        }
        // The client connects to the lobby's owner, whose Steam id is the address.
        lobbyID = id;
        networkAddress = SteamMatchmaking.GetLobbyOwner(id).m_SteamID.ToString();
        StartClient();
    }

    public override void OnClientDisconnect(NetworkConnection conn)
    {
        // Every client disconnect ends in FAILED, and the lobby is left before the state changes.
        base.OnClientDisconnect(conn);
        SteamMatchmaking.LeaveLobby(lobbyID);
        lobbyID = CSteamID.Nil;
        lobbyConnectionState = SessionConnectionState.FAILED;
    }

    public void InviteFriendsToLobby()
    {
        SteamFriends.ActivateGameOverlayInviteDialog(lobbyID);
    }

    public void Disconnect()
    {
        // Nil means not in a lobby, so a second Disconnect skips LeaveLobby but still stops the
        // host and loads scene 1.
        if (lobbyID != CSteamID.Nil)
        {
            SteamMatchmaking.LeaveLobby(lobbyID);
            lobbyID = CSteamID.Nil;
        }
        StopHost();
        lobbyConnectionState = SessionConnectionState.DISCONNECTED;
        SceneManager.LoadScene(1);
    }

    void OnLobbyMatchList(LobbyMatchList_t result)
    {
        if (!MenuManager.instance)
            return;

        // Each matching lobby gets one new row under lobbySpawnParent, filled from the name and
        // language data the host set in OnLobbyCreated and from live member counts.
        for (int i = 0; i < result.m_nLobbiesMatching; i++)
        {
            CSteamID id = SteamMatchmaking.GetLobbyByIndex(i);
            SteamLobbyUI row = Instantiate(MenuManager.instance.lobbyUIObject, MenuManager.instance.lobbySpawnParent).GetComponent<SteamLobbyUI>();
            row.lobbyID = id;
            row.nameText.text = SteamMatchmaking.GetLobbyData(id, "name");
            row.languageText.text = SteamMatchmaking.GetLobbyData(id, "language");
            row.playerCountText.text = SteamMatchmaking.GetNumLobbyMembers(id) + "/" + SteamMatchmaking.GetLobbyMemberLimit(id);
        }
    }
}

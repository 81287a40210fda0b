// Stands in for Steamworks.NET's SteamMatchmaking. Lobbies live in this process only: a created
// lobby gets a new id, the local user is its owner and member, and it can be joined, listed (public
// ones) and left; the last member leaving removes it. Results arrive as callbacks at the next network
// step. Host.Reset forgets every lobby. No lobby chat, no filters, no game-server data, no
// networking between peers.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public static class SteamMatchmaking
    {
        class Lobby
        {
            public ELobbyType type;
            public int limit;
            public ulong owner;
            public readonly List<ulong> members = new List<ulong>();
            public readonly Dictionary<string, string> data = new Dictionary<string, string>();
        }

        static readonly Dictionary<ulong, Lobby> lobbies = new Dictionary<ulong, Lobby>();
        static readonly List<CSteamID> lastList = new List<CSteamID>();
        static ulong nextId = 109775240000000001;

        static SteamMatchmaking()
        {
            Host.onReset += () => { lobbies.Clear(); lastList.Clear(); };
        }

        /// <summary>
        /// Returns nothing here, while Steamworks.NET's CreateLobby returns a SteamAPICall_t handle
        /// for the result.
        /// </summary>
        public static void CreateLobby(ELobbyType eLobbyType, int cMaxMembers)
        {
            ulong id = nextId++;
            ulong me = SteamUser.GetSteamID().m_SteamID;
            var lobby = new Lobby { type = eLobbyType, limit = cMaxMembers, owner = me };
            lobby.members.Add(me);
            lobbies[id] = lobby;
            Callback<LobbyCreated_t>.Post(new LobbyCreated_t { m_eResult = EResult.k_EResultOK, m_ulSteamIDLobby = id });
            Callback<LobbyEnter_t>.Post(new LobbyEnter_t { m_ulSteamIDLobby = id, m_EChatRoomEnterResponse = (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess });
        }

        /// <summary>
        /// Returns nothing here, unlike Steamworks.NET, whose JoinLobby returns a SteamAPICall_t
        /// handle.
        /// </summary>
        public static void JoinLobby(CSteamID steamIDLobby)
        {
            var response = EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess;
            ulong me = SteamUser.GetSteamID().m_SteamID;
            if (!lobbies.TryGetValue(steamIDLobby.m_SteamID, out Lobby lobby))
                response = EChatRoomEnterResponse.k_EChatRoomEnterResponseDoesntExist;
            else if (!lobby.members.Contains(me) && lobby.members.Count >= lobby.limit)
                response = EChatRoomEnterResponse.k_EChatRoomEnterResponseFull;
            else if (!lobby.members.Contains(me))
                lobby.members.Add(me);
            Callback<LobbyEnter_t>.Post(new LobbyEnter_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID, m_EChatRoomEnterResponse = (uint)response });
        }

        public static void LeaveLobby(CSteamID steamIDLobby)
        {
            if (!lobbies.TryGetValue(steamIDLobby.m_SteamID, out Lobby lobby)) return;
            lobby.members.Remove(SteamUser.GetSteamID().m_SteamID);
            if (lobby.members.Count == 0) lobbies.Remove(steamIDLobby.m_SteamID);
            else if (!lobby.members.Contains(lobby.owner)) lobby.owner = lobby.members[0];
        }

        public static CSteamID GetLobbyOwner(CSteamID steamIDLobby) =>
            new CSteamID(lobbies.TryGetValue(steamIDLobby.m_SteamID, out Lobby lobby) ? lobby.owner : 0);

        /// <summary>
        /// Any caller may set data on an existing lobby here; Steam lets only the lobby owner set
        /// lobby data.
        /// </summary>
        public static bool SetLobbyData(CSteamID steamIDLobby, string pchKey, string pchValue)
        {
            if (!lobbies.TryGetValue(steamIDLobby.m_SteamID, out Lobby lobby)) return false;
            lobby.data[pchKey] = pchValue;
            return true;
        }

        public static string GetLobbyData(CSteamID steamIDLobby, string pchKey) =>
            lobbies.TryGetValue(steamIDLobby.m_SteamID, out Lobby lobby) && lobby.data.TryGetValue(pchKey, out string value) ? value : "";

        public static int GetNumLobbyMembers(CSteamID steamIDLobby) =>
            lobbies.TryGetValue(steamIDLobby.m_SteamID, out Lobby lobby) ? lobby.members.Count : 0;

        public static int GetLobbyMemberLimit(CSteamID steamIDLobby) =>
            lobbies.TryGetValue(steamIDLobby.m_SteamID, out Lobby lobby) ? lobby.limit : 0;

        public static void RequestLobbyList()
        {
            lastList.Clear();
            foreach (var pair in lobbies)
                if (pair.Value.type == ELobbyType.k_ELobbyTypePublic) lastList.Add(new CSteamID(pair.Key));
            Callback<LobbyMatchList_t>.Post(new LobbyMatchList_t { m_nLobbiesMatching = (uint)lastList.Count });
        }

        public static CSteamID GetLobbyByIndex(int iLobby) =>
            iLobby >= 0 && iLobby < lastList.Count ? lastList[iLobby] : CSteamID.Nil;
    }
}

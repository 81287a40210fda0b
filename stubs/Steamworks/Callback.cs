// Stands in for Steamworks.NET's Callback<T> and the lobby result structs. Results posted by the
// stand-in are delivered at the next network step of the loop (in place of SteamAPI.RunCallbacks);
// Host.Reset drops pending results and registrations. No CallResult, no unregistering, no
// game-server callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        static readonly List<DispatchDelegate> handlers = new List<DispatchDelegate>();

        static Callback() { Host.onReset += handlers.Clear; }

        public static Callback<T> Create(DispatchDelegate func)
        {
            handlers.Add(func);
            return new Callback<T>();
        }

        internal static void Post(T result) => CallbackQueue.Post(() => { foreach (var h in handlers.ToArray()) h(result); });
    }

    static class CallbackQueue
    {
        static readonly Queue<Action> pending = new Queue<Action>();

        static CallbackQueue()
        {
            Host.networkStep += Run;
            Host.onReset += pending.Clear;
        }

        internal static void Post(Action dispatch) => pending.Enqueue(dispatch);

        static void Run()
        {
            for (int n = pending.Count; n > 0; n--) pending.Dequeue()();
        }
    }

    public struct LobbyCreated_t
    {
        public EResult m_eResult;
        public ulong m_ulSteamIDLobby;
    }

    public struct LobbyEnter_t
    {
        public ulong m_ulSteamIDLobby;
        public uint m_EChatRoomEnterResponse;
    }

    public struct LobbyMatchList_t
    {
        public uint m_nLobbiesMatching;
    }
}

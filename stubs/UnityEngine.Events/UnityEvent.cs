// Stands in for UnityEngine.Events: UnityEvent and UnityEvent<T0> with real listener lists.
// Does not keep persistent (inspector-wired) calls apart from runtime listeners: a scene builder's
// listeners stand for the inspector's, so Instantiate copies them (re-aimed at the copy).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected readonly List<System.Delegate> calls = new List<System.Delegate>();
        public void RemoveAllListeners() { calls.Clear(); }
    }

    [System.Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
    }

    [System.Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
    }
}

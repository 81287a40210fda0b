// Stands in for UnityEngine.Component, Behaviour and MonoBehaviour: the members the game calls; the messages,
// coroutines and Invoke timers are run by Host. No SendMessage options, no StartCoroutine(string).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal Host.Messages hMsg;
        internal bool hAwoken, hOn, hStarted, hQueued;
        internal int hSeq;

        public Transform transform => gameObject.transform;
        /// <summary>
        /// Any string is stored as given; Unity throws when a tag is set that is not defined in the
        /// project.
        /// </summary>
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        internal virtual bool hEnabled => true;
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set { if (enabledFlag == value) return; enabledFlag = value; Host.Refresh(this); }
        }
        public bool isActiveAndEnabled => enabledFlag && gameObject.live;
        internal override bool hEnabled => enabledFlag;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Host.routines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Host.routines.ToArray()) if (c.owner == this) c.Stop();
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate, frame = Host.frames });
        }
        public bool IsInvoking(string methodName) => Host.invokes.Exists(t => t.owner == this && t.method == methodName);
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(t => t.owner == this && t.method == methodName);
        public void CancelInvoke() => Host.invokes.RemoveAll(t => t.owner == this);
    }
}

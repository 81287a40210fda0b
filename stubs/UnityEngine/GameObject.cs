// Stands in for UnityEngine.GameObject: components, activation (Awake/OnEnable/OnDisable run through Host),
// tag, layer, the GetComponent family with Unity's inactive rules, SendMessage (the host's way in for
// engine messages such as OnTriggerEnter). No GameObject.Find, no tag manager, no send options.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeFlag = true, asset, keep;
        readonly Transform tr;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            objName = name;
            tr = new Transform { gameObject = this };
            comps.Add(tr);
            Host.objects.Add(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => Active(false);
        internal bool live => Active(true);

        bool Active(bool inScene)
        {
            if (destroyed) return false;
            for (Transform t = tr; t != null; t = t.parentT)
                if (!t.gameObject.activeFlag || inScene && t.gameObject.asset) return false;
            return true;
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value || destroyed) return;
            activeFlag = value;
            Host.Changed(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Attach(type, true);

        internal Component Attach(Type type, bool live)
        {
            var c = (Component)New(type);
            c.gameObject = this;
            Fill(c, 0);
            comps.Add(c);
            Host.Register(c);
            if (live) Host.Refresh(c);
            return c;
        }

        // Creates what Unity's serializer would: "" strings, empty arrays, lists, [Serializable] class instances.
        internal static void Fill(object o, int depth)
        {
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                // Public fields marked [NonSerialized] are filled here as well; Unity's serializer
                // leaves them as the constructor set them.
                if (f.IsInitOnly || !f.IsPublic) continue;
                Type t = f.FieldType;
                object v = f.GetValue(o);
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                    else if (depth < 7 && IsSerializableClass(t) && !t.IsAbstract) v = New(t);
                    else continue;
                    f.SetValue(o, v);
                }
                // Nesting stops at depth 7 here, while Unity's serializer goes down 10 levels
                // before it stops.
                if (depth >= 7) continue;
                if (IsSerializableClass(v.GetType())) Fill(v, depth + 1);
                else if (v is System.Collections.IList l && !(v is Object))
                    foreach (object e in l) if (e != null && IsSerializableClass(e.GetType())) Fill(e, depth + 1);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (c is T t) return t;
            return default;
        }
        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (Component c in comps) if (c is T t) r.Add(t);
            return r.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var r = new List<T>();
            Collect(tr, includeInactive, r, true);
            return r.Count > 0 ? r[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var r = new List<T>();
            Collect(tr, includeInactive, r, false);
            return r.ToArray();
        }

        static bool Collect<T>(Transform t, bool inactive, List<T> r, bool first)
        {
            if (inactive || t.gameObject.activeInHierarchy)
                foreach (Component c in t.gameObject.comps)
                    if (c is T x) { r.Add(x); if (first) return true; }
            foreach (Transform ch in t.children.ToArray())
                if (Collect(ch, inactive, r, first)) return true;
            return false;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parentT)
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.comps) if (c is T x) return x;
            return default;
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!live) return;
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour m && !m.destroyed) Host.Call(m, methodName, value, true);
        }
    }
}

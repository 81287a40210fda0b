// Stands in for UnityEngine.Object: Unity's null rules (a destroyed object == null and is false), Instantiate
// (deep copy of a GameObject's hierarchy, references inside it remapped), Destroy, DontDestroyOnLoad, FindObject(s)OfType.
// No instance ids, no hide flags, no asset database.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal string objName = "";

        public string name
        {
            get { return this is Component c && (object)c.gameObject != null ? c.gameObject.objName : objName; }
            set { if (this is Component c && (object)c.gameObject != null) c.gameObject.objName = value; else objName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null, bn = (object)b == null;
            if (an || bn) return an ? bn || b.destroyed : a.destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o == null);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && this == null;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj != null) Host.destroys.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // For a child object, its root is marked, so the whole hierarchy survives a load.
            // Unity applies DontDestroyOnLoad only to root objects and warns when it is given a
            // child.
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (!go.live) continue;
                if (go is T g) r.Add(g);
                foreach (Component c in go.comps) if (c is T t) r.Add(t);
            }
            return r.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform t = Root(original).transform;
            return Clone(original, null, t.position, t.rotation, true);
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            Transform t = Root(original).transform;
            return Clone(original, parent, t.localPosition, t.localRotation, false);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Clone(original, null, position, rotation, true);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => Clone(original, parent, position, rotation, true);

        static GameObject Root(Object o) => o as GameObject ?? ((Component)o).gameObject;

        static T Clone<T>(T original, Transform parent, Vector3 pos, Quaternion rot, bool world) where T : Object
        {
            GameObject src = Root(original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src.transform, map, null);
            copy.objName = src.objName + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
            Transform ct = copy.transform;
            ct.SetParent(parent, false);
            if (world) { ct.position = pos; ct.rotation = rot; }
            else { ct.localPosition = pos; ct.localRotation = rot; }
            copy.asset = false;
            Host.Changed(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(Transform t, Dictionary<Object, Object> map, Transform parent)
        {
            GameObject s = t.gameObject, g = new GameObject(s.objName);
            if (parent == null) g.asset = true;
            else g.transform.SetParent(parent, false);
            g.activeFlag = s.activeFlag;
            g.tag = s.tag;
            g.layer = s.layer;
            map[s] = g;
            map[t] = g.transform;
            g.transform.localPosition = t.localPosition;
            g.transform.localRotation = t.localRotation;
            g.transform.localScale = t.localScale;
            foreach (Component c in s.comps)
            {
                if (c is Transform) continue;
                Component n = g.Attach(c.GetType(), false);
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                map[c] = n;
            }
            foreach (Transform ch in t.children) CopyTree(ch, map, g.transform);
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] f)) return f;
            var l = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((fi.Attributes & FieldAttributes.NotSerialized) == 0) l.Add(fi);
            return fieldCache[type] = l.ToArray();
        }

        static readonly object Keep = new object();

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                object v = CopyValue(f.GetValue(from), map, depth);
                if (v != Keep) f.SetValue(to, v);
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null class or collection field stays null in the copy. Unity's serializer gives a
            // null field of a [Serializable] class a new instance.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            // Delegate fields are copied, and targets inside the copied hierarchy are rebound to
            // their copies. Unity does not serialize plain delegate fields, so a clone's delegate
            // would keep only its initializer value.
            if (v is Delegate d) return Remap(d, map);
            if (depth > 10) return Keep;
            Type type = v.GetType();
            if (v is Array a && a.Rank == 1 || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)v;
                var r = v is Array ? Array.CreateInstance(type.GetElementType(), src.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < src.Count; i++)
                {
                    object e = CopyValue(src[i], map, depth + 1);
                    if (e == Keep) return Keep;
                    if (r is Array) r[i] = e; else r.Add(e);
                }
                return r;
            }
            if (!IsSerializableClass(type)) return Keep;
            object c = New(type);
            CopyFields(v, c, map, depth + 1);
            return c;
        }

        static Delegate Remap(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate r = null;
            foreach (Delegate p in d.GetInvocationList())
                r = Delegate.Combine(r, p.Target is Object o && map.TryGetValue(o, out Object n) ? Delegate.CreateDelegate(p.GetType(), n, p.Method) : p);
            return r;
        }

        internal static bool IsSerializableClass(Type t) =>
            t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
            && !(t.Namespace ?? "").StartsWith("System");

        internal static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
        }
    }
}

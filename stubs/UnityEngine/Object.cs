// Stand-in for UnityEngine.Object (the Unity engine is not on these machines): names, Unity's fake
// null for destroyed objects, Instantiate as a deep copy of a GameObject tree, deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId;
        readonly int _id = ++_nextId;
        string _name = "";
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return _name; }
        internal virtual void SetName(string value) { _name = value; }

        public int GetInstanceID() { return _id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return _id; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of the given object's tree. Unity accepts only a root GameObject or a
            // component on one, and warns otherwise.
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T t in FindObjectsOfType<T>()) return t;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.isAssetTree || !go.activeInHierarchy) continue;
                if (go is T g) { list.Add(g); continue; }
                foreach (Component c in go.components)
                    if (c is T tc && !c.destroyed) list.Add(tc);
            }
            return list.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Clone(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, false, position, rotation);
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, null, false, null, null);
        }

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // A non-GameObject object is copied with MemberwiseClone, so its arrays, lists and
                // class instances stay shared with the original. Unity copies their serialized
                // contents instead.
                var copy = (Object)original.MemberwiseClone();
                typeof(Object).GetField("_id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, ++_nextId);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone;
            Engine.deferLifecycle++;
            try
            {
                clone = CloneTree(srcGo, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component sc && !(sc is Transform))
                        Cloner.CopyFields(sc, pair.Value, map);
                clone.name = srcGo.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, worldStays);
                if (pos.HasValue) clone.transform.position = pos.Value;
                if (rot.HasValue) clone.transform.rotation = rot.Value;
            }
            finally { Engine.deferLifecycle--; }
            Engine.RefreshTree(clone);
            if (original is Component) return map[original];
            return clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.layer = src.layer;
            go.tag = src.tag;
            go.activeSelfFlag = src.activeSelfFlag;
            if (src.transform is RectTransform srt)
            {
                var rt = go.AddComponent<RectTransform>();
                rt.sizeDelta = srt.sizeDelta;
            }
            Transform st = src.transform, t = go.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[src] = go;
            map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
                map[c] = nc;
            }
            foreach (Transform child in st.children.ToArray())
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(t, false);
            }
            return go;
        }
    }

    /// <summary>Copies the serialized state of a component the way Unity's serializer does.</summary>
    static class Cloner
    {
        static readonly Assembly StubAssembly = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        internal static bool IsSerialized(FieldInfo f, bool stubType)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (stubType && f.DeclaringType.Assembly == StubAssembly) return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        /// <summary>Fields below the core base classes, most-derived first.</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            if (_fields.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return _fields[type] = list.ToArray();
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                if (!IsSerialized(f, true)) continue;
                object v = f.GetValue(src);
                if (TryCopy(v, f.FieldType, map, depth, out object copy)) f.SetValue(dst, copy);
            }
        }

        static bool TryCopy(object v, Type declared, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = null;
            // A null stays null. Unity's serializer would put a new instance into a null field
            // whose type is a [Serializable] class, and an empty array into a null array field.
            if (v == null) return true;
            if (v is Object o)
            {
                copy = map.TryGetValue(o, out Object mapped) ? mapped : o;
                return true;
            }
            Type t = v.GetType();
            // Any struct is copied whole, private fields included. Unity copies only
            // [Serializable] or built-in structs, field by field.
            if (t.IsValueType || v is string) { copy = v; return true; }
            if (v is Delegate || depth > 8) return false;
            if (v is Array arr)
            {
                Type et = t.GetElementType();
                var na = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                    if (TryCopy(arr.GetValue(i), et, map, depth + 1, out object ec)) na.SetValue(ec, i);
                copy = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                Type et = t.GetGenericArguments()[0];
                foreach (object e in (IList)v)
                    nl.Add(TryCopy(e, et, map, depth + 1, out object ec) ? ec : null);
                copy = nl;
                return true;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object n = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!IsSerialized(f, false)) continue;
                    if (TryCopy(f.GetValue(v), f.FieldType, map, depth + 1, out object fc)) f.SetValue(n, fc);
                }
                copy = n;
                return true;
            }
            return false;
        }
    }
}

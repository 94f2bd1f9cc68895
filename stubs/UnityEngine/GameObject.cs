// Stand-in for UnityEngine.GameObject: components, activation with the MonoBehaviour lifecycle,
// component lookups through the hierarchy, tags and layers, GameObject.Find over active objects.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool activeCached;
        internal bool assetRoot;
        internal bool dontDestroyOnLoad;
        Transform _transform;

        /// <summary>
        /// A plain field with no range check, while Unity logs an error for a layer outside 0 to
        /// 31.
        /// </summary>
        public int layer;
        /// <summary>
        /// A plain field that takes any string, while Unity's tag throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _transform = new Transform();
            Attach(_transform);
            Engine.Register(this);
            Engine.RefreshTree(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfFlag && !isAssetTree && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Part of a prefab or a resource: never awoken, never updated, never found.</summary>
        internal bool isAssetTree
        {
            get { return assetRoot || (_transform.parent != null && _transform.parent.gameObject.isAssetTree); }
        }

        /// <summary>Active as far as queries go: a prefab's own activeSelf chain counts.</summary>
        internal bool activeForQuery
        {
            get { return activeSelfFlag && (_transform.parent == null || _transform.parent.gameObject.activeForQuery); }
        }

        public void SetActive(bool value)
        {
            if (destroyed) return;
            activeSelfFlag = value;
            Engine.RefreshTree(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        internal void ReplaceTransform(RectTransform rt)
        {
            Transform old = _transform;
            rt.go = this;
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            rt.children.AddRange(old.children);
            foreach (Transform c in rt.children) c.parentT = rt;
            old.children.Clear();
            components[components.IndexOf(old)] = rt;
            old.destroyed = true;
            _transform = rt;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (_transform is RectTransform existing) return existing;
                var rt = new RectTransform();
                ReplaceTransform(rt);
                return rt;
            }
            // Unity adds the RectTransform through the RequireComponent attributes of its UI
            // types. Here only types derived from UIBehaviour get one, and no RequireComponent
            // attribute is read.
            if (type.Name != "Transform" && IsUIType(type) && !(_transform is RectTransform)) AddComponent(typeof(RectTransform));
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Sync(c);
            return c;
        }

        static bool IsUIType(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.FullName == "UnityEngine.EventSystems.UIBehaviour") return true;
            return false;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (go.destroyed || (!includeInactive && !go.activeForQuery)) return;
            foreach (Component c in go.components)
                if (!c.destroyed && c is T t) list.Add(t);
            foreach (Transform child in go._transform.children.ToArray())
                Collect(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // Compares whole names only, while Unity's Find also reads a name containing '/' as a
            // path through the hierarchy.
            foreach (GameObject go in Engine.LiveObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>Calls a message method on every script of this object (disabled ones too).</summary>
        internal void SendToScripts(string method, params object[] args)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed) Engine.Call(mb, method, args);
        }
    }
}

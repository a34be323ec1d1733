// Stand-in for Unity's UnityEngine.GameObject: components, activation, the scene, Find, SendMessage, cloning.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components_ = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool asset_;   // a prefab or bundle asset: not in the scene
        internal bool keep_;    // DontDestroyOnLoad
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            asset_ = asset;
            components_.Add(new Transform { gameObject_ = this });
            if (!asset) Engine.roots_.Add(this);
        }

        public Transform transform { get { return (Transform)components_[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelf_; } }
        public bool activeInHierarchy
        {
            get
            {
                if (asset_ || destroyed_ || !activeSelf_) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            bool was = activeInHierarchy;
            activeSelf_ = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActivationChanged(this, now);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject_ = this;
            components_.Add(c);
            Prefabs.Wire(c);
            if (c is MonoBehaviour mb && activeInHierarchy) Engine.Awaken(mb);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components_) if (type.IsInstanceOfType(c) && !c.destroyed_) return c;
            return null;
        }
        public T GetComponentInChildren<T>() where T : Component
        {
            foreach (GameObject g in Walk(true)) { T c = g.GetComponent<T>(); if (c != null) return c; }
            return null;
        }
        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return Walk(includeInactive).SelectMany(g => g.components_.OfType<T>()).Where(c => !c.destroyed_).ToArray();
        }

        // This object and its descendants, depth first; inactive branches only when asked.
        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform.children_.ToArray())
                foreach (GameObject g in child.gameObject.Walk(includeInactive)) yield return g;
        }

        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            string first = path.Split('/')[0];
            foreach (GameObject root in Engine.roots_.ToArray())
            {
                if (root.destroyed_ || !root.activeInHierarchy) continue;
                if (path.Contains("/"))
                {
                    if (root.name != first) continue;
                    Transform t = root.transform.Find(path.Substring(first.Length + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                else foreach (GameObject g in root.Walk(false)) if (g.name == name) return g;
            }
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components_.ToArray())
                if (c is MonoBehaviour && !c.destroyed_) Engine.CallMethod(c, methodName, value);
        }
        public void SendMessageUpwards(string methodName, object value)
        {
            for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value);
        }

        internal override void DestroyNow()
        {
            if (destroyed_) return;
            if (activeInHierarchy) Engine.ActivationChanged(this, false);
            foreach (Transform child in transform.children_.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components_.ToArray()) if (c is MonoBehaviour mb) Engine.Destroyed(mb);
            foreach (Component c in components_) c.destroyed_ = true;
            destroyed_ = true;
            transform.SetParentRaw(null);
            Engine.roots_.Remove(this);
        }

        // Instantiate: a deep copy of this hierarchy into the scene, references inside it pointed at the copies.
        internal Object Clone(Component wanted)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(this, null, map);
            copy.name = name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component src && !(src is Transform)) Prefabs.CopyFields(src, (Component)pair.Value, map);
            if (copy.activeInHierarchy) Engine.ActivationChanged(copy, true);
            return wanted == null ? (Object)copy : (Object)map[wanted];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, activeSelf_ = src.activeSelf_ };
            map[src] = g;
            map[src.transform] = g.transform;
            if (parent != null) g.transform.SetParentRaw(parent);
            g.transform.CopyLocal(src.transform);
            foreach (Component c in src.components_.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject_ = g;
                g.components_.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children_) CopyTree(child.gameObject, g.transform, map);
            return g;
        }
    }
}

// Stand-in for Unity's UnityEngine.Object: names, Unity's "destroyed equals null", Destroy, Instantiate, DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string name_;
        internal bool destroyed_;

        public virtual string name { get { return name_; } set { name_ = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed_;
            bool bNull = (object)b == null || b.destroyed_;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed_; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t <= 0f) Engine.destroyQueue_.Add(obj);
            else Engine.delayed_.Add(new KeyValuePair<float, Action>(Time.time + t, () => Destroy(obj)));
        }
        public static void DestroyImmediate(Object obj) { if (obj != null) obj.DestroyNow(); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
        internal virtual void DestroyNow() { destroyed_ = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep_ = true;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return go.Clone(null);
            if (original is Component c) return c.gameObject.Clone(c);
            Object copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

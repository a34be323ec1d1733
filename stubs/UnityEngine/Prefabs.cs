// The engine stand-in's part of what a prefab held: serialized references wired to blank children, and the copy that
// Instantiate makes of serialized fields (Unity's serializer is native).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Prefabs
    {
        [ThreadStatic] static List<Type> wiring_;

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) yield return f;
        }

        static bool Wirable(Type t)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
        }

        // Each null serialized reference gets a blank child named after the field, carrying that component;
        // a serialized array or list is empty rather than null, as Unity's serializer leaves it.
        internal static void Wire(Component c)
        {
            if (c is Transform) return;
            wiring_ = wiring_ ?? new List<Type>();
            if (wiring_.Contains(c.GetType()) || wiring_.Count > 4) return;
            wiring_.Add(c.GetType());
            try
            {
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                {
                    if (f.GetValue(c) != null) continue;
                    Type t = f.FieldType;
                    if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                    else if (Wirable(t) && !wiring_.Contains(t))
                    {
                        Transform existing = c.transform.Find(f.Name);
                        GameObject child = existing != null ? existing.gameObject : new GameObject(f.Name, c.gameObject.asset_);
                        if (existing == null) child.transform.SetParentRaw(c.transform);
                        f.SetValue(c, t == typeof(GameObject) ? child : (object)(child.GetComponent(t) ?? child.AddComponent(t)));
                    }
                }
            }
            finally { wiring_.Remove(c.GetType()); }
        }

        // Instantiate copies the serialized fields; references into the copied hierarchy point at the copies.
        internal static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
            foreach (FieldInfo f in SerializedFields(src.GetType())) f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object && map.TryGetValue(value, out object copy)) return copy;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in list) n.Add(Remap(o, map));
                return n;
            }
            return value;
        }
    }
}

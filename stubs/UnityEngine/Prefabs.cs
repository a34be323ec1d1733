// The engine stand-in's part of what a prefab held: serialized references wired to blank children, the plain view file
// of a prefab that the code looks into, and the copy that Instantiate makes of serialized fields (Unity's serializer is
// native).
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

        // A blank prefab takes the objects and components that its view file, <dataPath>/Views/<name>.txt, lists: one line
        // each, "path/of/child: Component Component" (a component type by its name).
        internal static void ApplyView(GameObject asset)
        {
            string file = System.IO.Path.Combine(Application.dataPath, "Views", asset.name + ".txt");
            if (!System.IO.File.Exists(file)) return;
            foreach (string raw in System.IO.File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] parts = line.Split(':');
                Transform t = asset.transform;
                foreach (string name in parts[0].Trim().Split('/'))
                {
                    Transform next = t.Find(name);
                    if (next == null) { next = new GameObject(name, true).transform; next.SetParentRaw(t); }
                    t = next;
                }
                if (parts.Length < 2) continue;
                foreach (string typeName in parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName) ?? a.GetType("UnityEngine." + typeName)).FirstOrDefault(x => x != null);
                    if (type == null) Debug.LogError("view " + asset.name + ": no component " + typeName);
                    else if (t.gameObject.GetComponent(type) == null) t.gameObject.AddComponent(type);
                }
            }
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

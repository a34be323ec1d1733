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

        // Each null serialized reference gets the object below named after the field (a child, else the nearest
        // descendant: one that a view file placed), else a new blank child of that name, carrying that component;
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
                        Transform existing = Named(c.transform, f.Name);
                        GameObject child = existing != null ? existing.gameObject : new GameObject(f.Name, c.gameObject.asset_);
                        if (existing == null) child.transform.SetParentRaw(c.transform);
                        f.SetValue(c, t == typeof(GameObject) ? child : (object)(child.GetComponent(t) ?? child.AddComponent(t)));
                    }
                }
            }
            finally { wiring_.Remove(c.GetType()); }
        }

        // The child of that name, else the first of that name a level further down, breadth first.
        static Transform Named(Transform root, string name)
        {
            var level = new List<Transform> { root };
            while (level.Count > 0)
            {
                foreach (Transform t in level) foreach (Transform c in t.children_) if (c.name == name && !c.destroyed_) return c;
                level = level.SelectMany(t => t.children_).ToList();
            }
            return null;
        }

        // A blank prefab takes the objects and components that its view file, <dataPath>/Views/<name>.txt, lists: one line
        // each, "path/of/child: Component Component" (a component type by its name, in any namespace; an empty path is
        // the prefab itself).
        // Among the components, "tag=Name" sets the object's tag, "active=false" leaves it inactive (a template that the
        // code copies), and "Component.field[N]" fills that component's array or List field with N blank children named
        // field0..field(N-1) (elements of a GameObject or Component type).
        internal static void ApplyView(GameObject asset)
        {
            string file = System.IO.Path.Combine(Application.dataPath, "Views", asset.name + ".txt");
            if (!System.IO.File.Exists(file)) return;
            foreach (string raw in System.IO.File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                Transform t = asset.transform;
                if (path.Length > 0)
                    foreach (string name in path.Split('/'))
                    {
                        Transform next = t.Find(name);
                        if (next == null) { next = new GameObject(name, true).transform; next.SetParentRaw(t); }
                        t = next;
                    }
                if (colon < 0) continue;
                foreach (string token in line.Substring(colon + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (token.StartsWith("tag=")) { t.gameObject.tag = token.Substring(4); continue; }
                    if (token == "active=false") { t.gameObject.activeSelf_ = false; continue; }
                    int dot = token.IndexOf('.');
                    Type type = FindType(dot < 0 ? token : token.Substring(0, dot));
                    if (type == null) { Debug.LogError("view " + asset.name + ": no component " + token); continue; }
                    Component c = t.gameObject.GetComponent(type) ?? t.gameObject.AddComponent(type);
                    if (dot >= 0) FillArray(asset, c, token.Substring(dot + 1));
                }
            }
        }

        // A component type by its full name, or by its name in any namespace.
        static readonly Dictionary<string, Type> types_ = new Dictionary<string, Type>();
        static Type FindType(string typeName)
        {
            lock (types_) if (types_.TryGetValue(typeName, out Type known)) return known;
            Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
            Type found = all.Select(a => a.GetType(typeName) ?? a.GetType("UnityEngine." + typeName)).FirstOrDefault(x => x != null)
                ?? all.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                      .FirstOrDefault(x => x.Name == typeName && typeof(Component).IsAssignableFrom(x));
            lock (types_) types_[typeName] = found;
            return found;
        }

        // "field[N]": the array (or List) gets N blank children of the component's object, each carrying the element type.
        static void FillArray(GameObject asset, Component c, string spec)
        {
            int open = spec.IndexOf('['), n = 0;
            FieldInfo f = open < 0 ? null : c.GetType().GetField(spec.Substring(0, open), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Type element = f == null ? null : f.FieldType.IsArray ? f.FieldType.GetElementType()
                : f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0] : null;
            if (element == null || !Wirable(element) || !int.TryParse(spec.Substring(open + 1).TrimEnd(']'), out n))
            {
                Debug.LogError("view " + asset.name + ": no array field " + spec + " on " + c.GetType().Name);
                return;
            }
            Array array = Array.CreateInstance(element, n);
            for (int i = 0; i < n; i++)
            {
                string name = f.Name + i;
                Transform child = c.transform.Find(name);
                if (child == null) { child = new GameObject(name, true).transform; child.SetParentRaw(c.transform); }
                array.SetValue(element == typeof(GameObject) ? child.gameObject : (object)(child.gameObject.GetComponent(element) ?? child.gameObject.AddComponent(element)), i);
            }
            f.SetValue(c, f.FieldType.IsArray ? array : Activator.CreateInstance(f.FieldType, array));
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

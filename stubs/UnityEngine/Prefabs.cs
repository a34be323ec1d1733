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
        // descendant: one that a view file placed), else a new blank child of that name, carrying that component.
        // A serialized array or List (null or empty) gets the objects below named field0, field1, ... that a view file
        // placed, each carrying the element's component; without them it is empty rather than null, as Unity's
        // serializer leaves it.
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
                    object value = f.GetValue(c);
                    Type t = f.FieldType;
                    bool isList = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
                    if (t.IsArray || isList)
                    {
                        if (value != null && ((ICollection)value).Count > 0) continue;
                        Array items = Elements(c.transform, f.Name, t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]);
                        if (value == null || items.Length > 0) f.SetValue(c, t.IsArray ? items : Activator.CreateInstance(t, items));
                    }
                    else if (value == null && Wirable(t) && !wiring_.Contains(t))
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

        // The objects below named name0, name1, ... (as far as they go on), as the element type.
        static Array Elements(Transform root, string name, Type element)
        {
            var found = new List<object>();
            Transform t;
            while (Wirable(element) && (t = Named(root, name + found.Count)) != null)
                found.Add(element == typeof(GameObject) ? t.gameObject : (object)(t.gameObject.GetComponent(element) ?? t.gameObject.AddComponent(element)));
            Array items = Array.CreateInstance(element, found.Count);
            for (int i = 0; i < found.Count; i++) items.SetValue(found[i], i);
            return items;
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
        // code copies), and "Component.member=value" gives that component's field or property a prefab value (a number,
        // bool, string or enum; for an Animation, "Animation.clip=seconds" is that clip's length). The objects that a
        // component's references point at are placed by their field's name (an array's as field0, field1, ...), before
        // the line that adds the component.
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
                    if (dot >= 0) SetValue(asset, c, token.Substring(dot + 1));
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

        // "member=value": a field or property of a plain type (a number, bool, string or enum) takes the prefab's value;
        // one of an asset type (a texture, ...) takes the asset of that name (blank art); an Animation's clip by name
        // takes its length.
        static void SetValue(GameObject asset, Component c, string spec)
        {
            string name = spec.Substring(0, spec.IndexOf('=')), text = spec.Substring(spec.IndexOf('=') + 1);
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo f = c.GetType().GetField(name, all);
            PropertyInfo p = f == null ? c.GetType().GetProperty(name, all) : null;
            Type type = f != null ? f.FieldType : p != null && p.CanWrite ? p.PropertyType : null;
            try
            {
                object value = type == null ? null : typeof(Object).IsAssignableFrom(type) ? Resources.Blank(text, type) : type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(c, value); else if (type != null) p.SetValue(c, value);
                else if (c is Animation a) a.SetClipLength(name, float.Parse(text, System.Globalization.CultureInfo.InvariantCulture));
                else Debug.LogError("view " + asset.name + ": no member " + name + " on " + c.GetType().Name);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException)
            {
                Debug.LogError("view " + asset.name + ": " + spec + ": " + e.Message);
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

// Stand-in for the Unity engine's Resources loader and the view files it builds (plain replacement; draws nothing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static string root;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        public static string Root
        {
            get => root ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            set { root = value; cache.Clear(); }
        }

        internal static void Reset() { cache.Clear(); }

        // The file under Root for a resource path and extension rule, matched case-insensitively as the engine does.
        static string FindFile(string path, bool prefab)
        {
            var segs = path.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segs.Length == 0) return null;
            string dir = Root;
            for (int i = 0; i < segs.Length - 1; i++)
            {
                dir = Pick(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], segs[i], false);
                if (dir == null) return null;
            }
            if (!Directory.Exists(dir)) return null;
            var files = Directory.GetFiles(dir).Where(f => f.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase) == prefab
                && !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            return Pick(files, segs[segs.Length - 1], true);
        }
        static string Pick(string[] entries, string name, bool stripExtension)
        {
            Func<string, string> key = e => stripExtension ? Path.GetFileNameWithoutExtension(e) : Path.GetFileName(e);
            return entries.FirstOrDefault(e => key(e) == name)
                ?? entries.FirstOrDefault(e => string.Equals(key(e), name, StringComparison.OrdinalIgnoreCase));
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            if (type == typeof(Object))
                return LoadView(path) ?? (Object)LoadText(path);
            // Any file that does not end in .prefab or .meta loads as a TextAsset here, images
            // included; Unity makes TextAssets only from text and .bytes files.
            if (type == typeof(TextAsset)) return LoadText(path);
            if (type == typeof(GameObject)) return LoadView(path);
            if (typeof(Component).IsAssignableFrom(type))
            {
                var view = LoadView(path);
                return view == null ? null : view.GetComponent(type);
            }
            // For any other asset type this stub makes a new empty instance named after the last
            // path segment, without checking that a file exists; Unity returns null when no asset
            // is found.
            return Cached(type.FullName + ":" + path, () =>
            {
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = path.Substring(path.LastIndexOf('/') + 1);
                return o;
            });
        }

        static Object Cached(string key, Func<Object> make)
        {
            Object o;
            if (!cache.TryGetValue(key, out o) || o.destroyed)
            {
                o = make();
                if (o != null) cache[key] = o;
            }
            return o;
        }
        static TextAsset LoadText(string path) => (TextAsset)Cached("text:" + path, () =>
        {
            var f = FindFile(path, false);
            return f == null ? null : new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f));
        });
        static GameObject LoadView(string path) => (GameObject)Cached("view:" + path, () =>
        {
            var f = FindFile(path, true);
            return f == null ? null : ViewFile.Build(f);
        });

        public static void UnloadAsset(Object assetToUnload)
        {
            // Only the cache entry is dropped in this stub, so the next Load builds a new object
            // while old references stay as they were; Unity refuses GameObjects and components
            // here.
            foreach (var k in cache.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList()) cache.Remove(k);
        }
        public static AsyncOperation UnloadUnusedAssets()
        {
            // The operation is already complete when it is returned; Unity's UnloadUnusedAssets
            // runs in the background and finishes later.
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }

    // Builds a template object tree from a view file (see DESIGN.md "View files").
    internal static class ViewFile
    {
        static Dictionary<string, Type> types;
        static readonly HashSet<string> missed = new HashSet<string>();

        sealed class Pending
        {
            public Component comp;
            public string member, value;
            public int line;
        }

        internal static GameObject Build(string file)
        {
            string shortName = Path.GetFileName(file);
            var lines = File.ReadAllLines(file, Encoding.UTF8);
            var stack = new List<GameObject>();
            var pending = new List<Pending>();
            GameObject root = null;
            Scene.building++;
            try
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    string raw = lines[i].TrimEnd();
                    string trimmed = raw.TrimStart(' ');
                    if (trimmed.Length == 0 || trimmed.StartsWith("#")) continue;
                    Func<string, Exception> fail = msg => new FormatException(shortName + ":" + (i + 1) + ": " + msg);
                    int indent = raw.Length - trimmed.Length;
                    if (trimmed[0] == '\t' || indent % 2 != 0) throw fail("indent by two spaces per level");
                    int depth = indent / 2;
                    if (depth > stack.Count || (depth == 0 && root != null)) throw fail("bad indent (one root, one level at a time)");

                    bool inactive = trimmed.StartsWith("-");
                    if (inactive) trimmed = trimmed.Substring(1);
                    int colon = trimmed.IndexOf(':');
                    string name = (colon < 0 ? trimmed : trimmed.Substring(0, colon)).Trim();
                    var go = new GameObject(name);
                    go.activeFlag = !inactive;
                    if (depth > 0)
                    {
                        var parent = stack[depth - 1];
                        go.tr.parentTr = parent.tr;
                        parent.tr.children.Add(go.tr);
                    }
                    else root = go;
                    stack.RemoveRange(depth, stack.Count - depth);
                    stack.Add(go);
                    if (colon < 0) continue;

                    var listed = new HashSet<Component>();
                    foreach (var item in Split(trimmed.Substring(colon + 1), ','))
                    {
                        string spec = item.Trim();
                        if (spec.Length == 0) continue;
                        int paren = spec.IndexOf('(');
                        string typeName = (paren < 0 ? spec : spec.Substring(0, paren)).Trim();
                        var type = Resolve(typeName);
                        if (type == null) throw fail("unknown component type '" + typeName + "'");
                        // a component already added through [RequireComponent] is the one listed
                        var comp = type == typeof(Transform) ? go.tr
                            : go.comps.FirstOrDefault(c => c.GetType() == type && !listed.Contains(c)) ?? go.AddComponent(type);
                        listed.Add(comp);
                        if (paren < 0) continue;
                        if (!spec.EndsWith(")")) throw fail("missing ')' after the fields of " + typeName);
                        foreach (var assign in Split(spec.Substring(paren + 1, spec.Length - paren - 2), ','))
                        {
                            if (assign.Trim().Length == 0) continue;
                            int eq = assign.IndexOf('=');
                            if (eq < 0) throw fail("expected Field=value in " + typeName);
                            pending.Add(new Pending { comp = comp, member = assign.Substring(0, eq).Trim(), value = assign.Substring(eq + 1).Trim(), line = i + 1 });
                        }
                    }
                }
                if (root == null) throw new FormatException(shortName + ": empty view");
                foreach (var p in pending)
                {
                    try { Assign(p.comp, p.member, p.value, root); }
                    catch (Exception e) { throw new FormatException(shortName + ":" + p.line + ": " + p.comp.GetType().Name + "." + p.member + ": " + e.Message, e); }
                }
            }
            finally { Scene.building--; }
            return root;
        }

        static Type Resolve(string name)
        {
            if (types == null || (!types.ContainsKey(name) && missed.Add(name)))
            {
                if (types != null) LoadReferenced();
                types = new Dictionary<string, Type>();
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = asm.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in all)
                    {
                        if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericTypeDefinition) continue;
                        Type have;
                        if (!types.TryGetValue(t.Name, out have) || (have.Namespace != null && t.Namespace == null)) types[t.Name] = t;
                    }
                }
            }
            Type found;
            return types.TryGetValue(name, out found) ? found : null;
        }

        static void LoadReferenced()
        {
            var seen = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().ToArray())
                foreach (var r in asm.GetReferencedAssemblies())
                    if (seen.Add(r.Name))
                        try { Assembly.Load(r); } catch (Exception) { }
        }

        // Splits at separators outside quotes, parentheses and brackets.
        internal static List<string> Split(string s, char sep)
        {
            var parts = new List<string>();
            int level = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (quoted) { if (c == '\\') i++; else if (c == '"') quoted = false; continue; }
                if (c == '"') quoted = true;
                else if (c == '(' || c == '[') level++;
                else if (c == ')' || c == ']') level--;
                else if (c == sep && level == 0) { parts.Add(s.Substring(start, i - start)); start = i + 1; }
            }
            parts.Add(s.Substring(start));
            return parts;
        }

        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static void Assign(Component comp, string member, string value, GameObject root)
        {
            for (var t = comp.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(member, AnyInstance);
                if (f != null && !f.IsInitOnly) { f.SetValue(comp, Parse(value, f.FieldType, root)); return; }
            }
            for (var t = comp.GetType(); t != null; t = t.BaseType)
            {
                var p = t.GetProperty(member, AnyInstance);
                if (p != null && p.CanWrite) { p.SetValue(comp, Parse(value, p.PropertyType, root)); return; }
            }
            throw new MissingMemberException("no field or settable property named '" + member + "'");
        }

        static object Parse(string value, Type type, GameObject root)
        {
            value = value.Trim();
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                if (!value.StartsWith("[") || !value.EndsWith("]")) throw new FormatException("expected [a; b; ...]");
                var elemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                string inner = value.Substring(1, value.Length - 2);
                var items = inner.Trim().Length == 0 ? new List<string>() : Split(inner, ';');
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elemType));
                foreach (var item in items) list.Add(Parse(item, elemType, root));
                if (!type.IsArray) return list;
                var arr = Array.CreateInstance(elemType, list.Count);
                list.CopyTo(arr, 0);
                return arr;
            }
            if (value == "null" && !type.IsValueType) return null;
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (value.StartsWith("@"))
                {
                    string res = Unquote(value.Substring(1).Trim());
                    var loaded = Resources.Load(res, type == typeof(Object) ? typeof(Object) : type);
                    if (loaded == null) throw new FileNotFoundException("no resource '" + res + "' for " + type.Name);
                    return loaded;
                }
                if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
                {
                    string path = Unquote(value);
                    var t = path == "." || path == "" ? root.tr : root.tr.Find(path.StartsWith("./") ? path.Substring(2) : path);
                    if (t == null) throw new ArgumentException("no object at path '" + path + "'");
                    if (type == typeof(GameObject) || type == typeof(Object)) return t.go;
                    var c = t.go.GetComponent(type);
                    if (c == null) throw new ArgumentException("object '" + path + "' has no " + type.Name);
                    return c;
                }
                return Resources.Load(Unquote(value), type);
            }
            if (type == typeof(string)) return Unquote(value);
            if (type == typeof(bool)) return bool.Parse(value);
            if (type.IsEnum)
                return Enum.ToObject(type, value.Split('|').Select(v => Convert.ToInt64(Enum.Parse(type, v.Trim(), true))).Aggregate(0L, (a, b) => a | b));
            if (type.IsPrimitive || type == typeof(decimal))
                return Convert.ChangeType(double.Parse(value, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Color)
                || type == typeof(Rect) || type == typeof(Quaternion))
            {
                if (!value.StartsWith("(") || !value.EndsWith(")")) throw new FormatException("expected a tuple (a, b, ...)");
                var n = value.Substring(1, value.Length - 2).Split(',').Select(x => float.Parse(x.Trim(), CultureInfo.InvariantCulture)).ToArray();
                Func<int, float> at = i => i < n.Length ? n[i] : 0f;
                if (type == typeof(Vector2)) return new Vector2(at(0), at(1));
                if (type == typeof(Vector3)) return new Vector3(at(0), at(1), at(2));
                if (type == typeof(Vector4)) return new Vector4(at(0), at(1), at(2), at(3));
                if (type == typeof(Rect)) return new Rect(at(0), at(1), at(2), at(3));
                if (type == typeof(Quaternion)) return Quaternion.Euler(at(0), at(1), at(2));
                return new Color(at(0), at(1), at(2), n.Length > 3 ? n[3] : 1f);
            }
            throw new NotSupportedException("cannot write a value of type " + type.Name + " in a view");
        }

        static string Unquote(string v)
        {
            if (v.Length < 2 || v[0] != '"' || v[v.Length - 1] != '"') return v;
            var sb = new StringBuilder();
            for (int i = 1; i < v.Length - 1; i++)
            {
                char c = v[i];
                if (c == '\\' && i + 1 < v.Length - 1)
                {
                    char n = v[++i];
                    sb.Append(n == 'n' ? '\n' : n == 't' ? '\t' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}

// Stand-in for the Unity engine's object cloning behind Instantiate (plain replacement; draws nothing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject;
            var comp = original as Component;
            if (go == null && comp == null) return original.CloneAsset();
            if (comp != null) go = comp.go;

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            Scene.building++;
            try { root = CopyObject(go, map, null); }
            finally { Scene.building--; }
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
            root.name = go.name + "(Clone)";
            if (parent != null) root.tr.SetParent(parent, false);
            if (position.HasValue) root.tr.position = position.Value;
            if (rotation.HasValue) root.tr.rotation = rotation.Value;
            Scene.Adopt(root);
            return comp != null ? map[comp] : root;
        }

        static GameObject CopyObject(GameObject src, Dictionary<Object, Object> map, GameObject parent)
        {
            var dst = new GameObject(src.name);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.activeFlag = src.activeFlag;
            dst.tr.localPosition = src.tr.localPosition;
            dst.tr.localRotation = src.tr.localRotation;
            dst.tr.localScale = src.tr.localScale;
            if (parent != null) { dst.tr.parentTr = parent.tr; parent.tr.children.Add(dst.tr); }
            map[src] = dst;
            map[src.tr] = dst.tr;
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(copy);
                if (c is Behaviour) ((Behaviour)copy).on = ((Behaviour)c).on;
                map[c] = copy;
            }
            foreach (var child in src.tr.children) CopyObject(child.go, map, dst);
            return dst;
        }

        static bool Stop(Type t)
        {
            return t == null || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component)
                || t == typeof(Object) || t == typeof(object);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (var t = src.GetType(); !Stop(t); t = t.BaseType)
                foreach (var f in t.GetFields(AnyInstance))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map, depth));
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            var o = v as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            var type = v.GetType();
            if (type.IsArray)
            {
                var a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) list.Add(Remap(e, map, depth + 1));
                return list;
            }
            // Only serializable classes outside any namespace get a deep copy here; one declared
            // in a namespace falls through and is shared with the original, whereas Unity copies
            // serializable classes wherever they are declared.
            if (depth < 7 && type.IsDefined(typeof(SerializableAttribute), false) && type.Namespace == null && !typeof(Delegate).IsAssignableFrom(type)
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var copy = Activator.CreateInstance(type, true);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            // Any other reference, such as a Dictionary in a public field, is shared by the clone
            // in this stub; Unity does not copy types it cannot serialize, so its clone keeps the
            // value from its own field initializer.
            return v;
        }
    }
}

// The stand-in's serializer: which fields Unity keeps (public, or [SerializeField], not readonly or
// [NonSerialized]), their empty defaults, and Instantiate's copy of a hierarchy that points
// references inside the original (also inside lists) at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (!Serializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            return cache[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Accepts nested containers such as int[][] or List<List<int>>, which Unity does not
            // serialize.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
            // Any struct passes here, whereas Unity needs [Serializable] on a custom struct,
            // though its own types such as Vector3 serialize.
            return t.IsValueType || t.IsDefined(typeof(SerializableAttribute));
        }

        /// <summary>Null lists, arrays, strings and serializable classes become empty, as after Unity's deserialization.</summary>
        internal static void InitDefaults(object target, int depth = 0)
        {
            // Stops below depth 7, whereas Unity's serializer allows a depth of 10.
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsValueType) continue;
                object value = null;
                if (f.FieldType == typeof(string)) value = "";
                else if (f.FieldType.IsArray) value = Array.CreateInstance(f.FieldType.GetElementType(), 0);
                else if (f.FieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    value = Activator.CreateInstance(f.FieldType, true);
                    if (!f.FieldType.IsGenericType) InitDefaults(value, depth + 1);
                }
                if (value != null) f.SetValue(target, value);
            }
        }

        /// <summary>A copy of a serialized value; Objects inside the cloned hierarchy map to their clones.</summary>
        internal static object Copy(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            if (value is Array array)
            {
                Type element = type.GetElementType();
                Array copy = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), element, map), i);
                return copy;
            }
            if (value is IList list)
            {
                Type element = type.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(Copy(item, element, map));
                return copy;
            }
            object result = type.IsValueType ? value : Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, result, map);
            return result;
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
            {
                f.SetValue(target, Copy(f.GetValue(source), f.FieldType, map));
            }
        }
    }

    internal static class Cloner
    {
        /// <summary>Original to clone, for the last Instantiate.</summary>
        internal static Dictionary<Object, Object> LastMap;

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = CloneTree(source, map, pairs);
            root.name = source.name + "(Clone)";
            foreach ((Component from, Component to) in pairs) Serialization.CopyFields(from, to, map);
            root.transform.SetParentRaw(parent);
            LastMap = map;
            Host.Sync(root);
            return root;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name);
            go.SetActiveRaw(source.activeSelf);
            map[source] = go;
            Transform from = source.transform, to = go.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            // Only these three RectTransform values carry over, whereas Unity's Instantiate copies
            // every serialized value of the component.
            if (from is RectTransform fr && to is RectTransform tr)
            {
                tr.anchoredPosition = fr.anchoredPosition;
                tr.sizeDelta = fr.sizeDelta;
                tr.offsetMax = fr.offsetMax;
            }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in from.children)
            {
                CloneTree(child.gameObject, map, pairs).transform.SetParentRaw(to);
            }
            return go;
        }

        internal static Object CloneAsset(Object original)
        {
            // A shallow copy, so lists and arrays are shared with the original, whereas Unity's
            // Instantiate gives the clone its own copies of serialized values.
            Object copy = original.ShallowCopy();
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}

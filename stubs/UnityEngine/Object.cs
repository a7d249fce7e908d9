// Stands in for the Unity engine: Object (identity, destruction, Instantiate) and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string _name = "";
        [NonSerialized] internal bool destroyed, dying;

        public virtual string name { get => _name; set => _name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original);
        public static void Destroy(Object obj, float t = 0f) { if (obj) EngineHost.QueueDestroy(obj, t); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineHost.Send(so, "Awake");
            EngineHost.Send(so, "OnEnable");
            return so;
        }
    }

    // Copies as Unity's serializer does: serialized fields only, references into the copied tree remapped.
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is GameObject || original is Component)
            {
                GameObject src = original as GameObject ?? ((Component)original).gameObject;
                GameObject root = CopyTree(src, null, map);
                root.name = src.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                root.SetActive(src.activeSelf);
                return (Object)map[original];
            }
            Object copy = original is Material m ? new Material(m) : (Object)Activator.CreateInstance(original.GetType(), true);
            if (!(original is Material)) CopyFields(original, copy, map);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            g.active = parent != null && src.activeSelf;
            Transform t = g.transform, st = src.transform;
            t.SetParentRaw(parent);
            t.localPosition = parent == null ? st.position : st.localPosition;
            t.localRotation = parent == null ? st.rotation : st.localRotation;
            t.localScale = st.localScale;
            map[src] = g;
            map[st] = t;
            foreach (var c in src.components)
                if (!(c is Transform)) map[c] = g.AddRaw(c.GetType());
            foreach (var child in st.children) CopyTree(child.gameObject, t, map);
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = dst.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && CanSerialize(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly))
                        f.SetValue(dst, Copy(f.GetValue(src), map));
        }

        static bool Plain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType && t.Assembly == typeof(Object).Assembly;

        /// <summary>
        /// Nested containers such as a List of Lists or an array of arrays pass this check and get
        /// copied. Unity's serializer skips nested container types.
        /// </summary>
        static bool CanSerialize(Type t) => Plain(t) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray ? t.GetArrayRank() == 1 && CanSerialize(t.GetElementType())
            : t.IsGenericType ? t.GetGenericTypeDefinition() == typeof(List<>) && CanSerialize(t.GetGenericArguments()[0])
            : t.IsDefined(typeof(SerializableAttribute), false) && !t.IsSubclassOf(typeof(Delegate)) && !(t.Namespace ?? "").StartsWith("System"));

        static object Copy(object v, Dictionary<object, object> map)
        {
            // A null field stays null in the copy. Unity's serializer instead fills a null field
            // of a serializable class type with a new instance.
            if (v == null || Plain(v.GetType())) return v;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (v is Array a)
            {
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) n.Add(Copy(e, map));
                return n;
            }
            Type t = v.GetType();
            // The copy takes the value's runtime type. Unity's serializer, outside
            // SerializeReference, stores such a field as its declared type and drops subclass
            // data.
            object copy = t.IsValueType || t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) == null
                ? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true);
            CopyFields(v, copy, map);
            return copy;
        }
    }
}

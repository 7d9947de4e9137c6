// Object.Instantiate's copy (internal): the hierarchy, its components and their fields, with references into the
// original hierarchy pointing into the copy. Scripts' fields are copied as the engine serializes them (public or
// [SerializeField], serializable types); the engine parts' own components have all their fields copied, except that a
// renderer's copy does not own its materials.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // the engine copies what its serializer would: [Serializable] types, not [NonSerialized] fields

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
            if (source == null)
            {
                Object copy = original.CloneObject();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.Suspend();
            GameObject root;
            try
            {
                root = CopyTree(source.m_Transform, map).m_GameObject;
                root.m_Name = source.m_Name + "(Clone)";
                foreach (var pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component c)
                        CopyFields(c, pair.Value, c.GetType(), map);
                foreach (object copy in map.Values)
                    if (copy is Renderer r)
                        r.instanced = false; // a copy shares the original's materials until its first material read
                Transform t = root.m_Transform;
                Transform st = source.m_Transform;
                if (parent != null)
                {
                    t.SetParent(parent, false);
                    if (worldStays && pos == null)
                    {
                        t.position = st.position;
                        t.rotation = st.rotation;
                    }
                }
                else if (pos == null)
                {
                    t.position = st.position;
                    t.rotation = st.rotation;
                }
                if (pos != null)
                {
                    t.position = pos.Value;
                    t.rotation = rot.Value;
                }
            }
            finally
            {
                Engine.Resume();
            }
            return original is Component oc ? (Object)map[oc] : root;
        }

        static Transform CopyTree(Transform src, Dictionary<object, object> map)
        {
            GameObject sgo = src.m_GameObject;
            var go = new GameObject(sgo.m_Name) { tag = sgo.tag, layer = sgo.layer, isStatic = sgo.isStatic };
            go.m_ActiveSelf = sgo.m_ActiveSelf;
            map[sgo] = go;
            Transform t = go.m_Transform;
            if (src.GetType() != typeof(Transform))
                t = t.ReplaceWith(src.GetType());
            t.m_LocalPosition = src.m_LocalPosition;
            t.m_LocalRotation = src.m_LocalRotation;
            t.m_LocalScale = src.m_LocalScale;
            map[src] = t;
            foreach (Component c in sgo.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = copy;
                go.Attach(copy);
                if (copy is Behaviour b)
                    b.m_Enabled = ((Behaviour)c).m_Enabled;
                if (copy is MonoBehaviour mb)
                    Engine.Enliven(mb);
            }
            foreach (Transform child in src.m_Children)
            {
                Transform ct = CopyTree(child, map);
                ct.m_Parent = t;
                t.m_Children.Add(ct);
            }
            return t;
        }

        static bool IsEngineType(Type t) { return t.Assembly == s_Engine; }
        static bool Marked(Type t) { return (t.Attributes & TypeAttributes.Serializable) != 0; }

        // Copies the fields declared by type and its bases below the engine's own base classes.
        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                bool all = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!all && !IsSerialized(f))
                        continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, all));
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)))
                return false;
            return IsSerializable(f.FieldType);
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsEngineType(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializable(t.GetGenericArguments()[0]);
            return !t.IsAbstract && !t.IsInterface && !t.IsGenericType && Marked(t) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<object, object> map, bool all)
        {
            // A null field of a [Serializable] class stays null in the copy; Unity's serializer
            // gives such a field a new default instance.
            if (v == null || v is string || v is Delegate || v is Type || v is MemberInfo)
                return v;
            Type t = v.GetType();
            if (t.IsValueType)
                return v;
            object done;
            if (map.TryGetValue(v, out done))
                return done;
            if (v is Object)
                return v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = copy;
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(CopyValue(a.GetValue(i), map, all), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t);
                map[v] = copy;
                foreach (object item in list)
                    copy.Add(CopyValue(item, map, all));
                return copy;
            }
            if (v is IDictionary dict)
            {
                var copy = (IDictionary)Activator.CreateInstance(t);
                map[v] = copy;
                foreach (DictionaryEntry e in dict)
                    copy[CopyValue(e.Key, map, all)] = CopyValue(e.Value, map, all);
                return copy;
            }
            if (!IsEngineType(t) && (all || !Marked(t)))
                return v;
            object obj = !IsEngineType(t) && t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
            // Recording the copy before its fields keeps shared and cyclic references shared in
            // the copy, with no depth limit; Unity's serializer writes such a class inline,
            // duplicating a shared instance and stopping at its depth limit.
            map[v] = obj;
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (IsEngineType(bt) || IsSerialized(f))
                        f.SetValue(obj, CopyValue(f.GetValue(v), map, IsEngineType(bt)));
            return obj;
        }
    }
}

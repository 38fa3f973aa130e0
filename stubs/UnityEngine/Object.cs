// Stand-in for UnityEngine's Object (engine stand-in; see README): Unity null semantics, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceId;

        private readonly int m_InstanceId = ++s_NextInstanceId;
        private string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        // A destroyed Object is "null" for ==, != and the bool conversion.
        internal static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_Destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return IsAlive(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !IsAlive(a);
            bool bNull = !IsAlive(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object))
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // ---- Instantiate ----

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)CloneObject(original, null, true, position, rotation);
        }

        private static Object CloneObject(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (!IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceGo = original as GameObject;
            Component sourceComp = original as Component;
            if (sourceGo == null && sourceComp != null)
            {
                sourceGo = sourceComp.gameObject;
            }
            if (sourceGo == null)
            {
                // Not part of a hierarchy (a ScriptableObject or another asset): a member-wise copy.
                Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                map[original] = copy;
                CopyFields(original, copy, typeof(Object), map);
                copy.m_Name = original.name + "(Clone)";
                return copy;
            }

            var objMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject cloneGo = CloneHierarchy(sourceGo, objMap, pairs);
            cloneGo.name = sourceGo.name + "(Clone)";
            var newComponents = new List<Component>();
            foreach (var pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, typeof(Component), objMap);
                newComponents.Add(pair.Value);
            }

            // With a parent the original's local values are kept under it; without one the clone sits
            // at the given pose, or at the original's world pose.
            Transform t = cloneGo.transform;
            Transform st = sourceGo.transform;
            if (parent != null)
            {
                t.SetParent(parent, false);
            }
            else if (setPose)
            {
                t.localPosition = position;
                t.localRotation = rotation;
            }
            else
            {
                t.localPosition = st.position;
                t.localRotation = st.rotation;
            }

            EngineHost.OnCreated(cloneGo, newComponents);

            if (sourceComp != null)
            {
                return (Object)objMap[sourceComp];
            }
            return cloneGo;
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject clone = GameObject.CreateBare(source.name, source.transform.GetType());
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = clone;
            Transform st = source.transform;
            Transform ct = clone.transform;
            map[st] = ct;
            ct.CopyLocalFrom(st);
            pairs.Add(new KeyValuePair<Component, Component>(st, ct));
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component nc = Component.Create(c.GetType(), clone);
                clone.m_Components.Add(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            for (int i = 0; i < st.childCount; i++)
            {
                GameObject child = CloneHierarchy(st.GetChild(i).gameObject, map, pairs);
                child.transform.SetParent(ct, false);
            }
            return clone;
        }

        // Field-copy of a cloned object: Objects inside the clone are remapped to their copies.
        private static void CopyFields(object src, object dst, Type stopAt, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || t == typeof(Transform))
                {
                    continue;
                }
                // Unity's Instantiate carries over only serialized fields, so private and
                // [NonSerialized] fields and plain delegates start at their initializer values
                // there; this stub copies every declared instance field whose runtime type (or
                // declared type, when null) passes Copyable, whatever its access.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(src);
                    if (Copyable(v != null ? v.GetType() : f.FieldType))
                    {
                        f.SetValue(dst, CopyValue(v, map));
                    }
                }
            }
        }

        // What Unity's serializer would carry over; anything else (a Dictionary, a plain C# object) keeps the
        // value the clone's own constructor gave it.
        private static bool Copyable(Type t)
        {
            return IsPlain(t) || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || t.IsArray
                || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || IsOwn(t);
        }

        // The game's serializable classes and structs, and the engine stand-in's own types.
        private static readonly Dictionary<Type, bool> s_OwnTypes = new Dictionary<Type, bool>();

        private static bool IsOwn(Type t)
        {
            bool own;
            if (!s_OwnTypes.TryGetValue(t, out own))
            {
                string asm = t.Assembly.GetName().Name;
                bool framework = asm == "netstandard" || asm == "mscorlib" || asm.StartsWith("System") || asm.StartsWith("Microsoft");
                own = !framework && (t.IsValueType || t.IsSerializable || t.Assembly == typeof(Object).Assembly);
                s_OwnTypes[t] = own;
            }
            return own;
        }

        private static readonly Dictionary<Type, bool> s_PlainTypes = new Dictionary<Type, bool>();

        private static bool IsPlain(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return true;
            }
            if (!t.IsValueType)
            {
                return false;
            }
            bool plain;
            if (s_PlainTypes.TryGetValue(t, out plain))
            {
                return plain;
            }
            s_PlainTypes[t] = true;
            plain = true;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.FieldType != t && !IsPlain(f.FieldType))
                {
                    plain = false;
                    break;
                }
            }
            s_PlainTypes[t] = plain;
            return plain;
        }

        private static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null)
            {
                return null;
            }
            Type t = v.GetType();
            if (IsPlain(t))
            {
                return v;
            }
            if (!t.IsValueType)
            {
                object mapped;
                if (map.TryGetValue(v, out mapped))
                {
                    return mapped;
                }
            }
            if (v is Object)
            {
                return v;
            }
            if (v is Delegate)
            {
                Delegate d = (Delegate)v;
                Delegate result = null;
                foreach (Delegate part in d.GetInvocationList())
                {
                    object target;
                    Delegate moved = part;
                    if (part.Target != null && map.TryGetValue(part.Target, out target))
                    {
                        moved = Delegate.CreateDelegate(part.GetType(), target, part.Method);
                    }
                    result = Delegate.Combine(result, moved);
                }
                return result;
            }
            if (t.IsArray)
            {
                Array a = (Array)v;
                if (a.Rank != 1)
                {
                    // Unity's serializer skips multidimensional arrays, leaving the clone's field
                    // at its initializer value; this stub gives the clone a shallow Clone of the
                    // original array instead.
                    return a.Clone();
                }
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++)
                {
                    na.SetValue(CopyValue(a.GetValue(i), map), i);
                }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)v;
                IList nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object item in list)
                {
                    nl.Add(CopyValue(item, map));
                }
                return nl;
            }
            // Serializable classes and structs are copied deep, as Unity's serializer does.
            if (!IsOwn(t))
            {
                return v;
            }
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType)
            {
                // Recording the copy lets two fields sharing one instance share one copy in the
                // clone, and stops cycles from recursing forever; Unity's serializer instead gives
                // each field holding a plain serializable class its own copy.
                map[v] = copy;
            }
            for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
            {
                foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(copy, CopyValue(f.GetValue(v), map));
                }
            }
            return copy;
        }

        // ---- Destroy ----

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj))
            {
                return;
            }
            EngineHost.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsAlive(obj))
            {
                return;
            }
            EngineHost.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go == null)
            {
                return;
            }
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroyOnLoad = true;
        }

        // ---- Find ----

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            T[] result = new T[all.Length];
            Array.Copy(all, result, all.Length);
            return result;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsAssignableFrom(typeof(GameObject)))
                {
                    result.Add(go);
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        result.Add(c);
                    }
                }
            }
            // An array of the asked type, as Unity's, so callers can cast it to T[].
            Array typed = Array.CreateInstance(type, result.Count);
            Array.Copy(result.ToArray(), typed, result.Count);
            return (Object[])typed;
        }
    }
}

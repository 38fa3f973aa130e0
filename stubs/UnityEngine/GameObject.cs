// Stand-in for UnityEngine's GameObject (engine stand-in; see README): components, activity, tags, messages, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;
        internal bool m_IsAsset;
        internal bool m_Registered;
        private Transform m_Transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            Init(name, rect ? typeof(RectTransform) : typeof(Transform));
            var added = new List<Component>();
            added.Add(m_Transform);
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                {
                    added.Add(AddComponentQuiet(t));
                }
            }
            EngineHost.OnCreated(this, added);
        }

        private GameObject(bool bare)
        {
        }

        // A GameObject not yet known to the engine (Instantiate fills it, then registers it).
        internal static GameObject CreateBare(string name, Type transformType)
        {
            GameObject go = new GameObject(true);
            go.Init(name, transformType);
            return go;
        }

        private void Init(string name, Type transformType)
        {
            this.name = name;
            tag = "Untagged";
            m_Transform = (Transform)Component.Create(transformType, this);
            m_Components.Add(m_Transform);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag { get; set; }

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.gameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            if (before != activeInHierarchy)
            {
                EngineHost.ActiveChanged(this);
            }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
            {
                ReplaceTransform();
                return m_Transform;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return m_Transform;
            }
            int first = m_Components.Count;
            AddComponentQuiet(componentType);
            var added = m_Components.GetRange(first, m_Components.Count - first);
            EngineHost.OnComponentsAdded(added);
            return added[added.Count - 1];
        }

        private Component AddComponentQuiet(Type componentType)
        {
            foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type need = ((RequireComponent)a).m_Type0;
                if (need != null && GetComponent(need) == null)
                {
                    if (need == typeof(RectTransform))
                    {
                        ReplaceTransform();
                    }
                    else if (!typeof(Transform).IsAssignableFrom(need))
                    {
                        AddComponentQuiet(need);
                    }
                }
            }
            Component c = Component.Create(componentType, this);
            m_Components.Add(c);
            return c;
        }

        private void ReplaceTransform()
        {
            Transform old = m_Transform;
            RectTransform rt = (RectTransform)Component.Create(typeof(RectTransform), this);
            rt.TakeHierarchyFrom(old);
            m_Transform = rt;
            m_Components[m_Components.IndexOf(old)] = rt;
            old.m_Destroyed = true;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            CollectOwn(typeof(T), list);
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            CollectOwn(type, list);
            return list.ToArray();
        }

        private void CollectOwn<T>(Type type, List<T> into)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    into.Add((T)(object)c);
                }
            }
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentInChildren(type, false);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            CollectChildren(type, includeInactive, list, true);
            return list.Count > 0 ? list[0] : null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectChildren(typeof(T), includeInactive, list, false);
            return list.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            CollectChildren(type, includeInactive, list, false);
            return list.ToArray();
        }

        private bool CollectChildren<T>(Type type, bool includeInactive, List<T> into, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return false;
            }
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    into.Add((T)(object)c);
                    if (firstOnly)
                    {
                        return true;
                    }
                }
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                if (child.gameObject.CollectChildren(type, includeInactive, into, firstOnly) && firstOnly)
                {
                    return true;
                }
            }
            return false;
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Component c = t.gameObject.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInParent<T>()
        {
            var list = new List<T>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    t.gameObject.CollectOwn(typeof(T), list);
                }
            }
            return list.ToArray();
        }

        // ---- messages ----

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // Calls the method on every MonoBehaviour of this GameObject (disabled ones too, as Unity does).
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = EngineHost.SendMessageToAll(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // ---- find ----

        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (go.activeInHierarchy && MatchesPath(go.transform, parts, rooted))
                {
                    return go;
                }
            }
            return null;
        }

        private static bool MatchesPath(Transform t, string[] parts, bool rooted)
        {
            int last = parts.Length - 1;
            int first = rooted ? 1 : 0;
            for (int i = last; i >= first; i--)
            {
                if (t == null || t.gameObject.name != parts[i])
                {
                    return false;
                }
                t = t.m_Parent;
            }
            return !rooted || t == null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (go.activeInHierarchy && go.tag == tag)
                {
                    list.Add(go);
                }
            }
            return list.ToArray();
        }
    }
}

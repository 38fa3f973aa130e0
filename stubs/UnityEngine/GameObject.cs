// Stand-in for UnityEngine's GameObject (engine stand-in; see README): components, activity, tags, messages.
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

        public GameObject(string name)
        {
            Init(name, typeof(Transform));
            EngineHost.OnCreated(this, new List<Component> { m_Transform });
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

        /// <summary>
        /// Any string is stored here, unlike Unity, which throws a UnityException when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; }

        /// <summary>
        /// Any int is stored here, unlike Unity, which logs an error for a layer outside 0 to 31.
        /// </summary>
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
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            List<Component> found = FindInChildren(typeof(T), false, true);
            return found.Count > 0 ? (T)(object)found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return FindInChildren(typeof(T), includeInactive, false).ConvertAll(c => (T)(object)c).ToArray();
        }

        // Depth first, this object first; inactive objects only when asked for.
        internal List<Component> FindInChildren(Type type, bool includeInactive, bool firstOnly)
        {
            var list = new List<Component>();
            CollectChildren(type, includeInactive, list, firstOnly);
            return list;
        }

        private bool CollectChildren(Type type, bool includeInactive, List<Component> into, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return false;
            }
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    into.Add(c);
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

        // This object and its parents, active ones only.
        internal Component FindInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    Component c = t.gameObject.GetComponent(type);
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return null;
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

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined just matches nothing and gives null in this stub, unlike
            // Unity, which throws a UnityException for an undefined tag.
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (go.activeInHierarchy && go.tag == tag)
                {
                    return go;
                }
            }
            return null;
        }
    }
}

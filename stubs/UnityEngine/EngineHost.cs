// Stand-in for the Unity engine's player loop (engine stand-in; see README). Not a Unity API: the host
// drives the game through it (Frame, Run, BuildAsset, QuitRequested); the engine stand-in
// uses the same code for the whole lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        private class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Due;
            public float Rate;
            public bool Cancelled;
        }

        private class LoadRequest
        {
            public Scene Scene;
            public Action Build;
            public AsyncOperation Op;
        }

        private class PendingDestroy
        {
            public Object Target;
            public double Due;
        }

        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
        private static readonly List<LoadRequest> s_Loads = new List<LoadRequest>();
        private static readonly List<MonoBehaviour> s_Deferred = new List<MonoBehaviour>();
        private static readonly Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();
        private static bool s_Deferring;
        private static int s_BuildingAsset;
        private static bool s_InFrame;
        private static double s_FixedAccumulator;
        private static bool s_QuitSent;

        // Set by Application.Quit; the host stops when it sees it.
        public static bool QuitRequested { get; set; }

        // ---- host-facing ----

        // Objects created inside build are prefab assets: no lifecycle, not in the scene, kept across loads.
        public static T BuildAsset<T>(Func<T> build)
        {
            s_BuildingAsset++;
            try
            {
                return build();
            }
            finally
            {
                s_BuildingAsset--;
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.Step - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            s_InFrame = true;
            try
            {
                RunSyncLoads();
                Time.Advance();
                Input.NewFrame();
                RunStarts();

                s_FixedAccumulator += Time.s_DeltaTime;
                while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6)
                {
                    s_FixedAccumulator -= Time.fixedDeltaTime;
                    Time.s_InFixedStep = true;
                    try
                    {
                        CallOnAll("FixedUpdate");
                        Physics.Simulate(Time.fixedDeltaTime);
                    }
                    finally
                    {
                        Time.s_InFixedStep = false;
                    }
                }

                CallOnAll("Update");
                RunInvokes();
                RunCoroutines(false);
                CallOnAll("LateUpdate");
                // End-of-frame coroutines resume right after LateUpdate here, since nothing is
                // rendered; in Unity they resume only once the frame has been rendered.
                RunCoroutines(true);
                RunDestroys();
                RunSyncLoads();
                RunAsyncLoad();
                if (QuitRequested)
                {
                    SendQuit();
                }
            }
            finally
            {
                s_InFrame = false;
            }
        }

        // ---- registry ----

        internal static List<GameObject> LiveObjects()
        {
            return s_Objects;
        }

        internal static void OnCreated(GameObject root, List<Component> components)
        {
            Register(root);
            OnComponentsAdded(components);
        }

        private static void Register(GameObject go)
        {
            if (go.m_Registered)
            {
                return;
            }
            go.m_Registered = true;
            go.m_IsAsset = s_BuildingAsset > 0;
            if (!go.m_IsAsset)
            {
                s_Objects.Add(go);
            }
            foreach (Transform child in go.transform.m_Children)
            {
                Register(child.gameObject);
            }
        }

        internal static void OnComponentsAdded(List<Component> components)
        {
            var ready = new List<MonoBehaviour>();
            foreach (Component c in components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || c.gameObject.m_IsAsset)
                {
                    continue;
                }
                s_Behaviours.Add(mb);
                if (s_Deferring)
                {
                    mb.m_Pending = true;
                    s_Deferred.Add(mb);
                }
                else
                {
                    ready.Add(mb);
                }
            }
            foreach (MonoBehaviour mb in ready)
            {
                Wake(mb);
            }
        }

        // Awake (once) and OnEnable for a behaviour whose GameObject is active.
        private static void Wake(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.m_Pending || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                CallMessage(mb, "Awake");
            }
            RefreshEnabled(mb);
        }

        // Calls OnEnable/OnDisable when the behaviour's enabled-and-active state changes.
        internal static void RefreshEnabled(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            bool want = !mb.m_Destroyed && !mb.m_Pending && go != null && !go.m_IsAsset && go.m_Registered
                && mb.m_Awoken && mb.enabled && go.activeInHierarchy;
            if (want == mb.m_EnabledState)
            {
                return;
            }
            mb.m_EnabledState = want;
            if (want)
            {
                if (!mb.m_Started)
                {
                    s_StartQueue.Add(mb);
                }
                CallMessage(mb, "OnEnable");
            }
            else
            {
                CallMessage(mb, "OnDisable");
            }
        }

        // A GameObject's activeInHierarchy changed: update its whole subtree.
        internal static void ActiveChanged(GameObject root)
        {
            if (root.m_IsAsset || !root.m_Registered)
            {
                return;
            }
            var behaviours = new List<MonoBehaviour>();
            CollectBehaviours(root, behaviours);
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.gameObject.activeInHierarchy)
                {
                    Wake(mb);
                }
                else
                {
                    RefreshEnabled(mb);
                    StopCoroutines(mb, c => true);
                }
            }
        }

        private static void CollectBehaviours(GameObject go, List<MonoBehaviour> into)
        {
            foreach (Component c in go.m_Components)
            {
                if (c is MonoBehaviour && !c.m_Destroyed)
                {
                    into.Add((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go.transform.m_Children)
            {
                CollectBehaviours(child.gameObject, into);
            }
        }

        // ---- destroying ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new PendingDestroy { Target = obj, Due = Time.s_Time + delay });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if (c == null)
            {
                // Any other Object, such as a ScriptableObject, is only marked destroyed here;
                // unlike Unity, it gets no OnDisable or OnDestroy.
                obj.m_Destroyed = true;
                return;
            }
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.m_Destroyed = true;
                EndBehaviour(mb);
            }
            c.m_Destroyed = true;
            c.gameObject.m_Components.Remove(c);
        }

        private static void EndBehaviour(MonoBehaviour mb)
        {
            if (mb.m_EnabledState)
            {
                mb.m_EnabledState = false;
                CallMessage(mb, "OnDisable");
            }
            StopCoroutines(mb, c => true);
            if (mb.m_Awoken)
            {
                CallMessage(mb, "OnDestroy");
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            var gos = new List<GameObject>();
            CollectTree(go, gos);
            var behaviours = new List<MonoBehaviour>();
            CollectBehaviours(go, behaviours);
            foreach (GameObject g in gos)
            {
                g.m_Destroyed = true;
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.m_EnabledState)
                {
                    mb.m_EnabledState = false;
                    CallMessage(mb, "OnDisable");
                }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                StopCoroutines(mb, c => true);
                if (mb.m_Awoken)
                {
                    CallMessage(mb, "OnDestroy");
                }
            }
            foreach (GameObject g in gos)
            {
                foreach (Component c in g.m_Components)
                {
                    c.m_Destroyed = true;
                }
                s_Objects.Remove(g);
            }
            Transform parent = go.transform.m_Parent;
            if (parent != null)
            {
                parent.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
            }
        }

        private static void CollectTree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.m_Children)
            {
                CollectTree(child.gameObject, into);
            }
        }

        private static void RunDestroys()
        {
            var due = new List<Object>();
            for (int i = 0; i < s_Destroys.Count; i++)
            {
                if (s_Destroys[i].Due <= Time.s_Time + 1e-5)
                {
                    due.Add(s_Destroys[i].Target);
                    s_Destroys.RemoveAt(i);
                    i--;
                }
            }
            foreach (Object o in due)
            {
                DestroyNow(o);
            }
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
        }

        // ---- the frame's phases ----

        private static void RunStarts()
        {
            for (int round = 0; round < 100 && s_StartQueue.Count > 0; round++)
            {
                List<MonoBehaviour> queue = s_StartQueue;
                s_StartQueue = new List<MonoBehaviour>();
                foreach (MonoBehaviour mb in queue)
                {
                    if (!mb.m_Destroyed && mb.m_EnabledState && !mb.m_Started)
                    {
                        mb.m_Started = true;
                        CallMessage(mb, "Start");
                    }
                }
            }
        }

        private static void CallOnAll(string message)
        {
            MonoBehaviour[] all = s_Behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.m_Destroyed && mb.m_EnabledState && mb.m_Started)
                {
                    CallMessage(mb, message);
                }
            }
        }

        // ---- messages ----

        private static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo[] found;
            if (s_Methods.TryGetValue(key, out found))
            {
                return found;
            }
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject)
                && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
                        && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition() && SameParameters(o, m)))
                    {
                        list.Add(m);
                    }
                }
            }
            found = list.ToArray();
            s_Methods[key] = found;
            return found;
        }

        private static bool SameParameters(MethodInfo a, MethodInfo b)
        {
            ParameterInfo[] pa = a.GetParameters();
            ParameterInfo[] pb = b.GetParameters();
            return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
        }

        private static MethodInfo Pick(Type type, string name, object arg, bool hasArg)
        {
            MethodInfo noArgs = null;
            MethodInfo takesNull = null;
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    noArgs = noArgs ?? m;
                }
                else if (hasArg && arg != null && ps[0].ParameterType.IsInstanceOfType(arg))
                {
                    return m;
                }
                else if (hasArg && arg == null && !ps[0].ParameterType.IsValueType)
                {
                    takesNull = takesNull ?? m;
                }
            }
            return noArgs ?? takesNull;
        }

        private static object Call(object target, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // A lifecycle message; an IEnumerator result (e.g. "IEnumerator Start()") runs as a coroutine.
        private static void CallMessage(MonoBehaviour mb, string message)
        {
            MethodInfo m = Pick(mb.GetType(), message, null, false);
            if (m == null)
            {
                return;
            }
            IEnumerator routine = Call(mb, m, null) as IEnumerator;
            if (routine != null && !mb.m_Destroyed)
            {
                StartCoroutine(mb, routine);
            }
        }

        // Calls a message by name on a target (for ScriptableObject messages).
        internal static void CallMethod(object target, string name)
        {
            MethodInfo m = Pick(target.GetType(), name, null, false);
            if (m != null)
            {
                Call(target, m, null);
            }
        }

        // Delivers a message to every MonoBehaviour of an active GameObject (disabled ones too, as Unity does).
        // Returns whether any had the method.
        internal static bool SendMessageToAll(GameObject go, string method, object arg)
        {
            if (!Object.IsAlive(go) || !go.activeInHierarchy)
            {
                return false;
            }
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = Pick(mb.GetType(), method, arg, true);
                if (m != null)
                {
                    received = true;
                    Call(mb, m, arg);
                }
            }
            return received;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float rate)
        {
            s_Invokes.Add(new InvokeEntry { Owner = mb, Method = method, Due = Time.s_Time + delay, Rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (e.Owner == mb && (method == null || e.Method == method))
                {
                    e.Cancelled = true;
                }
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Cancelled)
                {
                    continue;
                }
                if (e.Owner.m_Destroyed)
                {
                    e.Cancelled = true;
                    continue;
                }
                if (e.Due > Time.s_Time + 1e-5)
                {
                    continue;
                }
                if (e.Rate < 0f)
                {
                    e.Cancelled = true;
                }
                else
                {
                    e.Due += e.Rate;
                }
                MethodInfo m = Pick(e.Owner.GetType(), e.Method, null, false);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    continue;
                }
                Call(e.Owner, m, null);
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine to start is null.");
                return null;
            }
            if (mb.m_Destroyed || mb.gameObject.m_IsAsset || !mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = mb;
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner == mb && !co.m_Done && which(co))
                {
                    co.m_Done = true;
                }
            }
        }

        // Runs the coroutine until it waits for something that is not ready yet, or ends.
        private static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    break;
                }
                if (co.m_Done)
                {
                    break;
                }
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                    }
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                Coroutine inner = y as Coroutine;
                if (inner != null && inner.m_Done)
                {
                    continue;
                }
                AsyncOperation op = y as AsyncOperation;
                if (op != null && op.isDone)
                {
                    continue;
                }
                co.m_Wait = y;
                co.m_WaitFrame = Time.s_FrameCount;
                WaitForSeconds wfs = y as WaitForSeconds;
                if (wfs != null)
                {
                    co.m_WaitEnd = (float)(Time.s_Time + wfs.m_Seconds);
                }
                break;
            }
            if (co.m_Done)
            {
                co.m_Wait = null;
            }
        }

        private static bool Ready(Coroutine co)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame)
            {
                return false;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).m_Done;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            if (Time.s_FrameCount <= co.m_WaitFrame)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return Time.s_Time + 1e-5 >= co.m_WaitEnd;
            }
            return true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done)
                {
                    continue;
                }
                if (co.m_Owner.m_Destroyed)
                {
                    co.m_Done = true;
                    continue;
                }
                bool go = endOfFrame ? co.m_Wait is WaitForEndOfFrame : Ready(co);
                if (go)
                {
                    co.m_Wait = null;
                    Step(co);
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- scene loading ----

        internal static void RequestLoad(Scene scene, Action build, AsyncOperation op)
        {
            s_Loads.Add(new LoadRequest { Scene = scene, Build = build, Op = op });
        }

        private static void RunSyncLoads()
        {
            while (true)
            {
                LoadRequest r = s_Loads.Find(l => l.Op == null);
                if (r == null)
                {
                    return;
                }
                s_Loads.Remove(r);
                DoLoad(r);
            }
        }

        // The first async load reaches 0.9 nine frames after it was asked for, and activates once allowed.
        private static void RunAsyncLoad()
        {
            LoadRequest r = s_Loads.Find(l => l.Op != null);
            if (r == null || Time.s_FrameCount <= r.Op.m_RequestFrame)
            {
                return;
            }
            // Loading takes nine frames: progress rises by 0.1 a frame and holds at 0.9 until activation.
            r.Op.m_Progress = Math.Min(0.9f, 0.1f * (Time.s_FrameCount - r.Op.m_RequestFrame));
            if (r.Op.m_Progress >= 0.9f && r.Op.allowSceneActivation)
            {
                s_Loads.Remove(r);
                DoLoad(r);
            }
        }

        private static void DoLoad(LoadRequest r)
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroyOnLoad)
                {
                    DestroyGameObject(go);
                }
            }
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            SceneManager.SetActive(r.Scene);
            s_Deferring = true;
            try
            {
                r.Build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                s_Deferring = false;
            }
            MonoBehaviour[] built = s_Deferred.ToArray();
            s_Deferred.Clear();
            foreach (MonoBehaviour mb in built)
            {
                mb.m_Pending = false;
            }
            foreach (MonoBehaviour mb in built)
            {
                Wake(mb);
            }
            if (r.Op != null)
            {
                r.Op.m_Progress = 1f;
                r.Op.m_IsDone = true;
            }
            SceneManager.Loaded(r.Scene, LoadSceneMode.Single);
        }

        // ---- quitting ----

        internal static void OnQuit()
        {
            if (!s_InFrame)
            {
                SendQuit();
            }
        }

        private static void SendQuit()
        {
            if (s_QuitSent)
            {
                return;
            }
            s_QuitSent = true;
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy)
                {
                    CallMessage(mb, "OnApplicationQuit");
                }
            }
        }
    }
}

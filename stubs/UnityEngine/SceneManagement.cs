// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode) and the two-argument
// UnityEngine.Events.UnityAction (engine stand-in; see README). The host registers each scene's builder.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }

    public struct Scene
    {
        private readonly string m_Name;
        private readonly int m_BuildIndex;

        internal Scene(string name, int buildIndex)
        {
            m_Name = name;
            m_BuildIndex = buildIndex;
        }

        public string name
        {
            get { return m_Name; }
        }

        public int buildIndex
        {
            get { return m_BuildIndex; }
        }
    }

    public class SceneManager
    {
        private class Entry
        {
            public int BuildIndex;
            public string Name;
            public Action Build;
        }

        private static readonly List<Entry> s_Scenes = new List<Entry>();
        private static Scene s_Active = new Scene("", -1);

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // ---- host-facing ----

        public static void Register(int buildIndex, string name, Action build)
        {
            s_Scenes.RemoveAll(e => e.BuildIndex == buildIndex || e.Name == name);
            s_Scenes.Add(new Entry { BuildIndex = buildIndex, Name = name, Build = build });
        }

        // ---- Unity API ----

        public static Scene GetActiveScene()
        {
            return s_Active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Request(Find(sceneBuildIndex, null, "build index " + sceneBuildIndex), null);
        }

        /// <summary>
        /// Only an exact registered name is matched here; Unity also accepts the scene's asset
        /// path.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Request(Find(-1, sceneName, "'" + sceneName + "'"), null);
        }

        /// <summary>
        /// The mode is not read, so every load replaces the scene; Unity also offers Additive,
        /// which this stub's LoadSceneMode lacks.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            return RequestAsync(Find(sceneBuildIndex, null, "build index " + sceneBuildIndex));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return RequestAsync(Find(-1, sceneName, "'" + sceneName + "'"));
        }

        // ---- loading ----

        private static Entry Find(int buildIndex, string name, string what)
        {
            foreach (Entry e in s_Scenes)
            {
                if (name != null ? e.Name == name : e.BuildIndex == buildIndex)
                {
                    return e;
                }
            }
            Debug.LogError("Scene " + what + " couldn't be loaded because it has not been added to the build settings.");
            return null;
        }

        private static AsyncOperation RequestAsync(Entry e)
        {
            if (e == null)
            {
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            op.m_RequestFrame = Time.s_FrameCount;
            Request(e, op);
            return op;
        }

        // A load is done by EngineHost at the end of the frame (at once when no frame is running).
        private static void Request(Entry e, AsyncOperation op)
        {
            if (e == null)
            {
                return;
            }
            Scene scene = new Scene(e.Name, e.BuildIndex);
            EngineHost.RequestLoad(scene, e.Build, op);
        }

        internal static void SetActive(Scene scene)
        {
            s_Active = scene;
        }

        internal static void Loaded(Scene scene, LoadSceneMode mode)
        {
            UnityAction<Scene, LoadSceneMode> handler = sceneLoaded;
            if (handler != null)
            {
                foreach (Delegate d in handler.GetInvocationList())
                {
                    try
                    {
                        ((UnityAction<Scene, LoadSceneMode>)d)(scene, mode);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogException(ex);
                    }
                }
            }
        }
    }
}

// Stand-in for UnityEngine's MonoBehaviour and ScriptableObject (engine stand-in; see README).
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Engine state (not copied by Instantiate).
        internal bool m_Pending;
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnabledState;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                EngineHost.StopCoroutines(this, c => c == routine);
            }
        }

        // As in Unity, only a coroutine started by name (StartCoroutine(string)) stops by name; the game
        // starts none that way, so this stops nothing.
        public void StopCoroutine(string methodName)
        {
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopCoroutines(this, c => true);
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.CancelInvoke(this, methodName);
        }

    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T so = (T)Activator.CreateInstance(typeof(T), true);
            EngineHost.CallMethod(so, "Awake");
            EngineHost.CallMethod(so, "OnEnable");
            return so;
        }
    }
}

// Stand-in for Unity's UnityEngine.Events (UnityEvent, UnityAction) (engine stand-in; see README).
// UnityAction<T0, T1> is declared with SceneManagement.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Holds the listeners; Invoke calls those added before it started, in order.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        protected List<Delegate> m_Listeners = new List<Delegate>();

        // The listeners stand for the ones wired in the scene.
        public int GetPersistentEventCount()
        {
            return m_Listeners.Count;
        }

        public Object GetPersistentTarget(int index)
        {
            return m_Listeners[index].Target as Object;
        }

        public string GetPersistentMethodName(int index)
        {
            return m_Listeners[index].Method.Name;
        }

        protected Delegate[] Snapshot()
        {
            return m_Listeners.ToArray();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            m_Listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (Delegate call in Snapshot())
            {
                ((UnityAction)call)();
            }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            m_Listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in Snapshot())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}

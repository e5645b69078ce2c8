// Stand-in for the Unity engine's UnityEngine.Events (UnityAction, UnityEvent; headless; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Runtime listeners, called in the order they were added; a listener may add listeners while it runs.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private List<Delegate> calls = new List<Delegate>();

        protected void Add(Delegate call)
        {
            if (call != null)
            {
                Calls.Add(call);
            }
        }

        public void RemoveAllListeners()
        {
            Calls.Clear();
        }

        protected Delegate[] Snapshot()
        {
            return Calls.ToArray();
        }

        private List<Delegate> Calls
        {
            get { return calls ?? (calls = new List<Delegate>()); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void Invoke() { foreach (var c in Snapshot()) ((UnityAction)c)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void Invoke(T0 arg0) { foreach (var c in Snapshot()) ((UnityAction<T0>)c)(arg0); }
    }
}

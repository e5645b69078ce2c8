// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (headless; see README).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject go;
        /// <summary>
        /// Engine.Fill sets this and returns early once it is set, so blank-object references are
        /// filled at most once, and clones copy it; Unity components have no such flag.
        /// </summary>
        internal bool filled;

        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public partial class Behaviour : Component
    {
        internal bool enabledF = true;
        public bool enabled
        {
            get => enabledF;
            set
            {
                if (enabledF == value) return;
                enabledF = value;
                Engine.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled => enabledF && go != null && go.activeInHierarchy;
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object r = Engine.InvokeNamed(this, methodName, value, out bool found);
            if (!found || !(r is IEnumerator e))
            {
                Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
                return null;
            }
            Coroutine co = Engine.StartCoroutine(this, e);
            if (co != null) co.methodName = methodName;
            return co;
        }
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);
    }
}

// Stand-in for the Unity engine's GameObject (headless; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool activeSelfF = true;
        internal bool isBlank, isAsset, keep;
        internal int blankDepth;
        string tagF = "Untagged";

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            // Every new object gets a RectTransform in this stub, where Unity gives an object made
            // with new GameObject a plain Transform.
            tr = new RectTransform();
            tr.go = this;
            comps.Add(tr);
            if (register) Engine.AddRoot(this);
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        /// <summary>
        /// Any string is stored as the tag here, while Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get => tagF; set => tagF = value ?? "Untagged"; }
        public bool CompareTag(string t) => tagF == t;
        public bool activeSelf => activeSelfF;
        public bool activeInHierarchy => !destroyed && !isAsset && activeSelfF && (tr.parentF == null || tr.parentF.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfF == value || destroyed) return;
            bool before = activeInHierarchy;
            activeSelfF = value;
            if (activeInHierarchy != before) Engine.ActivationChanged(this, !before);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Engine.AddComponent(this, type);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // On a blank object, a missing type that is addable is added and returned, where
            // Unity's GetComponent gives null.
            if (isBlank && Engine.IsAddable(type)) return AddComponent(type);
            return null;
        }
        public T[] GetComponents<T>() => comps.FindAll(c => !c.destroyed && c is T).ConvertAll(c => (T)(object)c).ToArray();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeSelfF) return;
            foreach (Component c in g.comps) if (!c.destroyed && c is T t) list.Add(t);
            foreach (Transform ch in g.tr.children) Collect(ch.go, includeInactive, list);
        }
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    Engine.InvokeNamed(mb, methodName, value, out bool found);
                    any |= found;
                }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
        public static GameObject Find(string name) => Engine.FindGameObject(name);
    }
}

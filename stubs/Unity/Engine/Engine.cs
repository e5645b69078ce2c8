// Stand-in for the Unity player's object registry and lifecycle (headless; see README). Not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // IsSerializable / IsNotSerialized: Unity's own serialization rules

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<Component> pending = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> delayed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();
        static readonly object skip = new object();
        static int deferDepth;
        internal const int MaxBlankDepth = 4;

        internal static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) DestroyNow(g);
            roots.Clear(); live.Clear(); pending.Clear(); coroutines.Clear();
            toDestroy.Clear(); delayed.Clear();
            deferDepth = 0;
        }

        // ---------- hierarchy ----------
        internal static void AddRoot(GameObject g) { if (!g.isAsset && !roots.Contains(g)) roots.Add(g); }
        internal static void RemoveRoot(GameObject g) => roots.Remove(g);
        internal static int RootIndex(GameObject g) => roots.IndexOf(g);

        internal static IEnumerable<Transform> Subtree(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToArray())
                foreach (Transform d in Subtree(c)) yield return d;
        }
        static IEnumerable<Transform> ActiveSubtree(Transform t)
        {
            if (!t.go.activeSelfF || t.destroyed) yield break;
            yield return t;
            foreach (Transform c in t.children.ToArray())
                foreach (Transform d in ActiveSubtree(c)) yield return d;
        }
        internal static IEnumerable<Transform> AllActive()
        {
            foreach (GameObject r in roots.ToArray())
                foreach (Transform t in ActiveSubtree(r.tr)) yield return t;
        }
        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (Transform t in AllActive())
            {
                if (type.IsInstanceOfType(t.go)) yield return t.go;
                foreach (Component c in t.go.comps.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static GameObject FindGameObject(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool rootOnly = path.StartsWith("/");
            string[] parts = path.Trim('/').Split(new[] { '/' }, 2);
            List<Transform> cands = new List<Transform>();
            foreach (GameObject r in roots.ToArray()) if (r.activeSelfF && r.name == parts[0]) cands.Add(r.tr);
            if (!rootOnly) foreach (Transform t in AllActive()) if (t.go.name == parts[0] && !cands.Contains(t)) cands.Add(t);
            foreach (Transform t in cands)
            {
                Transform hit = parts.Length > 1 ? t.Find(parts[1]) : t;
                if (hit != null && hit.go.activeInHierarchy) return hit.go;
            }
            return null;
        }

        internal static GameObject BlankChild(GameObject parent, string name, int depth = -1)
        {
            GameObject g = new GameObject(name, false) { isBlank = true, isAsset = parent.isAsset };
            g.blankDepth = depth < 0 ? parent.blankDepth : depth;
            g.tr.parentF = parent.tr;
            parent.tr.children.Add(g.tr);
            return g;
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (g == null) return;
            Transform t = g.tr;
            while (t.parentF != null) t = t.parentF;
            t.go.keep = true;
        }

        // ---------- components and lifecycle ----------
        internal static bool IsAddable(Type t)
            => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters
               && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);

        internal static object Create(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return RuntimeHelpers.GetUninitializedObject(t); }
        }

        internal static Component AddComponent(GameObject g, Type type)
        {
            if (type == null || !IsAddable(type) && !typeof(Transform).IsAssignableFrom(type))
            {
                Debug.LogError($"AddComponent asking for invalid type '{type}'");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type)) return g.tr;
            if (typeof(Renderer).IsAssignableFrom(type) && HasComponent(g, typeof(Renderer)))
            {
                Debug.LogError($"Can't add component '{type.Name}' to {g.name} because it conflicts with the existing 'Renderer' derived component!");
                return null;
            }
            // Only the first type named in each RequireComponent is added, and only when it is a
            // concrete addable type that is not already present; Unity's attribute can name up to
            // three types and adds each of them.
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && IsAddable(rc.m_Type0) && !HasComponent(g, rc.m_Type0)) AddComponent(g, rc.m_Type0);
            Component c = (Component)Create(type);
            c.go = g;
            g.comps.Add(c);
            Defaults(c, 0);
            if (g.isAsset) { if (g.isBlank) Fill(c); }
            else if (deferDepth > 0) pending.Add(c);
            else Init(c);
            return c;
        }

        static bool HasComponent(GameObject g, Type t)
        {
            foreach (Component c in g.comps) if (!c.destroyed && t.IsInstanceOfType(c)) return true;
            return false;
        }

        static void Init(Component c)
        {
            if (c.destroyed) return;
            if (c.go.isBlank) Fill(c);
            if (c is MonoBehaviour mb && c.go.activeInHierarchy) AwakeAndEnable(mb);
        }

        static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                live.Add(mb);
                Call(mb, "Awake");
            }
            if (mb.enabledF && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void BeginDefer() => deferDepth++;
        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            Component[] list = pending.ToArray();
            pending.Clear();
            foreach (Component c in list) Init(c);
        }

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            List<Transform> affected = new List<Transform>();
            Collect(g.tr, affected);
            foreach (Transform t in affected)
                foreach (Component c in t.go.comps.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed || pending.Contains(mb)) continue;
                    if (nowActive)
                    {
                        if (t.go.activeInHierarchy) AwakeAndEnable(mb);
                    }
                    else if (mb.awoken)
                    {
                        if (mb.enabledF) Call(mb, "OnDisable");
                        StopCoroutines(mb);
                    }
                }
        }
        static void Collect(Transform t, List<Transform> list)
        {
            list.Add(t);
            foreach (Transform c in t.children) if (c.go.activeSelfF) Collect(c, list);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken && !mb.destroyed && mb.go.activeInHierarchy)
                Call(mb, mb.enabledF ? "OnEnable" : "OnDisable");
        }

        // ---------- reflection calls ----------
        // The type and its base types, up to but not including the engine's own (MonoBehaviour, Component, Object...).
        static IEnumerable<Type> OwnTypes(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                yield return t;
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
                List<MethodInfo> list = new List<MethodInfo>();
                foreach (Type t in OwnTypes(type))
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1) list.Add(m);
                return methods[(type, name)] = list.ToArray();
            }
        }

        static object Run(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        // Calls a parameterless message such as Awake/Update (if there is one) and returns its result.
        internal static object Call(Object target, string name)
        {
            foreach (MethodInfo m in Methods(target.GetType(), name))
                if (m.GetParameters().Length == 0) return Run(m, target, null);
            return null;
        }

        internal static object InvokeNamed(MonoBehaviour mb, string name, object value, out bool found)
        {
            found = false;
            MethodInfo[] ms = Methods(mb.GetType(), name);
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    found = true;
                    return Run(m, mb, new[] { value });
                }
            }
            foreach (MethodInfo m in ms)
                if (m.GetParameters().Length == 0) { found = true; return Run(m, mb, null); }
            return null;
        }

        // ---------- blank objects ----------
        static FieldInfo[] Serialized(Type type)
        {
            lock (serialized)
            {
                if (serialized.TryGetValue(type, out FieldInfo[] fs)) return fs;
                List<FieldInfo> list = new List<FieldInfo>();
                foreach (Type t in OwnTypes(type))
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (IsSerialized(f) && !f.IsInitOnly
                            && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                            list.Add(f);
                return serialized[type] = list.ToArray();
            }
        }

        static bool IsSerialized(FieldInfo f)
            => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized;

        // As Unity's serializer leaves them: null serialized strings, arrays, lists and [Serializable] objects are made empty.
        static void Defaults(object target, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in Serialized(target.GetType()))
            {
                Type ft = f.FieldType;
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(ft)) continue;
                if (ft == typeof(string)) f.SetValue(target, "");
                else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                else if (ft.IsClass && !ft.IsAbstract && !ft.ContainsGenericParameters && ft.IsSerializable && !ft.FullName.StartsWith("System."))
                {
                    object v = Create(ft);
                    f.SetValue(target, v);
                    Defaults(v, depth + 1);
                }
            }
        }

        static bool Fillable(Type t)
            => t != null && typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters
               && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);

        /// <summary>
        /// Unlike Unity, which leaves unassigned references null, a component on a blank object
        /// gets each null serialized Object field filled: a GameObject or component field becomes a
        /// child named after the field, reused if one of that name exists, other Object types come
        /// from Resources.BlankAsset, and an empty array or list gets ten entries named field_0 to
        /// field_9. A blank object at MaxBlankDepth, four levels of blank children down, is left
        /// unfilled.
        /// </summary>
        internal static void Fill(Component c)
        {
            if (c.filled || c is Transform) return;
            c.filled = true;
            GameObject g = c.go;
            if (g.blankDepth >= MaxBlankDepth) return;
            foreach (FieldInfo f in Serialized(c.GetType()))
            {
                Type ft = f.FieldType;
                object cur = f.GetValue(c);
                if (Fillable(ft))
                {
                    if (cur == null) f.SetValue(c, MakeFor(g, ft, f.Name));
                }
                else if (ft.IsArray && Fillable(ft.GetElementType()))
                {
                    Array a = (Array)cur;
                    if (a == null || a.Length == 0) a = Array.CreateInstance(ft.GetElementType(), 10);
                    for (int i = 0; i < a.Length; i++)
                        if (a.GetValue(i) == null) a.SetValue(MakeFor(g, ft.GetElementType(), f.Name + "_" + i), i);
                    f.SetValue(c, a);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Fillable(ft.GetGenericArguments()[0]))
                {
                    IList l = (IList)cur ?? (IList)Activator.CreateInstance(ft);
                    Type et = ft.GetGenericArguments()[0];
                    if (l.Count == 0) for (int i = 0; i < 10; i++) l.Add(null);
                    for (int i = 0; i < l.Count; i++) if (l[i] == null) l[i] = MakeFor(g, et, f.Name + "_" + i);
                    f.SetValue(c, l);
                }
            }
        }

        static object MakeFor(GameObject g, Type t, string name)
        {
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject ch = null;
                foreach (Transform x in g.tr.children) if (!x.destroyed && x.go.name == name) { ch = x.go; break; }
                if (ch == null) ch = BlankChild(g, name, g.blankDepth + 1);
                if (t == typeof(GameObject)) return ch;
                if (typeof(Transform).IsAssignableFrom(t)) return ch.tr;
                return ch.GetComponent(t) ?? ch.AddComponent(t);
            }
            return Resources.BlankAsset(t, name);
        }

        // ---------- instantiate ----------
        internal static Object Instantiate(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component[]> pairs = new List<Component[]>();
            BeginDefer();
            GameObject g;
            try
            {
                g = CloneTree(src, map, pairs);
                g.name = src.name + "(Clone)";
                foreach (Component[] p in pairs) CopyFields(p[0], p[1], map);
                if (parent != null)
                {
                    g.tr.parentF = parent;
                    parent.children.Add(g.tr);
                }
                else roots.Add(g);
                if (pos.HasValue) { g.tr.position = pos.Value; g.tr.rotation = rot.Value; }
                else if (parent == null) { g.tr.position = src.tr.position; g.tr.rotation = src.tr.rotation; }
                foreach (Component[] p in pairs) if (!(p[1] is Transform)) pending.Add(p[1]);
            }
            finally { EndDefer(); }
            return original is GameObject ? g : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<Component[]> pairs)
        {
            GameObject g = new GameObject(src.name, false)
            {
                activeSelfF = src.activeSelfF, tag = src.tag, isBlank = src.isBlank, blankDepth = src.blankDepth
            };
            g.tr.CopyFrom(src.tr);
            map[src] = g;
            map[src.tr] = g.tr;
            foreach (Component c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Create(c.GetType());
                n.go = g;
                n.filled = c.filled;
                if (c is Behaviour b) ((Behaviour)n).enabledF = b.enabledF;
                g.comps.Add(n);
                map[c] = n;
                pairs.Add(new[] { c, n });
            }
            foreach (Transform ch in src.tr.children)
            {
                if (ch.destroyed) continue;
                GameObject cg = CloneTree(ch.go, map, pairs);
                cg.tr.parentF = g.tr;
                g.tr.children.Add(cg.tr);
            }
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool standIn = from.GetType().Assembly == typeof(Object).Assembly;
            foreach (Type t in OwnTypes(from.GetType()))
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool ser = IsSerialized(f);
                    if (f.IsInitOnly || !(ser || t.Assembly == typeof(Object).Assembly || standIn)) continue;
                    object v = CopyValue(f.GetValue(from), map, 0);
                    if (v != skip) f.SetValue(to, v);
                }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Delegate || depth > 8) return skip;
            if (t.IsArray)
            {
                Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map, depth + 1); if (e == skip) return skip; n.SetValue(e, i); }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v, n = (IList)Activator.CreateInstance(t);
                foreach (object e in l) { object c = CopyValue(e, map, depth + 1); if (c == skip) return skip; n.Add(c); }
                return n;
            }
            // Values from UnityEngine.Events, non-serializable classes and System types are
            // skipped, so the clone keeps what its constructor set; Unity copies a UnityEvent's
            // serialized listeners to the clone.
            if (!t.IsSerializable || t.FullName.StartsWith("System.") || t.Namespace == "UnityEngine.Events") return skip;
            object copy = Create(t);
            foreach (FieldInfo f in Serialized(t))
            {
                object fv = CopyValue(f.GetValue(v), map, depth + 1);
                if (fv != skip) f.SetValue(copy, fv);
            }
            return copy;
        }

        // ---------- destroy ----------
        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            if (t > 0) delayed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject g)
            {
                List<Transform> all = new List<Transform>(Subtree(g.tr));
                List<MonoBehaviour> enabled = new List<MonoBehaviour>(), awake = new List<MonoBehaviour>();
                foreach (Transform t in all)
                    foreach (Component c in t.go.comps)
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                        {
                            awake.Add(mb);
                            if (mb.enabledF && t.go.activeInHierarchy) enabled.Add(mb);
                        }
                foreach (MonoBehaviour mb in enabled) Call(mb, "OnDisable");
                foreach (MonoBehaviour mb in awake) Call(mb, "OnDestroy");
                if (g.tr.parentF != null) g.tr.parentF.children.Remove(g.tr);
                else roots.Remove(g);
                foreach (Transform t in all)
                {
                    t.go.destroyed = true;
                    foreach (Component c in t.go.comps) { c.destroyed = true; if (c is MonoBehaviour mb) live.Remove(mb); }
                }
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabledF && mb.go.activeInHierarchy) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                    live.Remove(mb);
                }
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e)
        {
            if (e == null) { Debug.LogError("Coroutine couldn't be started: routine is null"); return null; }
            if (mb.go == null || !mb.go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{mb.name}' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = mb };
            co.stack.Push(e);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.waitFrame = Time.frameCount;
                co.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForEndOfFrame _: return false;
                case WaitForSeconds _: return Time.frameCount > co.waitFrame && Time.time >= co.resumeAt;
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c.done;
                default: return Time.frameCount > co.waitFrame;
            }
        }

        static bool Alive(Coroutine co)
        {
            if (!co.done && (co.owner.destroyed || !co.owner.go.activeInHierarchy)) co.done = true;
            return !co.done;
        }

        // Every coroutine of mb, or only those started by this method name.
        internal static void StopCoroutines(MonoBehaviour mb, string methodName = null)
        {
            foreach (Coroutine co in coroutines) if (co.owner == mb && (methodName == null || co.methodName == methodName)) co.done = true;
        }

        // ---------- the frame ----------
        static void CallAll(string message, bool needStarted)
        {
            foreach (MonoBehaviour mb in live.ToArray())
                if (!mb.destroyed && (mb.started || !needStarted) && mb.isActiveAndEnabled) Call(mb, message);
        }

        internal static void RunStarts()
        {
            for (int pass = 0; pass < 8; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in live.ToArray())
                    if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                    {
                        mb.started = true;
                        any = true;
                        if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e);
                    }
                if (!any) break;
            }
        }

        internal static void RunFixedUpdate() => CallAll("FixedUpdate", true);
        internal static void RunUpdate() => CallAll("Update", true);
        internal static void RunLateUpdate() => CallAll("LateUpdate", true);

        internal static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (Alive(co) && Ready(co)) Advance(co);
            coroutines.RemoveAll(c => c.done);
        }

        internal static void RunEndOfFrame()
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.wait is WaitForEndOfFrame && Alive(co)) Advance(co);
            coroutines.RemoveAll(c => c.done);
            foreach (KeyValuePair<Object, float> d in delayed.ToArray())
                if (Time.time >= d.Value) { delayed.Remove(d); Destroy(d.Key, 0f); }
            for (int guard = 0; guard < 100 && toDestroy.Count > 0; guard++)
            {
                Object[] list = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }
    }
}

// Stand-in for the Unity engine's Android Java bridge (AndroidJavaClass/AndroidJavaObject) and com.unity3d.player.UnityPlayer:
// a Java class name resolves to the C# type of that full name, and calls go to its methods by reflection.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly object instance;
        internal readonly Type type;

        internal AndroidJavaObject(Type type, object instance) { this.type = type; this.instance = instance; }
        public AndroidJavaObject(string className, params object[] args)
        {
            type = Resolve(className);
            instance = Activator.CreateInstance(type, Unwrap(args));
        }

        public void Call(string methodName, params object[] args) => Invoke(instance, methodName, args);
        public T Call<T>(string methodName, params object[] args) => Convert<T>(Invoke(instance, methodName, args));
        public void CallStatic(string methodName, params object[] args) => Invoke(null, methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Convert<T>(Invoke(null, methodName, args));
        /// <summary>
        /// Does nothing here; in Unity, Dispose releases the reference held on the Java side.
        /// </summary>
        public void Dispose() { }

        static T Convert<T>(object r)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return r == null ? default(T) : (T)(object)new AndroidJavaObject(r.GetType(), r);
            if (r is AndroidJavaObject ajo && !(typeof(T).IsInstanceOfType(ajo))) r = ajo.instance;
            return r == null ? default(T) : typeof(T).IsInstanceOfType(r) ? (T)r : (T)System.Convert.ChangeType(r, typeof(T));
        }

        static object[] Unwrap(object[] args)
        {
            object[] a = (object[])(args ?? new object[0]).Clone();
            for (int i = 0; i < a.Length; i++) if (a[i] is AndroidJavaObject j) a[i] = j.instance;
            return a;
        }

        object Invoke(object target, string name, object[] args)
        {
            object[] a = Unwrap(args);
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            for (int pass = 0; pass < 2; pass++)
                foreach (MethodInfo m in type.GetMethods(flags))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != a.Length) continue;
                    object[] call = (object[])a.Clone();
                    bool ok = true;
                    for (int i = 0; i < ps.Length && ok; i++)
                    {
                        Type pt = ps[i].ParameterType;
                        ok = call[i] == null ? !pt.IsValueType : pt.IsInstanceOfType(call[i]);
                        if (!ok && pass == 1 && pt.IsPrimitive && call[i] is IConvertible)
                        {
                            try { call[i] = System.Convert.ChangeType(call[i], pt); ok = true; }
                            catch (Exception) { }
                        }
                    }
                    if (!ok) continue;
                    try { return m.Invoke(target, call); }
                    catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException?.ToString() ?? e.Message); }
                }
            throw new AndroidJavaException($"java.lang.NoSuchMethodError: no method with name='{name}' and {a.Length} argument(s) in class {type.FullName}");
        }

        // The C# type whose full name is the Java class name, in the loaded assemblies or a library beside the program.
        internal static Type Resolve(string className)
        {
            string name = className.Replace('/', '.');
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(name, false);
                if (t != null) return t;
            }
            foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    Type t = Assembly.Load(AssemblyName.GetAssemblyName(dll)).GetType(name, false);
                    if (t != null) return t;
                }
                catch (Exception) { }
            }
            throw new AndroidJavaException($"java.lang.ClassNotFoundException: {className}");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Resolve(className), null) { }
    }
}

namespace com.unity3d.player
{
    // The plugin side's way back into the engine: queues GameObject.Find(objectName).SendMessage(method, message) for the next frame.
    public static class UnityPlayer
    {
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            UnityEngine.Host.Post(() =>
            {
                UnityEngine.GameObject g = UnityEngine.GameObject.Find(objectName);
                if (g == null) UnityEngine.Debug.LogWarning($"UnitySendMessage: object '{objectName}' not found ({methodName}).");
                else g.SendMessage(methodName, message);
            });
        }
    }
}

/*
 * Two lazy singleton bases. MonoSingleton finds the component in the scene, or adds it to a
 * GameObject named after the type, which is kept across scene loads. Singleton builds a plain
 * class once through its non-public parameterless constructor.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace MyFramework
{
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        protected MonoSingleton() { }
        protected static T instance;
        public static T Instance()
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                // With several instances, an error is logged and the one FindObjectOfType returned
                // is used.
                if (FindObjectsOfType<T>().Length > 1)
                {
                    Log.Error("more than 1!");
                    return instance;
                }
                // None in the scene: reuse a GameObject named after the type if one exists,
                // otherwise create it, then add the component.
                if (instance == null)
                {
                    string instanceName = typeof(T).Name;
                    Log.Info("Instance Name:" + instanceName);
                    GameObject instanceGO = GameObject.Find(instanceName);
                    if (instanceGO == null)
                        instanceGO = new GameObject(instanceName);
                    instance = instanceGO.AddComponent<T>();                                        
                    DontDestroyOnLoad(instanceGO); 
                    Log.Debug("Add New MonoSingleton" + instance.name + "in Game!");
                }
                else
                {
                    Log.Debug("Already exist: " + instance.name);
                }
            }
            return instance;
        }
        
        /// <summary>
        /// Clears the cached instance, so the next Instance() searches again. Overrides must call
        /// base to keep this.
        /// </summary>
        protected virtual void OnDestroy()
        {
            instance = null;
        }

    }

    public abstract class Singleton<T> where T : Singleton<T>
    {
        protected static T instance;

        protected Singleton()
        {
        }

        public static T Instance()
        {
            if (instance == null)
            {
                // Only non-public instance constructors are searched, so a type that has only a
                // public parameterless constructor throws below.
                ConstructorInfo[] ctors = typeof(T).GetConstructors(BindingFlags.Instance | 
                    BindingFlags.NonPublic);
                ConstructorInfo ctor = Array.Find(ctors, c => c.GetParameters().Length == 0);
                if (ctor == null)
                {
                    throw new Exception("Non-public ctor() not found");
                }

                instance = ctor.Invoke(null) as T;
            }

            return instance;
        }
        public virtual void Dispose()
        {
        }
    }
}

/*
 * Base for UI panels. Unity's Awake and OnDestroy forward to the virtual OnAwake and
 * BeforeDestroy, and Open, Close, OnOpen and OnClose are empty virtual hooks for subclasses.
 * IsOpen is simply whether the GameObject itself is active.
 */
using UnityEngine;
using UnityEngine.UI;
using MyFramework;

public class UIBasePanel : MonoBehaviour, IMsgSender, IMsgReceiver {

    public bool IsOpen {
        get {
            return this.gameObject.activeSelf;
        }
    }

    void Awake()
    {
        OnAwake();
    }

    void OnDestroy()
    {
        BeforeDestroy();
    }
    /// <summary>
    /// Awake
    /// </summary>
    protected virtual void OnAwake()
    {

    }

    /// <summary>
    /// BeforeDestroy
    /// </summary>
    protected virtual void BeforeDestroy()
    {

    }
    /// <summary>
    /// Open
    /// </summary>
    public virtual void Open(object arg = null)
    {

    }
    /// <summary>
    /// Close
    /// </summary>
    public virtual void Close(object arg = null)
    {

    }
    /// <summary>
    /// Close 回调
    /// </summary>
    protected virtual void OnClose(object arg = null)
    {

    }
    /// <summary>
    /// Open 回调
    /// </summary>
    protected virtual void OnOpen(object arg = null)
    {

    }

    
    /// <summary>
    /// Null when the child is not found or has no T component.
    /// </summary>
    public T FindInChild<T>(string name) where T : MonoBehaviour
    {
        var go = this.FindInChild(name);

        if (go != null)
        {
            return go.GetComponent<T>();
        }
        return null;
    }
    public GameObject FindInChild(string name)
    {
        Transform temp = null;
        // Searches direct children, or a path with '/' separators below this panel.
        temp = this.transform.Find(name);

        if (temp != null)
        {
            return temp.gameObject;
        }
        else
        {
            return null;
        }
    }
   
}

/*
 * Opens and closes panels loaded from Resources and tracks each by path in two dictionaries:
 * panels on screen, and closed panels kept for reuse. Each private Open goes through Load, which
 * reuses a cached panel or instantiates its prefab, and the public methods then reparent it under
 * the node for its kind. Windows also go on a stack, with a shared collision mask kept just below
 * the top window to block input beneath. Close methods move a panel from the shown dictionary back
 * to the cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MyFramework;

public class UIManager :Singleton<UIManager>
{   
    /// <summary>
    /// 窗口面板栈
    /// </summary>
    private Stack<UIWindow> m_UIWindowsStack;

    /// <summary>
    /// 缓存面板脚本的字典
    /// </summary>
    private Dictionary<string, UIBasePanel> _UIPanelCacheDic; 
   
    /// <summary>
    /// 当前正显示的面板脚本字典
    /// </summary>
    private Dictionary<string, UIBasePanel> _UIPanelCurrentShowDic; 

    private Transform collisionMask;
    /// <summary>
    /// 墙的属性
    /// </summary>
    public Transform CollisionMask
    {
        get
        {
            // Created on first use from the UI/CollisionMask prefab under PopUpNode. The prefab
            // must carry a CanvasGroup, which AddMask reads.
            if (collisionMask != null)
            {
                return collisionMask;
            }
            else
            {
                collisionMask = GameObject.Instantiate(UIRes.LoadPrefab("UI/CollisionMask")).transform;
                collisionMask.SetParent(UIRoot.PopUpNode, false);
                collisionMask.transform.name = "CollisionMask";
                return collisionMask;
            }

        }
    }

    private UIManager()
    {
        _UIPanelCacheDic = new Dictionary<string, UIBasePanel>();
        _UIPanelCurrentShowDic = new Dictionary<string, UIBasePanel>();
        m_UIWindowsStack = new Stack<UIWindow>();
    }


    public void Init() {
    
    }
    /// <summary>
    /// Drops only the bookkeeping; no panel GameObject is closed or destroyed here.
    /// </summary>
    public void ClearAll()
    {
        _UIPanelCacheDic.Clear();
        _UIPanelCurrentShowDic.Clear();
        m_UIWindowsStack.Clear();
    }



    #region private
    /// <summary>
    /// Returns null when the path is already shown, so a panel cannot open twice. A cached panel
    /// moves from the cache to the shown dictionary. Otherwise the prefab is instantiated and
    /// registered; a missing prefab, or one without a T component, gives null.
    /// </summary>
    private T Load<T>(string path) where T : UIBasePanel
    {
        UIBasePanel panel = null;

        if (this._UIPanelCurrentShowDic.ContainsKey(path))
        {
            return null;
        }
        this._UIPanelCacheDic.TryGetValue(path, out panel);
        if (panel == null)
        {

            GameObject prefab = UIRes.LoadPrefab(path);
            if (prefab != null)
            {
                GameObject go = GameObject.Instantiate(prefab);
              
                  panel = go.GetComponent<T>();
                if (panel != null)
                {
                    // The GameObject name becomes the last path segment; for example,
                    // UI/UIWindow/Tips gives Tips. CloseWindow rebuilds the dictionary key from
                    // this name, so the name must stay unchanged.
                    int index = path.LastIndexOf("/")+1;
                    panel.name = path.Substring(index);
                    UIRoot.AddChild(panel);
                    _UIPanelCurrentShowDic.Add(path, panel);

                    return panel as T;
                }else
                return null;
            }

        }
        else
        {
            this._UIPanelCacheDic.Remove(path);
            _UIPanelCurrentShowDic.Add(path, panel);
        }


        return panel as T;
    }

    private T Open<T>(string path, object arg = null) where T : UIBasePanel
    {
        T panel = Load<T>(path);        
        if (panel != null)
        {           
            // As the last sibling, the panel draws above the others under the same parent.
            panel.transform.SetAsLastSibling();
            panel.Open(arg);

        }
        return panel;
    }

    /// <summary>
    /// Closes each shown panel that is still active, but leaves both dictionaries as they are.
    /// </summary>
    private void CloseAllPanel()
    {
        foreach (UIBasePanel panel in this._UIPanelCurrentShowDic.Values)
        {

            if (panel.IsOpen)
            {
                panel.Close();
            }
        }
    }
    #endregion

    #region 固定面板（如主面板）
    /// <summary>
    /// 打开一个固定面板
    /// </summary>
    public UIFixedPanel OpenFixedPanel(string name, object arg = null)
    {
        string path = UIDefine.Path.UIFixedPanelPath + name;
        UIFixedPanel panel = Open<UIFixedPanel>(path, arg);
        if (panel == null)
        {
            Debug.Log("********** NULL ERROR ! ***********" + name + " " + path);
            return null;
        }
        // Load parented the panel to the root; this moves it under FixedNode and keeps its local
        // layout.
        panel.transform.SetParent(UIRoot.FixedNode, false);
        return panel;
    }
    #endregion

    #region 普通面板(背包界面等)
    /// <summary>
    /// 打开一个普通面板
    /// </summary>
    public UINormalPanel OpenNormalPanel(string name, object arg = null)
    {
        string path = UIDefine.Path.UINormalPanelPath + name;
        UINormalPanel panel = Open<UINormalPanel>(name, arg);

        if (panel == null)
        {
            return null;
        }
        panel.transform.SetParent(UIRoot.NormalNode, false);
        return panel;
    }

    /// <summary>
    /// 关闭一个正在显示的普通面板
    /// </summary>
    public UINormalPanel CloseNormalPanel(string name, object arg = null)
    {
        string path = UIDefine.Path.UINormalPanelPath + name;

        UIBasePanel panel = null;

        this._UIPanelCurrentShowDic.TryGetValue(path, out panel);

        // Moves the panel from the shown dictionary to the cache before closing it, so the next
        // open reuses it. Returns null if the panel was not shown.
        if (panel != null)
        {
            this._UIPanelCurrentShowDic.Remove(path);

            if (!this._UIPanelCacheDic.ContainsKey(path))
            {
                this._UIPanelCacheDic.Add(path, panel);
            }

            panel.Close(arg);
            return panel as UINormalPanel;

        }
        return null;
    }

    #endregion

    #region 窗口面板(需要集中管理窗口状态的，比如：弹出窗口，公告窗口)

    public UIWindow OpenWindow(string name, object arg = null)
    {
        string path = UIDefine.Path.UIWindowPath + name;
        var wd = Open<UIWindow>(path, arg);
        if (wd != null)
        {
            wd.transform.SetParent(UIRoot.PopUpNode, false);
            // SetParent appended the window as the last child. The mask goes one index below it
            // and blocks clicks to everything underneath. Example: window at 3, mask at 2. A first
            // window at 0 gets the mask at 0 too, which puts the mask beneath it.
            var index = Mathf.Max(0, wd.transform.GetSiblingIndex() - 1);
            AddMask(index);
            m_UIWindowsStack.Push(wd);
            return wd;
        }
        return null;
    }

    /// <summary>
    /// Closes only the top window on the stack, whichever window calls it. Returns null when the
    /// stack is empty.
    /// </summary>
    public UIWindow CloseWindow(object arg = null)
    {
        if (m_UIWindowsStack == null || m_UIWindowsStack.Count == 0)
        {
            return null;
        }

        UIWindow topWindow = m_UIWindowsStack.Pop();
        if (topWindow == null)
        {
            return null;
        }
        topWindow.Close(arg);
        // With no window left, the mask stops blocking and goes to index 0. Otherwise
        // SetSiblingIndex puts the mask at the next window's index and shifts that window up one,
        // so the mask sits just beneath it.
        if (m_UIWindowsStack.Count == 0)
        {
            AddMask(-1);
         
        }
        else
        {
            UIWindow nextTopWindow = m_UIWindowsStack.Peek();
            AddMask(nextTopWindow.transform.GetSiblingIndex());
        
        }
        // Moves the window's entry to the cache under the same path key that Load used.
        _UIPanelCurrentShowDic.Remove(UIDefine.Path.UIWindowPath+topWindow.name);
        _UIPanelCacheDic.Add(UIDefine.Path.UIWindowPath + topWindow.name, topWindow);
        
        return topWindow;
    }
#endregion

    #region 小部件
    /// <summary>
    /// 打开一个小部件
    /// </summary>
    public UIWidget OpenWidget(string name, object arg = null)
    {
        string path = UIDefine.Path.UIWidget + name;
        UIWidget widget = Open<UIWidget>(name, arg);
        if (widget == null)
        {
            return null;
        }
        widget.transform.SetParent(UIRoot.WidgetNode, false);
        return widget;
    }

    /// <summary>
    /// 关闭一个小部件
    /// </summary>
    public UIWidget CloseWidget(string name, object arg = null)
    {
        string path = UIDefine.Path.UIWidget + name;

        UIBasePanel panel = null;

        this._UIPanelCurrentShowDic.TryGetValue(path, out panel);

        // Same move from shown to cache as CloseNormalPanel; returns the panel, or null when it
        // was not shown.
        if (panel != null)
        {
            this._UIPanelCurrentShowDic.Remove(path);
            if (!this._UIPanelCacheDic.ContainsKey(path))
            {
                this._UIPanelCacheDic.Add(path, panel);
            }
            panel.Close(arg);
        }

        return panel as UIWidget;
    }
    #endregion

    /// <summary>
    /// -1 turns the mask off and parks it first among PopUpNode's children. Any other index turns
    /// it on at that position.
    /// </summary>
    public void AddMask(int index)
    {
        if (index == -1)
        {
            this.CollisionMask.GetComponent<CanvasGroup>().blocksRaycasts = false;
           
            CollisionMask.SetSiblingIndex(0);
        }
        else
        {
            this.CollisionMask.GetComponent<CanvasGroup>().blocksRaycasts = true;
            CollisionMask.SetSiblingIndex(index);
        }
    }
}

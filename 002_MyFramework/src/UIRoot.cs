/*
 * Static access to the scene's canvas and its four layer nodes, each found by name on first use
 * and then cached in a static field. Panels added through AddChild are parented under the canvas
 * and registered by GameObject name, so FindUiPanel can return them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRoot : MonoBehaviour {

    private static Dictionary<string, UIBasePanel> UIPanelDic = new Dictionary<string, UIBasePanel>();
    private static int UISortingMax = 0;
    private static int UISortingMin = 0;
    private static GameObject m_UIRoot;
    private static Transform m_NormalNode;
    private static Transform m_FixedNode;
    private static Transform m_PopUpNode;
    private static Transform m_WigetNode;
    public UIRoot()
    { 
    }

    public static GameObject M_UIRoot
    {
        get
        {
            // Looked up again on each access until a GameObject named Canvas exists. That object
            // then gets a UIRoot component if it has none.
            if (m_UIRoot == null)
            {
				m_UIRoot = GameObject.Find("Canvas");
                if (m_UIRoot != null)
                {
                    if (m_UIRoot.GetComponent<UIRoot>() == null)
                    {
                        m_UIRoot.AddComponent<UIRoot>();
                    }
                }
            }
            return m_UIRoot;
        }
    }

    /// <summary>
    /// 普通节点
    /// </summary>
    public static Transform NormalNode
    {
        get
        {
            // The canvas must have a direct child named NormalNode; otherwise FindInChild returns
            // null and .transform throws.
            if (m_NormalNode == null)
            {
              
                m_NormalNode = FindInChild("NormalNode").transform;
                
            }
            return m_NormalNode;
        }
    }

    /// <summary>
    /// 固定节点
    /// </summary>
    public static Transform FixedNode
    {
        get
        {
            if (m_FixedNode == null)
            {
                m_FixedNode = FindInChild("FixedNode").transform;

            }
            return m_FixedNode;
        }
    }

    /// <summary>
    /// 弹出节点
    /// </summary>
    public static Transform PopUpNode
    {
        get
        {
            if (m_PopUpNode == null)
            {
                m_PopUpNode = FindInChild("PopUpNode").transform;

            }
            return m_PopUpNode;
        }
    }

    /// <summary>
    /// 小部件节点
    /// </summary>
    public static Transform WidgetNode
    {
        get
        {
            if (m_WigetNode == null)
            {
                // The child looked up is named WigetNode.
                m_WigetNode = FindInChild("WigetNode").transform;
            }
            return m_WigetNode;
        }
    }
    
    public static T FindUiPanel<T>(string name) where T: UIBasePanel
    {
        // Null when nothing is registered under name or the registered panel is not a T.
        if (UIPanelDic.ContainsKey(name))
        {
            return UIPanelDic[name] as T;
        }
        
        return null;
    }

    #region 查找子物体

    public static T FindInChild<T>() where T : MonoBehaviour
    {
        // Uses the type's name as the child's name; for example, FindInChild<UIRoot>() looks for a
        // child called UIRoot.
        string name = typeof(T).Name;
        return FindInChild<T>(name);
    }

    public static T FindInChild<T>(string name) where T : MonoBehaviour
    {
        GameObject go = FindInChild(name);
        if (go != null)
        {
            return go.GetComponent<T>();
        }
        return null;
    }

    public static GameObject FindInChild(string name)
    {
        Transform temp = null;
        if (M_UIRoot != null)
        {
            // Transform.Find searches direct children, or a path with '/' below the canvas. The
            // method returns null when there is no canvas or no match.
            temp = M_UIRoot.transform.Find(name);
        }
        if (temp != null)
        {
            return temp.gameObject;
        }
        else
        {
            return null;
        }
    }
    #endregion 

    #region 添加子物体

    public static void AddChild(UIBasePanel child, SortType sortType = SortType.Next)
    {
        GameObject go = M_UIRoot;
        if (go == null || child == null)
        {
            return;
        }
        // false keeps the panel's local position, scale and anchors rather than its world
        // placement. A later panel with the same name replaces the earlier dictionary entry.
        child.transform.SetParent(go.transform, false);
        UIPanelDic[child.name] = child;
        
    }
    #endregion

}

/*
 * Routes client pop-ups to the PushPanel component on the scene object named "PushPanel": notices,
 * the new-player guide, login, the loading bar and the site view. Every method looks that object
 * up again with GameObject.Find and stores the component in pushPanel before forwarding the call,
 * so a panel replaced between calls is still picked up. Most methods skip the call when no
 * component is found.
 */
using UnityEngine;

/// <summary>
/// 通用客户端弹出提示
/// </summary>
public class Alt : MyFramework.MonoSingleton<Alt>
{
    /// <summary>
    /// Holds only the component from the latest lookup; each method overwrites it before use, so no
    /// state carries over between calls.
    /// </summary>
    private PushPanel pushPanel;

    public Alt () { }

    private void Awake ()
    {
    
    }

    /// <summary>
    /// 消息面板
    /// </summary>
    public void ShowNotic (string arg1, string arg2)
    {
        pushPanel = GameObject.Find ("PushPanel").GetComponent<PushPanel> ();
        if (pushPanel == null)
            return;

        pushPanel.ShowNotic (arg1, arg2);
    }

    /// <summary>
    /// Same lookup as the two-argument overload, but hands callback through to PushPanel so the
    /// caller hears about the notice's event.
    /// </summary>
    public void ShowNotic (string arg1, string arg2, NoticeUI.EventHandler callback)
    {
        pushPanel = GameObject.Find ("PushPanel").GetComponent<PushPanel> ();
        if (pushPanel == null)
            return;

        pushPanel.ShowNotic (arg1, arg2, callback);
    }

    public void ShowXinShou (XinShouDao.EventHandler callback)
    {
        pushPanel = GameObject.Find ("PushPanel").GetComponent<PushPanel> ();
        if (pushPanel == null)
            return;

        pushPanel.ShowXinShou (callback);
    }
    /// <summary>
    /// 登录界面
    /// </summary>
    public void ShowLogin()
    {
        pushPanel = GameObject.Find("PushPanel").GetComponent<PushPanel>();
        pushPanel.ShowLogin();
    }

    /// <summary>
    /// 开启进度条
    /// </summary>
    public void ShowLoading ()
    {
        pushPanel = GameObject.Find ("PushPanel").GetComponent<PushPanel> ();
        if (pushPanel == null)
            return;

        pushPanel.BeginLoading ();
    }

    /// <summary>
    /// 关闭进度条
    /// </summary>
    public void CloseLoading ()
    {
        pushPanel = GameObject.Find ("PushPanel").GetComponent<PushPanel> ();
        if (pushPanel != null)
            pushPanel.CloseLoading ();
    }

    public void ShowSite()
    {
        pushPanel = GameObject.Find("PushPanel").GetComponent<PushPanel>();
        if (pushPanel == null)
            return;
        
        pushPanel.ShowSite();
    }
}

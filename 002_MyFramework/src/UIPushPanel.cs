/*
 * Window-like panel with an optional close button that closes the top window on UIManager's stack.
 * Open and Close toggle activation around OnOpen and OnClose, and Close also raises onClose once.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIPushPanel : UIBasePanel
{
    private bool m_isOpenedOnce;

    [SerializeField]
    private Button m_btnClose;

    protected object m_openArg;

    protected void OnEnable()
    {
        if (m_btnClose != null)
        {
            this.m_btnClose.onClick.AddListener(OnBtnClose);
        }
    }

    protected void OnDisable()
    {
        // RemoveAllListeners drops every listener added in code, not only OnBtnClose. Removing
        // them here, paired with OnEnable, keeps re-enabling from stacking handlers.
        if (m_btnClose != null)
        {
            this.m_btnClose.onClick.RemoveAllListeners();
        }
    }

    private void OnBtnClose()
    {
        MyFramework.Singleton<UIManager>.Instance().CloseWindow();
    }

    public sealed override void Open(object arg = null)
    {
        m_openArg = arg;

        m_isOpenedOnce = false;
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        this.OnOpen(arg);
        m_isOpenedOnce = true;
    }

    public sealed override void Close(object arg = null)
    {
        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
        this.OnClose(arg);

        if (onClose != null)
        {
            onClose(arg);
            // Cleared after each close, so subscribers must subscribe again for every open.
            onClose = null;
        }
    }

    public delegate void CloseEvent(object arg = null);
    public event CloseEvent onClose;

}

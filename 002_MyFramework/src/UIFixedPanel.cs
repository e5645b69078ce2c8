/*
 * Panel that stores the open argument, activates itself and then calls OnOpen; closing deactivates
 * it, then calls OnClose. Open and Close are sealed, so subclasses hook in only through OnOpen and
 * OnClose.
 */
using UnityEngine;


public class UIFixedPanel : UIBasePanel
{
    protected object m_openArg;
    public sealed override void Open(object arg = null)
    {
        base.Open(arg);

        m_openArg = arg;

        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        this.OnOpen(arg);
    }

    public sealed override void Close(object arg = null)
    {
        base.Close(arg);
        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
        this.OnClose(arg);
    }
}

/*
 * Defines a base view whose Open and Close do nothing unless overridden, and a panel with empty
 * lifecycle hooks that opens a view by its index in groupViews.
 */
using UnityEngine;
using UnityEngine.UI;

using MyFramework;


public class MainPanelGroupViewBase : MonoBehaviour, IMsgSender
{
    public virtual void Open()
    {

    }
    public virtual void Close()
    {

    }
}

public class MainPanel : UINormalPanel
{
    public MainPanelGroupViewBase[] groupViews;


    protected override void OnAwake()
    {

    }

    protected override void BeforeDestroy()
    {

    }

    protected override void OnOpen(object arg = null)
    {


    }

    protected override void OnClose(object arg = null)
    {
    }

    public void OpenGroupView(int index)
    {
        groupViews[index].Open();
    }
}

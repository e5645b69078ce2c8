/*
 * Satisfies IBaseUI with methods that do nothing; OnClose and OnFinishShow return null rather than
 * a callback.
 */
using System;
using MyFramework;
using UnityEngine;
using UnityEngine.UI;


public class UIBase:MonoBehaviour,IBaseUI
{
    public void BringTop()
    {
    }

    public void Destroy()
    {
    }

    public void Hide()
    {
    }

    public Action OnClose()
    {
        return null;
    }

    public Action OnFinishShow()
    {
        return null;
    }

    public void Show()
    {
    }
}

/*
 * Controller that opens MainPanel as a normal UI panel and keeps the returned reference;
 * OpengGroupView does nothing.
 */
using UnityEngine;
using MyFramework;
public class MainPanelCtl : SystemControllerBase<MainPanelCtl>
{
    private MainPanel mainPanel;
    private MainPanelCtl()
    {
        
    }
    public void Open()
    {
        mainPanel = UIManager.Instance().OpenNormalPanel("MainPanel",null) as MainPanel;
    }
    public void OpengGroupView(int index)
    {

    }
}

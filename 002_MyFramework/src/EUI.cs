/*
 * Switches between a friends list panel and a friend search panel by moving the chosen one to the
 * end of its parent's children, which UGUI draws on top. Two flags make a repeat request for the
 * panel already shown a no-op. ClickOnLocalBtn registers ChangeImg with MsgDispatcher under the
 * message name "xxx".
 */
using DG.Tweening;
using LitJson;
using MyFramework;
using UnityEngine;
using UnityEngine.UI;

public class EUI : MonoBehaviour, IMsgReceiver, IMsgSender
{

    [Header("好友面板")]
    public Transform FriendsListPanel;
    [Header("查找面板")]
    [Space(5)]
    public Transform SearchFriendsPanel;
    private bool searchPanelVisible;
    private bool friendsPanelVisible = true;

    void Start()
    {
    }

    void ChangeImg(object[] paramList)
    {
    }

    public void ChangeToFriendsPanel()
    {
        if (friendsPanelVisible) return;
        FriendsListPanel.SetAsLastSibling();
        friendsPanelVisible = true;
        searchPanelVisible = false;
    }

    public void ChangeToSearchPanel()
    {
        if (searchPanelVisible) return;
        SearchFriendsPanel.SetAsLastSibling();
        searchPanelVisible = true;
        friendsPanelVisible = false;
    }


    public void ClickOnLocalBtn()
    {
        MsgDispatcher.RegisterLogicMsg(this, "xxx", new VoidDelegate.WithParams(ChangeImg));

    }

}

/*
 * Drives a four-tab social panel with rank, friend, search and request tabs. A tab click swaps the
 * button sprites, shows one of three child groups and records viewType; rank and friend share
 * friendListGroup, drawn with ResetPanel(1) for rank and ResetPanel(0) for friends. Logic messages
 * registered in Awake redraw lists, refresh the profile text in myTips, update a friend's online
 * flag in AppData and light the red request badge, which only RequestClick turns off.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using MyFramework;

public class EGroupView : MainPanelGroupViewBase, IMsgReceiver
{
    public Button btn_rank;
    public Button btn_friend;
    public Button btn_search;

    public Button btn_request;

    public Sprite spNormal;
    public Sprite spClick;

    public Transform myTips;
    public FriendList friendListGroup;

    public AddFriends addFriendGroup;

    public RequestList requestListGroup;

    public enum ViewType
    {
        rank = 0,
        friend,
        search,
        notice
    }

    public GameObject red;

    /// <summary>
    /// Set by each tab click; ResetRankPanel and ResetFriendPanel check it so that an event for the
    /// list not on screen does not redraw the shared friendListGroup.
    /// </summary>
    private ViewType viewType;

    void Awake()
    {
        viewType = ViewType.rank;

        EventTriggerListener.Get(btn_rank.gameObject).onClick += RankClick;
        EventTriggerListener.Get(btn_friend.gameObject).onClick += FriendClick;
        EventTriggerListener.Get(btn_search.gameObject).onClick += SearchClick;
        EventTriggerListener.Get(btn_request.gameObject).onClick += RequestClick;
        
        // Each registration here has a matching LogoutLogicMsg in OnDestroy, so adding a message
        // means adding both.
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.ResetFriendPanel, ResetFriendPanel);
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.ResetRankPanel, ResetRankPanel);
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.ChangeFriendState, ChangeFriendState);
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.ResetRequestPanel, ResetRequestPanel);
        MsgDispatcher.RegisterLogicMsg(this, "ShowNoticBtn", ShowNoticButton);
        MsgDispatcher.RegisterLogicMsg(this, "NickNameChange", NickNameChangeCallBack);
        MsgDispatcher.RegisterLogicMsg(this, "LVChange", LVChangeCallBack);

        // Lists already loaded before this view woke are drawn at once, since their refresh events
        // were sent earlier and would otherwise be missed; the view starts as rank, so the rank list.
        if(AppData.Instance().onRanList != null)
        {
            friendListGroup.ResetPanel(1);
        }

        if (AppData.Instance().friendApplyList != null)
        {
            // Unlike the ResetRequestPanel handler, this draws the request list without lighting
            // the red badge.
            requestListGroup.ResetRequestPanel();

        }
        
    }

    /// <summary>
    /// Redraws the invite list and lights the badge whatever the list holds; the payload is
    /// ignored.
    /// </summary>
    void ShowNoticButton(params object[] paramList)
    {
        requestListGroup.ResetInvitePanelEx();
        red.SetActive(true);
    }

    void NickNameChangeCallBack(params object[] paramList)
    {
        // Reads the name from AppData when the message arrives and ignores the payload, so the
        // profile has to be updated before NickNameChange is sent.
        myTips.Find("name").GetComponent<Text>().text = AppData.Instance().mprofile.profile.Name;
    }

    void LVChangeCallBack(params object[] paramList)
    {
        // For Lv 5 and User_Id 1234 the text is "LV.5   ID:1234", with three spaces before ID.
        myTips.Find("detial").GetComponent<Text>().text = "LV." + AppData.Instance().mprofile.profile.Lv + "   ID:" + AppData.Instance().mprofile.profile.User_Id;
    }

    void ResetRankPanel(params object[] paramList)
    {
        // While another tab is shown the event is dropped; RankClick redraws the list itself when
        // the tab is chosen again.
        if (viewType == ViewType.rank)
        {
            friendListGroup.ResetPanel(1);
        }
    }

    void ResetFriendPanel(params object[] paramList)
    {
        if (viewType == ViewType.friend)
        {
            friendListGroup.ResetPanel(0);
        }
    }

    void ChangeFriendState(params object[] paramList)
    {
        // paramList[0] must be the uid string and paramList[1] the online bool; other types make
        // these casts throw InvalidCastException.
        string uid = (string)paramList[0];
        bool isOnline = (bool)paramList[1];
        ChangeFrientLineState(uid, isOnline);

    }

    void ResetRequestPanel(params object[] paramList)
    {
        requestListGroup.ResetRequestPanel();
        // Reads friendApplyList after the redraw; the badge is lit only when the list is not empty
        // and is never cleared here.
        if (AppData.Instance().friendApplyList.obj.result.Length > 0)
        {
            red.SetActive(true);
        }
    }

    private void ResetAllBtnSP()
    {
        btn_rank.image.sprite = spNormal;
        btn_friend.image.sprite = spNormal;
        btn_search.image.sprite = spNormal;
        btn_request.image.sprite = spNormal;
    }
    /// <summary>
    /// viewType is set before the checks below, so only the rank branch runs and the shared group
    /// is drawn with ResetPanel(1).
    /// </summary>
    void RankClick(GameObject btn)
    {
        ResetAllBtnSP();
        btn_rank.image.sprite = spClick;

        friendListGroup.gameObject.SetActive(true);

        addFriendGroup.gameObject.SetActive(false);
        requestListGroup.gameObject.SetActive(false);

        viewType = ViewType.rank;

        if (viewType == ViewType.rank)
        {
            friendListGroup.ResetPanel(1);
        }

        if (viewType == ViewType.friend)
        {
            friendListGroup.ResetPanel(0);
        }
    }

    /// <summary>
    /// Clears the badge and shows the request group without redrawing it; its contents come from
    /// the ResetRequestPanel and ShowNoticBtn handlers.
    /// </summary>
    void RequestClick(GameObject btn)
    {
        ResetAllBtnSP();
        red.SetActive(false);
        btn_request.image.sprite = spClick;

        requestListGroup.gameObject.SetActive(true);

        friendListGroup.gameObject.SetActive(false);
        addFriendGroup.gameObject.SetActive(false);

        viewType = ViewType.notice;
    }

    void FriendClick(GameObject btn)
    {
        ResetAllBtnSP();
        btn_friend.image.sprite = spClick;
        friendListGroup.gameObject.SetActive(true);

        addFriendGroup.gameObject.SetActive(false);
        requestListGroup.gameObject.SetActive(false);

        viewType = ViewType.friend;

        if (viewType == ViewType.rank)
        {
            friendListGroup.ResetPanel(1);
        }

        if (viewType == ViewType.friend)
        {
            friendListGroup.ResetPanel(0);
        }
    }

    /// <summary>
    /// With viewType set to search, rank and friend refresh events are ignored until one of those
    /// tabs is clicked again.
    /// </summary>
    void SearchClick(GameObject btn)
    {
        ResetAllBtnSP();
        btn_search.image.sprite = spClick;

        viewType = ViewType.search;
        addFriendGroup.gameObject.SetActive(true);

        friendListGroup.gameObject.SetActive(false);
        requestListGroup.gameObject.SetActive(false);
        addFriendGroup.ResetActive();
    }

    /// <summary>
    /// Searches AppData's friend list by UserId and stops at the first match; an unknown uid
    /// changes nothing. Online is stored as 0 and offline as -1. Only the data changes, so the
    /// friend tab shows it on its next ResetPanel(0).
    /// </summary>
    private void ChangeFrientLineState(string uid, bool isOnline)
    {
        for (int i = 0; i < AppData.Instance().frientList.obj.result.Length; i++)
        {
            AppData.FriendDetail friend = AppData.Instance().frientList.obj.result[i];
            if (friend.UserId == uid)
            {
                if (isOnline)
                {
                    friend.IsOnline = 0;
                }
                else
                {
                    friend.IsOnline = -1;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Decodes the MQTT payload as UTF-8 JSON; an empty Error string counts as success, and
    /// otherwise the raw payload is logged.
    /// </summary>
    private void ExFriendAdd(uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs e)
    {
        JsonData rev = JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(e.Message));
        if (((string)rev["Error"]) == string.Empty)
        {
            Debug.Log("exFriendAdd success");
        }
        else
        {
            Debug.Log(System.Text.Encoding.UTF8.GetString(e.Message));
        }
    }
    void OnDestroy()
    {
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.ResetFriendPanel, ResetFriendPanel);
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.ChangeFriendState, ChangeFriendState);
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.ResetRequestPanel, ResetRequestPanel);
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.ResetRankPanel, ResetRankPanel);
        MsgDispatcher.LogoutLogicMsg(this, "ShowNoticBtn", ShowNoticButton);
        MsgDispatcher.LogoutLogicMsg(this, "NickNameChange", NickNameChangeCallBack);
        MsgDispatcher.LogoutLogicMsg(this, "LVChange", LVChangeCallBack);
    }

}

/*
 * Builds the friend request list from AppData.friendApplyList under rect.content, one R_Item per
 * request. Each row's OK or Cancel sends Send_HD_FriendAgree with the request's Guid and "accept"
 * or "refuse". When not in battle, ResetInvitePanelEx asks the player whether to take a friend
 * match from AppData.onMatchFriend and sends the agreement on confirm. Server replies to these
 * sends arrive in ExAgreeAddFriend.
 */
using System.Collections.Generic;
using System.Text;
using LitJson;
using static mqant;
using MyFramework;
using uPLibrary.Networking.M2Mqtt.Messages;
using UnityEngine;


/// <summary>
///请求列表 
/// </summary>
public class RequestList : MonoBehaviour
{

    public VHScrollRect rect;
    private List<GameObject> ItemList = new List<GameObject>();
    private List<GameObject> ItemInviteList = new List<GameObject>();
    string itemPath = "UI/EUI/R_FriendItem";

    //刷新出页面
    public void ResetRequestPanel()
    {
        //先删除上次刷新出的数据
        for (int i = 0; i < ItemList.Count; i++)
        {
            // Rows from the last call are destroyed and the list emptied before rebuilding, so
            // repeated calls do not stack rows.
            Destroy(ItemList[i]);
        }
        ItemList.Clear();

        //显示出自己数据
        Object prefab = Resources.Load(itemPath);
        for (int i = 0; i < MonoSingleton<AppData>.Instance().friendApplyList.obj.result.Length; i++)
        {

            // Rows are parented to the ScrollRect content and named after the requester's
            // Username.
            GameObject Iteam = Instantiate(prefab, rect.content.transform) as GameObject;
            Iteam.name = MonoSingleton<AppData>.Instance().friendApplyList.obj.result[i].Username;
            R_Item rItem = Iteam.GetComponent<R_Item>();
            rItem.InitData(MonoSingleton<AppData>.Instance().friendApplyList.obj.result[i]);
            // Both handlers receive the row's curDetail, which InitData has just set.
            rItem.OnmouseOKDown += OnOKClick;
            rItem.OnmouseCancleDown += OnCancleClick;
            ItemList.Add(Iteam);
        }


    }
    //好友邀请页面刷新
    public void ResetInvitePanelEx()
    {
        // No prompt is shown while in battle.
        if (MonoSingleton<App>.Instance().gmState != GameState.InBattle)
        {
            MonoSingleton<Alt>.Instance().ShowNotic("系统提示", MonoSingleton<AppData>.Instance().onMatchFriend.Name + "的友谊赛请求", (bool b) =>
                {
                    // A false answer sends nothing.
                    if (b)
                    {
                        //一大串 执行战斗逻辑
                        //开启监听
                        Singleton<mqantData>.Instance().SendAgreeFriendMatch(ExAgreeAddFriend, MonoSingleton<App>.Instance().OnFightCallback);
                    }
                });
        }


    }


    /// <summary>
    /// Parses a cancel reply: an empty Error shows a notice, and anything else is logged with the
    /// raw text.
    /// </summary>
    void ExCancelMatchCallback(MqttMsgPublishEventArgs e)
    {
        JsonData jdData = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        if ((string)jdData["Error"] == string.Empty)
        {
            Debug.Log("cancel match success");
            MonoSingleton<Alt>.Instance().ShowNotic("系统消息", "取消成功");

        }
        else
        {
            Debug.Log("cancel match faile " + Encoding.UTF8.GetString(e.Message));
        }
    }



    void OnOKClickInvite(GameObject go, AppData.FriendApplyDetail curDetail)
    {
        Singleton<mqantData>.Instance().SendAgreeFriendMatch(ExAgreeAddFriend, MonoSingleton<App>.Instance().OnFightCallback);
    }
    void OnCancleClickInvite(GameObject go, AppData.FriendApplyDetail curDetail)
    {
        // Refusing an invite goes through the same friend-agree call with "refuse" and the row's
        // Guid.
        Singleton<mqantData>.Instance().Send_HD_FriendAgree(ExAgreeAddFriend, curDetail.Guid, "refuse");
    }

    void OnOKClick(GameObject go, AppData.FriendApplyDetail curDetail)
    {
        Singleton<mqantData>.Instance().Send_HD_FriendAgree(ExAgreeAddFriend, curDetail.Guid, "accept");
    }
    void OnCancleClick(GameObject go, AppData.FriendApplyDetail curDetail)
    {
        Singleton<mqantData>.Instance().Send_HD_FriendAgree(ExAgreeAddFriend, curDetail.Guid, "refuse");
    }

    void ExAgreeAddFriend(MqttMsgPublishEventArgs e)
    {
        // Replies arriving during battle are dropped before parsing.
        if (MonoSingleton<App>.Instance().gmState == GameState.InBattle) return;
        JsonData jdData = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        // Success is an empty Error string; otherwise the raw reply is logged.
        if ((string)jdData["Error"] == string.Empty)
        {
            Debug.Log("exFriendlist success");

        }
        else
        {
            Debug.Log(Encoding.UTF8.GetString(e.Message));
        }
    }
}

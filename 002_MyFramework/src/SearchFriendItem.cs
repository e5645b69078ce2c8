/*
 * Fills one search result row. InitItem shows a user's level and nickname and makes the Add button
 * send a friend add request for that user's IceId. InitItemInviteFight shows a match inviter's
 * name and makes the same button send a friend match agreement. Replies to both sends are handled
 * by ExFriendAdd.
 */
using System.Text;
using LitJson;
using static mqant;
using MyFramework;
using uPLibrary.Networking.M2Mqtt.Messages;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///添加物品 
/// </summary>
public class SearchFriendItem : MonoBehaviour
{
    public Text lv;
    public Text mname;
    public Text title;
    public Button btnAdd;

    AppData.UserInfo _uInfo;

    void Awake()
    {
    }

    public void InitItem(AppData.UserInfo uInfo)
    {

        _uInfo = uInfo;
        lv.text = uInfo.Lv.ToString();
        mname.text = uInfo.Nickname.ToString();
        title.text = string.Empty;
        // Each call appends another handler with +=, so on a row initialised twice, one click
        // sends once per call.
        EventTriggerListener.Get(btnAdd.gameObject).onClick += (GameObject obj) =>
        {
            // _uInfo is read at click time, so the request uses the latest user stored by
            // InitItem.
            Singleton<mqantData>.Instance().Send_HD_FriendAdd(ExFriendAdd, _uInfo.IceId);

        };

    }
    /// <summary>
    /// 邀请友谊赛页面item初始化填充
    /// </summary>
    public void InitItemInviteFight(AppData.OnMatchFriend matchFriend)
    {
        lv.text = string.Empty;
        mname.text = matchFriend.Name;
        title.text = string.Empty;
        EventTriggerListener.Get(btnAdd.gameObject).onClick += (GameObject obj) =>
        {
            Singleton<mqantData>.Instance().SendAgreeFriendMatch(ExFriendAdd, MonoSingleton<App>.Instance().OnFightCallback);

        };
    }

    void AddBtnClick(GameObject obj)
    {
        if (_uInfo == null) return;
        Singleton<mqantData>.Instance().Send_HD_FriendAdd(ExFriendAdd, _uInfo.IceId);
    }

    void ExFriendAdd(MqttMsgPublishEventArgs e)
    {
        JsonData jdData = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        if ((string)jdData["Error"] == string.Empty)
        {
            Debug.Log("exFriendAdd success");

        }
        else
        {
            Debug.Log(Encoding.UTF8.GetString(e.Message));
        }

    }
}

/*
 * Searches for a player by the id typed into the input field and shows the result as one row under
 * grid. Awake hooks the search button, and the click sends a search request with two callbacks:
 * ExSearchFriend logs the reply's Error field, and OnPlayerInfo parses the returned user into
 * uInfo and rebuilds the row. AddBtn sends a friend request for the held uInfo, and ResetActive
 * clears the row and forgets the user.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static mqant;
using uPLibrary.Networking.M2Mqtt.Messages;
using LitJson;
using System.Text;
using System;
using MyFramework;

public class AddFriends : MonoBehaviour {

    public InputField playerid;
    public Button searchBtn;

    public Transform grid;

    /// <summary>
    /// Rows made by ResetSearchOutList, kept so the next search or ResetActive can destroy them.
    /// </summary>
    List<GameObject> itemList = new List<GameObject>();

    AppData.UserInfo uInfo;

    private string path = "UI/EUI/E_SearchFriendItem";

    void Awake() {
        EventTriggerListener.Get(searchBtn.gameObject).onClick += SearchBtnClick;
    }

    private void SearchBtnClick(GameObject obj) {
        // Spaces around the typed id are trimmed before it is sent.
        Singleton<mqantData>.Instance().Send_HD_SendSearchFriend(ExSearchFriend, playerid.text.Trim(), OnPlayerInfo);
    }

    private void OnPlayerInfo(MqttMsgPublishEventArgs e) {
        catHelper.AnalyzeJson(ref uInfo, Encoding.UTF8.GetString(e.Message));

        ResetSearchOutList();
    }

    private void ResetSearchOutList() {
        for (int i = 0; i < itemList.Count; i++) {
            // Old rows are destroyed first, so at most one result row exists at a time.
            Destroy(itemList[i]);
        }
        itemList.Clear();

        UnityEngine.Object prefab = Resources.Load(path);
        GameObject go = Instantiate(prefab, grid) as GameObject;

        // The new row is named after the user's nickname and filled by SearchFriendItem.InitItem.
        go.name = uInfo.Nickname;

        SearchFriendItem sfitem = go.GetComponent<SearchFriendItem>();

        sfitem.InitItem(uInfo);

        itemList.Add(go);
    }

    private void ExSearchFriend(MqttMsgPublishEventArgs e) {
        var data = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        if ((string)data["Error"] == string.Empty) {
            Debug.Log("ExSearchFriend success");
        } else {
            Debug.Log(Encoding.UTF8.GetString(e.Message));
        }
    }

    private void AddBtn(GameObject obj) {
        // After ResetActive, or before any result, uInfo is null and no request is sent.
        if (uInfo == null)
            return;
        Singleton<mqantData>.Instance().Send_HD_FriendAdd(ExFriendAdd, uInfo.IceId);
    }

    private void ExFriendAdd(MqttMsgPublishEventArgs e) {
        var data = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));

        if ((string)data["Error"] == string.Empty) {
            MonoSingleton<Alt>.Instance().ShowNotic("系统提示", "发送邀请成功");
            Debug.Log("exFriendAdd success");
        } else {
            Debug.Log(Encoding.UTF8.GetString(e.Message));
        }
    }

    public void ResetActive() {
        for (int i = 0; i < itemList.Count; i++) {
            Destroy(itemList[i]);
        }
        itemList.Clear();
        uInfo = null;
    }
}

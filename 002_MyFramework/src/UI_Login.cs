/*
 * Runs login once App reaches the Login state and the mqant client exists. With stored credentials
 * (bFirst 0) it logs in at once; otherwise it shows the login panel and waits for the button.
 * Every send raises the loading overlay with LOAD_Loading {1}, and ExLoginCallback lowers it with
 * {0} and reopens the panel on error. OnLoginCallback copies the returned profile into AppData.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using static mqant;
using MyFramework;
using uPLibrary.Networking.M2Mqtt.Messages;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 登录UI脚本
/// 保证消息传入顺序 登录主动发送消息
/// </summary>
public class UI_Login : MonoBehaviour, IMsgSender
{
    public GameObject loginPanle;
    public Button btn_login;
    public InputField if_name;
    public InputField if_pwd;
    public string username;
    public string pwd;
    void Awake()
    {
        // Hidden until StartLogin decides whether stored credentials can be used.
        loginPanle.SetActive(false);
        Registet();
        StartCoroutine("StartLogin");
    }
    IEnumerator StartLogin()
    {
        yield return new WaitUntil(() => MonoSingleton<App>.Instance().gmState == GameState.Login);
        // Sending requires both waits: the game state first, then a non-null client.
        yield return new WaitUntil(() => MonoSingleton<mqant>.Instance().client != null);
        UserLogin();
    }
    //登录方法 //假如有历史登录信息
    void UserLogin()
    {
        if (MonoSingleton<AppData>.Instance().bFirst == 0)
        {
            loginPanle.SetActive(false);
            MsgDispatcher.SendLogicMsg(this, SysDefine.Events.LOAD_Loading, new object[] { 1 });
            Singleton<mqantData>.Instance().SendLogin(MonoSingleton<AppData>.Instance().Username, MonoSingleton<AppData>.Instance().Password, ExLoginCallback, OnLoginCallback);
        }
        else
        {
            loginPanle.SetActive(true);
        }
    }
    void Registet()
    {
        // Assigned with =, so this replaces any click handler already on the button.
        EventTriggerListener.Get(btn_login.gameObject).onClick = OnClickLogin;

    }
    //登录按钮按下之后开始调用方法
    void OnClickLogin(GameObject go)
    {
        Singleton<mqantData>.Instance().SendLogin(if_name.text, if_pwd.text, ExLoginCallback, OnLoginCallback);
        // The typed values are kept in username and pwd after the request is sent.
        username = if_name.text;
        pwd = if_pwd.text;
        loginPanle.SetActive(false);
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.LOAD_Loading, new object[] { 1 });
    }
    //登录回调
    void ExLoginCallback(MqttMsgPublishEventArgs e)
    {
        JsonData jdData = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        if ((string)jdData["Error"] == string.Empty)
        {
            Debug.Log("load success");
        }
        else
        {
            Debug.Log("load fail " + Encoding.UTF8.GetString(e.Message));
            loginPanle.SetActive(true);//发生错误呢开启登录界面
        }
        // Runs on both branches, so the overlay closes whenever a reply arrives.
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.LOAD_Loading, new object[] { 0 });
    }

    void OnLoginCallback(MqttMsgPublishEventArgs e)
    {

        // The login subscription is dropped before the profile is parsed.
        Singleton<mqantData>.Instance().UnsubLogin();
        // Decoded with Encoding.Default, unlike the UTF-8 decoding in ExLoginCallback.
        string json = System.Text.Encoding.Default.GetString(e.Message);
        mqantData.OnLoginCallback tdLogin = new mqantData.OnLoginCallback();
        Singleton<mqantData>.Instance().AnalyzeJson(ref tdLogin, json);
        // Only User_Id, Lv, Coin and Exp are copied into a fresh profile, which replaces the one
        // in AppData.
        AppData.profile profile = new AppData.profile();
        profile.User_Id = tdLogin.profile.User_Id;
        profile.Lv = tdLogin.profile.Lv;
        profile.Coin = tdLogin.profile.Coin;
        profile.Exp = tdLogin.profile.Exp;
        MonoSingleton<AppData>.Instance().mprofile.profile = profile;
    }
}

/*
 * Holds the MQTT message models shared across the game and builds the outgoing login and
 * join-table requests. SendLoginInfo creates _JsonLoginInfo and publishes it through MyMqtt.
 * SendJoinRoomInfo then reuses that same object with credentials from AppData. MyMqtt's receive
 * handler overwrites _loginCallback and _CountDownNum, so other code reads the latest server
 * replies from these fields.
 */
using LitJson;
using MyFramework;
using System;
using uPLibrary.Networking.M2Mqtt.Messages;
using UnityEngine;
//mqtt数据
public class MqttData : Singleton<MqttData>, IMsgReceiver
{
    public JsonLoginInfo _JsonLoginInfo;
    public LoginCallback _loginCallback = new LoginCallback();
    public Init_Data _InitializedData = new Init_Data();
    public CountDownNum _CountDownNum = new CountDownNum();
    public BattleData.StageInfo battleCreateData { get; set; }

    private MqttData()
    { }
    private void SendLoginInfo(params object[] paramList)
    {
        // paramList[0] is cast to the username and paramList[1] to the password; a non-string
        // argument throws InvalidCastException.
        _JsonLoginInfo = new JsonLoginInfo((string)paramList[0], (string)paramList[1]);
        Singleton<MyMqtt>.Instance().PublishMsg<JsonLoginInfo>(SysDefine.Topics.HD_Login, _JsonLoginInfo);
    }
    public void SendJoinRoomInfo(params object[] paramList)
    {
        // This changes the existing _JsonLoginInfo instead of creating one, so SendLoginInfo must
        // have run first or this line throws.
        _JsonLoginInfo.username = MonoSingleton<AppData>.Instance().Username;
        _JsonLoginInfo.password = MonoSingleton<AppData>.Instance().Password;
        Singleton<MyMqtt>.Instance().PublishMsg<JsonLoginInfo>(SysDefine.Topics.HD_JoinTable, _JsonLoginInfo);
    }
    public string[] SplitString(string str)
    {
        return str.Split('|');
    }
    public class JsonLoginInfo//发送的数据,按照json格式来发送
    {
        public JsonLoginInfo(string username, string password)
        {
            this.username = username;
            this.password = password;
        }
        public string username { get; set; }
        public string password { get; set; }
    }
    public class LoginCallback //回调的数据,从Result中获取
    {
        public LoginCallback()
        {
        }
        public string Error { get; set; }
        public string Result { get; set; }
    }
    public class CountDownNum
    {
        public CountDownNum()
        {
        }
        public int Count { get; set; }
    }
}

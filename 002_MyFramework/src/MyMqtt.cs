/*
 * Owns the MQTT client. ConnectServer opens the connection and attaches the receive handler, and
 * PublishMsg sends objects or strings as UTF-8 with QoS exactly-once. Incoming messages are routed
 * by topic. Login and countdown replies are parsed straight into MqttData's shared fields.
 * Fight-init and pick-up messages are queued per topic in JsonBuffer, and game code drains them
 * one at a time in arrival order. ConnectServer must run before any publish, since both PublishMsg
 * overloads read client.
 */
using LitJson;
using MyFramework;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;
//MQ消息中间件
public class MyMqtt : Singleton<MyMqtt>, IMsgSender
{
    MyMqtt() { }

    public MqttClient client;
    /// <summary>
    /// Maps each topic to a FIFO list of raw JSON strings not yet parsed; SaveJsonData appends and
    /// the buffered AnalyzeJson removes from the front, both under a lock on this dictionary.
    /// </summary>
    public Dictionary<string, List<string>> JsonBuffer = new Dictionary<string, List<string>>();//buffer分析不了的json数据
    /// <summary>
    /// 连接MQTT服务器
    /// </summary>
    public void ConnectServer()
    {
        client = new MqttClient(IPAddress.Parse(SysDefine.Network_ip), SysDefine.Network_post, false, null);//创建MQTT客户端
        // The MQTT client id is catHelper.GetUUID(); if the client is not connected afterwards,
        // the method returns before the handler is attached, so no messages are received.
        client.Connect(catHelper.GetUUID());//连接MQTT服务器
        if (!client.IsConnected)
        {
            Log.Error("havent connect server");
            return;
        }
        client.MqttMsgPublishReceived += client_MqttMsgPublishReceived;
        Log.Debug("succeed in connecting server!!");
    }
    public void PublishMsg<T>(string publish_topics, T jsonObj)
    {
        // jsonObj is serialized by LitJson; the JsonData cast and ToString leave uploadMsg holding
        // the same JSON text.
        JsonData json = (JsonData)JsonMapper.ToJson(jsonObj);
        string uploadMsg = json.ToString();
        // When the client is not connected the message is dropped with no error and no retry; the
        // same holds for the string overload.
        if (client.IsConnected)
        {
            client.Publish(publish_topics, Encoding.UTF8.GetBytes(uploadMsg), MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, false);
        }
    }
    public void PublishMsg(string publish_topics, string jsonStr)
    {
        if (client.IsConnected)
        {
            client.Publish(publish_topics, Encoding.UTF8.GetBytes(jsonStr), MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, false);
        }
    }
    void client_MqttMsgPublishReceived(object sender, MqttMsgPublishEventArgs e)
    {
        string msgJson = Encoding.UTF8.GetString(e.Message);
        JsonData jsonData = JsonMapper.ToObject(msgJson);
        // This test is separate from the if/else-if chain below, so a login message is also
        // checked against the other topics.
        if (e.Topic == SysDefine.Topics.HD_Login)
        {
            AnalyzeJson<MqttData.LoginCallback>(e.Topic, ref Singleton<MqttData>.Instance()._loginCallback, msgJson);
        }
        if (e.Topic == SysDefine.Topics.CountDown)
        {
            // The count is parsed before FightState.CountDown is dispatched, so listeners that
            // read _CountDownNum see the new value.
            AnalyzeJson<MqttData.CountDownNum>(SysDefine.Topics.CountDown, ref Singleton<MqttData>.Instance()._CountDownNum, msgJson);//解析倒计时数据
            MsgDispatcher.SendLogicMsg(this, SysDefine.Events.FightStateManager, FightState.CountDown);
        }
        else if (e.Topic == SysDefine.Topics.OnFightInit)
        {
            Log.Debug("have receive FightInit msg!");
            // Fight-init data is queued, not parsed; App is then switched to Fight with StateLock
            // cleared, and the data is read later through AnalyzeJson(topic, ref obj).
            SaveJsonData(SysDefine.Topics.OnFightInit, msgJson);//解析战场初始化数据
            MonoSingleton<App>.Instance().state = AppState.Fight;
            MonoSingleton<App>.Instance().StateLock = false;
        }
        else if (e.Topic == SysDefine.Topics.OnChariotPickUpMan)
        {
            Log.Info("data!data!");
            SaveJsonData(SysDefine.Topics.OnChariotPickUpMan, msgJson);
            MsgDispatcher.SendLogicMsg(this, SysDefine.Events.FightStateManager, FightState.PickUp);
        }
    }
    /// <summary>
    /// 存储json到jsonbuffer
    /// </summary>
    /// <param name="topics"></param>
    /// <param name="msg"></param>
    void SaveJsonData(string topics, string msg)
    {
        lock (JsonBuffer)
        {
            if (JsonBuffer.ContainsKey(topics))
            {
                JsonBuffer[topics].Add(msg);
            }
            else
            {
                List<string> jsonStrings = new List<string>();
                jsonStrings.Add(msg);
                JsonBuffer.Add(topics, jsonStrings);
            }
        }
    }
    /// <summary>
    /// 解析json数据到目的数据模型
    /// obj是支持引用传递的数据模型
    /// </summary>
    /// <param name="topic"></param>
    /// <param name="obj"></param>
    public bool AnalyzeJson<T>(string topic, ref T obj)//ref关键字是否只是引用传递，节省了数据对象的复制
    {
        Log.Info("topic:" + topic + "解析过1次");
        lock (JsonBuffer)
        {
            // Returns false when the topic was never buffered and also when its queue is empty;
            // e.g. after two OnChariotPickUpMan messages, two calls return them in arrival order
            // and a third returns false.
            if (JsonBuffer.ContainsKey(topic))
            {
                if (JsonBuffer[topic].Count <= 0)
                {
                    Log.Info(topic + "'s data have all analyzed!!");
                    return false;
                }
                string msgJson = JsonBuffer[topic][0];//读取第一条json
                // The parse runs before RemoveAt, so if ToObject throws, the message stays at the
                // head of the queue.
                obj = LitJson.JsonMapper.ToObject<T>(msgJson);
                JsonBuffer[topic].RemoveAt(0);//删除第一条json
                return true;
            }
            else
            {
                Log.Info("havent buffer" + topic + "data from server!!");
                return false;
            }
        }
    }
    //解析Json数据
    public bool AnalyzeJson<T>(string topic, ref T obj, string msg)//ref关键字是否只是引用传递，节省了数据对象的复制
    {
        // Parses msg directly and never touches JsonBuffer; a null or empty msg logs a warning,
        // returns false and leaves obj unchanged.
        if (String.IsNullOrEmpty(msg))
        {
            Log.Warn("The M2Mqtt topic: {0} have no callback msg", topic);
            return false;
        }
        obj = LitJson.JsonMapper.ToObject<T>(msg);
        return true;
    }
    public string ConvertObjtoJson<T>(T obj)
    {
        // Same serialization as PublishMsg<T>, returned instead of sent.
        JsonData json = (JsonData)JsonMapper.ToJson(obj);
        return json.ToString();
    }
}

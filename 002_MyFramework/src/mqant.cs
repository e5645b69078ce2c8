/*
 * Keeps one MQTT connection for the game and turns its incoming messages into per-topic callbacks
 * that run from Unity's main loop. Start waits for the app state PushConfigFinish, then connects
 * to the configured server, retrying every 2 seconds, and sets MqttConnectFinish on success;
 * Update does nothing until that state is reached. The client event queues received messages under
 * a lock. Update takes them off the queue one per frame and hands each to a coroutine that looks
 * up the handler for its exact topic. Adding, removing and dispatching handlers all wait on the
 * lockQueue flag, and a disconnect starts a loop that reconnects, renews the recorded
 * subscriptions and logs in again.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;
using UnityEngine;
using MyFramework;

public class mqant : MonoSingleton<mqant>,IMsgSender
{
    //****************************网络变量****************************//
    public delegate void mqantEventHandler(MqttMsgPublishEventArgs e);

    /// <summary>
    /// Replaced by a new instance on every connect and reconnect, and the message and disconnect
    /// handlers are attached to each new instance.
    /// </summary>
    public MqttClient client;
    /// <summary>
    /// Set by the disconnect event and cleared by Update, which then starts the reconnect loop;
    /// only whether it is null matters.
    /// </summary>
    private EventArgs disconectMsg;
    /// <summary>
    /// Received messages waiting for Update; the event handler and Update both lock this list
    /// before touching it.
    /// </summary>
    private List<MqttMsgPublishEventArgs> mqttMsgArgslist = new List<MqttMsgPublishEventArgs>();
    /// <summary>
    /// Topics subscribed so far, without duplicates; ReConnect subscribes all of them again on the
    /// new client.
    /// </summary>
    private List<string> subedTopics = new List<string>();
    /// <summary>
    /// Holds one handler per full topic string; a later registration for the same topic replaces
    /// the earlier one.
    /// </summary>
    private Dictionary<string, mqantEventHandler> callback_queue = new Dictionary<string, mqantEventHandler>();
    /// <summary>
    /// Flag that the handler coroutines wait on before they read or change callback_queue, and
    /// clear when they are done.
    /// </summary>
    private bool lockQueue = false;
    /// <summary>
    /// Address and port of the first connect, reused by ReConnect.
    /// </summary>
    private string mip;
    private int mport;

    private mqant()
    {
        
    }

    /// <summary>
    /// 主动关闭MQtt连接
    /// </summary>
    public void CloseConnect()
    {
        client.Disconnect();
    }

    /// <summary>
    /// 订阅Topic
    /// </summary>
    /// <param name="topic"></param>
    public void SubscribeTopies(string topic)
    {
        // The list check keeps a topic from being subscribed twice, and the same list is what a
        // reconnect renews.
        if (subedTopics.Contains(topic) == false)
        {
            subedTopics.Add(topic);
            client.Subscribe(new string[] { topic }, new byte[] { MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE });
        }
    }

    /// <summary>
    /// 给某个topic设置多个回调
    /// </summary>
    /// <param name="topic"></param>
    /// <param name="callback"></param>
    public void AddTopicCallBack(string topic, mqantEventHandler callback)
    {
        // A coroutine makes the change once lockQueue is clear, so the handler is not yet
        // registered when this returns.
        StartCoroutine(delayAddTopicCallBack(topic, callback));
    }

    private IEnumerator delayAddTopicCallBack(string topic, mqantEventHandler callback)
    {
        yield return new WaitUntil(() => {
            return lockQueue == false;
        });
        lockQueue = true;
        // Add or overwrite: only the callback stored last for a topic is kept.
        if (callback_queue.ContainsKey(topic) == false)
        {
            callback_queue.Add(topic, callback);
        }
        else
        {
            callback_queue[topic] = callback;
        }
        lockQueue = false;
    }

    /// <summary>
    /// 删除某个topic的某个回调
    /// </summary>
    /// <param name="topic"></param>
    /// <param name="callback"></param>
    public void RemoveTopicCallBack(string topic, mqantEventHandler callback)
    {
        StartCoroutine(delayRemoveTopicCallBack(topic, callback));
    }

    private IEnumerator delayRemoveTopicCallBack(string topic, mqantEventHandler callback)
    {
        yield return new WaitUntil(() => {
            return lockQueue == false;
        });
        lockQueue = true;
        if (callback_queue.ContainsKey(topic) == false)
        {
            Debug.Log("Remove 并不存在这个topic : " + topic);
        }
        else
        {
			// The callback argument is not compared; the whole entry for the topic is removed.
			callback_queue.Remove(topic);
			Debug.Log("成功删除 " + topic + " 的一个回调");
		}
        lockQueue = false;
    }

    /// <summary>
    /// UbSubscribe from topics
    /// 取消订阅
    /// </summary>
    /// <param name="topic"></param>
    public void Unsubscribe(string topic)
    {
        StartCoroutine(delayUnsubscribe(topic));
    }

    //如果直接调这个，会有线程安全隐患
    private IEnumerator delayUnsubscribe(string topic)
    {
        yield return new WaitUntil(() => {
            return lockQueue == false;
        });
        lockQueue = true;
        // The topic also leaves subedTopics below, so a later reconnect does not subscribe it
        // again.
        client.Unsubscribe(new string[] { topic });
        if (callback_queue.ContainsKey(topic))
        {
            callback_queue.Remove(topic);
        }
        lockQueue = false;

        if (subedTopics.Contains(topic))
        {
            subedTopics.Remove(topic);
        }
    }

    /// <summary>
    /// 发布消息
    /// </summary>
    /// <param name="topic"></param>
    /// <param name="json"></param>
    public void Publish(string topic, string json)
    {
        // Sent at QoS exactly-once with the retain flag set.
        client.Publish(topic, Encoding.UTF8.GetBytes(json), MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, true);
        Debug.Log("sendMsg: " + json + " to: " + topic);
    }

    /// <summary>
    /// 发布消息并附带RPC回调
    /// </summary>
    /// <param name="topic"></param>
    /// <param name="json"></param>
    /// <param name="callback"></param>
    public void Publish(string topic, string json, mqantEventHandler callback)
    {
        // Each call gets its own reply topic by adding a fresh UUID segment, e.g. "a/b" becomes
        // "a/b/<uuid>"; having three segments makes delayPostMsgs drop the handler after the first
        // reply.
        topic = topic + "/" + catHelper.GetUUID();
        AddTopicCallBack(topic, callback);
        client.Publish(topic, Encoding.UTF8.GetBytes(json), MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, true);
        Debug.Log("send : " + json + " to: " + topic);
    }
    /// <summary>
    /// 发布消息并附带RPC回调
    /// </summary>
    /// <param name="topic"></param>
    /// <param name="json"></param>
    /// <param name="callback"></param>
    public void Publish(ref string topic, string json, mqantEventHandler callback)
    {
        // Same as the overload above, but the generated reply topic is written back through topic
        // so the caller can use it later.
        topic = topic + "/" + catHelper.GetUUID();
        AddTopicCallBack(topic , callback);
        client.Publish(topic, Encoding.UTF8.GetBytes(json), MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, true);
        Debug.Log("send : " + json + " to: " + topic);
    }

    //****************************通信相关****************************//

    /// <summary>
    /// 连接服务器
    /// </summary>
    /// <param name="ip"></param>
    /// <param name="port"></param>
    /// <returns></returns>
    private bool ConnectServer(string ip, int port)
    {
        mip = ip;
        mport = port;
        // IPAddress.Parse accepts only a numeric address, so a host name throws here; DelayConnect
        // catches that.
        client = new MqttClient(IPAddress.Parse(ip), port, false, null);
        client.Connect(catHelper.GetUUID());
        if (client.IsConnected == false)
        {
            return false;
        }
        Debug.Log("connect server success!");
        //注册接受消息委托
        client.MqttMsgPublishReceived += client_MqttMsgPublishReceived;
        client.MqttMsgDisconnected += client_MqttMsgDisconnected;
        return true;
    }

    /// <summary>
    /// 链接状态是否存在
    /// </summary>
    /// <returns></returns>
    public bool ClientState()
    {
        if (client.IsConnected)
        {
            return true;
        }
        else return false;
    }

    public bool ReConnect()
    {
        // Uses mip and mport, so ConnectServer must have run first.
        client = new MqttClient(IPAddress.Parse(mip), mport, false, null);
        // Connect throws while the server is unreachable; that counts as a failed attempt.
        try { client.Connect(catHelper.GetUUID()); } catch (Exception) { }
        if (client.IsConnected)
        {
            client.MqttMsgPublishReceived += client_MqttMsgPublishReceived;
            client.MqttMsgDisconnected += client_MqttMsgDisconnected;
            // The new connection has no subscriptions, so the topics subscribed so far are renewed.
            client.Subscribe(subedTopics.ToArray(), subedTopics.ConvertAll(t => MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE).ToArray());
            Debug.Log("reconnect successful2!");
            return true;
        }
        else
        {
            Debug.Log("reconnect fail2!");
            return false;
        }
    }

    private void client_MqttMsgDisconnected(object sender, EventArgs e)//连接断开 开启协程唤醒 阻塞中
    {
        Debug.Log("client_MqttMsgDisconnected!!!!!!!!!!!!!!!!!!!!");
        // Only the args are stored; Update notices them and starts the reconnect on the main loop.
        this.disconectMsg = e;
    }

    private void client_MqttMsgPublishReceived(object sender, MqttMsgPublishEventArgs e)
    {
        lock (mqttMsgArgslist)
        {
            // Only queued here; the topic handler runs later from Update.
            mqttMsgArgslist.Add(e);
        }
    }

    void Start()
    {
        // Started by name so that the coroutine can restart itself by the same name.
        StartCoroutine("DelayConnect");
    }

    private IEnumerator DelayConnect()
    {
        yield return new WaitUntil(() => {
            return App.Instance().gmState == GameState.PushConfigFinish;
        });
        App.Instance().gmState = GameState.MqttConnect;
        Debug.Log("ip: " + AppData.Instance().gsIP + " port: " + AppData.Instance().gsPost);
        bool connected = false;
        try
        {
            connected = ConnectServer(AppData.Instance().gsIP, AppData.Instance().gsPost);
        }
        catch (Exception)
        {
            // After an exception connected stays false, so the retry below still runs after the
            // notice.
            Alt.Instance().CloseLoading();
            Alt.Instance().ShowNotic("系统提示", "无法链接到服务器, 请检查网络");
        }
        if (connected == false)
        {
            // Connection attempts retry every 2 seconds until one succeeds; the retry waits for
            // PushConfigFinish, so the state goes back to it.
            App.Instance().gmState = GameState.PushConfigFinish;
            yield return new WaitForSeconds(2);
            StartCoroutine("DelayConnect");
        }
        else
        {
            App.Instance().gmState = GameState.MqttConnectFinish;
        }
    }

    void Update()
    {
        // No message is dispatched and no disconnect is handled before the first connect
        // completes; the states are compared by their order.
        if (App.Instance().gmState < GameState.MqttConnectFinish)
        {
            return;
        }
        lock (mqttMsgArgslist)
        {
            // One message per frame: three queued messages take three frames to dispatch.
            if (mqttMsgArgslist.Count > 0)
            {
                var args = mqttMsgArgslist[0];
                PostMsgs(args);
                mqttMsgArgslist.RemoveAt(0);
            }
        }
        if (disconectMsg != null)
        {
            // Cleared before the coroutine starts, so one disconnect starts one reconnect loop.
            disconectMsg = null;
            StartCoroutine("TestReconnect");
        }
    }

    private IEnumerator TestReconnect()
    {
        // Every retry repeats this step, so the notice or the battle disconnect comes again every
        // 5 seconds until ReConnect succeeds.
        if (App.Instance().gmState == GameState.InBattle)
        {
            BattleManager.Instance().DisConnectBattle();
        }
        else
        {
            Alt.Instance().ShowNotic("系统提示", "网络异常");
        }
        // ReConnect makes a fresh client with both handlers and the topics subscribed so far, and
        // then the player is logged in again.
        if (ReConnect())
        {
            App.Instance().ReLogin();
        }
        else
        {
            yield return new WaitForSeconds(5);
            StartCoroutine("TestReconnect");
        }
    }

    private void PostMsgs(MqttMsgPublishEventArgs e)
    {
        // Messages without a topic are dropped without logging.
        if (e.Topic == null) { return; }
        Debug.Log("topic: " + e.Topic);
        Debug.Log("recive: " + Encoding.UTF8.GetString(e.Message));

        StartCoroutine(delayPostMsgs(e));
    }

    private void ShowErrorNotice(MqttMsgPublishEventArgs e)
    {
        JsonData data = JsonMapper.ToObject(Encoding.UTF8.GetString(e.Message));
        // The reply body is read as JSON, and its Error field is shown as a notice only when it is
        // not empty.
        if ((string)data["Error"] != string.Empty)
        {
			MyFramework.MonoSingleton<Alt>.Instance().ShowNotic("系统提示", (string)data["Error"]);
        }
    }

    private IEnumerator delayPostMsgs(MqttMsgPublishEventArgs e) {
        yield return new WaitUntil(() => {
            return lockQueue == false;
        });
        lockQueue = true;
        try
        {
            if (callback_queue.ContainsKey(e.Topic))
            {
                // A null entry is removed instead of being invoked.
                if (callback_queue[e.Topic] != null)
                {
                    callback_queue[e.Topic].Invoke(e);
                }
                else 
                {
                    callback_queue.Remove(e.Topic);
                }
                //处理这个topic只有一级，直接删除
                //因为只有一级的，服务器已经回复了，如果还不删除，这回等回复。会等到超时
                //不一样的地方，网游里保留了网络恢复后，服务器延后返回，本地处理。
                //我们这里只是需要第一时间通知到本地，没必要保存
                var segments = e.Topic.Split('/');
                // e.g. "a/b/<uuid>" has 3 segments, so its handler is removed after this one
                // message and its error is shown outside battle; "a/b" has 2 and keeps its
                // handler.
                if (segments.Length > 2)//为了保留最后一个父辈级目录
                {
                    if (App.Instance().gmState != GameState.InBattle)
                    {
						ShowErrorNotice(e);
					}
					callback_queue.Remove(e.Topic);
				}
            }
        }
        finally
        {
            // Clearing the flag in finally means a throwing handler does not leave the other
            // waiting coroutines stuck.
            lockQueue = false;
        }
    }
}

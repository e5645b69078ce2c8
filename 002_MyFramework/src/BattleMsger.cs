/*
 * Connects the MQTT battle topics to BattleManager. Once mqantData exists and the game state is
 * InBattle, it subscribes four handlers. Each handler decodes its UTF-8 JSON payload into the
 * matching BattleData type and passes rounds and settlement on to BattleManager. A fight-sync
 * message ends the battle instead. Outgoing fire and exit-room requests go through mqantData.
 */
using static mqant;
using MyFramework;
using System.Collections;
using System.Text;
using uPLibrary.Networking.M2Mqtt.Messages;
using UnityEngine;

public class BattleMsger : MonoSingleton<BattleMsger>, IMsgReceiver, IMsgSender
{
    private BattleMsger() { }
    void Start()
    {
        StartCoroutine("WaitForMqant");
    }
    private IEnumerator WaitForMqant()
    {
        yield return new WaitUntil(() => {
            return Singleton<mqantData>.Instance() != null;
        });
        yield return new WaitUntil(() => {
            return MonoSingleton<App>.Instance().gmState == GameState.InBattle;
        });
        // Runs once per Start, after the state has turned InBattle.
        Singleton<mqantData>.Instance().SubscribeBattleTopic(OnRound, OnFire, OnSettle, OnFightSync);
    }

    void OnFightSync(MqttMsgPublishEventArgs e)
    {
        // The payload is not read; any message on this topic ends the battle.
        MonoSingleton<BattleManager>.Instance().DisConnectBattle();
    }

    void OnSettle(MqttMsgPublishEventArgs e)
    {
        BattleData.OnSettle data = null;
        catHelper.AnalyzeJson(ref data, Encoding.UTF8.GetString(e.Message));
        MonoSingleton<BattleManager>.Instance().OnSettleCallBack(data);
    }
    void OnRound(MqttMsgPublishEventArgs e) {
        BattleData.OnRound data = null;
        catHelper.AnalyzeJson(ref data, Encoding.UTF8.GetString(e.Message));
        MonoSingleton<BattleManager>.Instance().OnRoundCallBack(data);
    }
    void OnFire(MqttMsgPublishEventArgs e)
    {
        BattleData.OnFire data = null;
        catHelper.AnalyzeJson(ref data, Encoding.UTF8.GetString(e.Message));
    }

    public void SendFire(int x,int y) {
        Singleton<mqantData>.Instance().SendFire(x, y);
    }
    public string SendFire(int x, int y, mqantEventHandler callback)
    {
        // Returns the reply topic, which BattleManager uses as the key for its timeout countdown.
        return Singleton<mqantData>.Instance().SendFire(x, y, callback);
    }
    public void ExitRoom()
    {
        Singleton<mqantData>.Instance().SendExitRoom(ExExitRoomCallback);
    }

    // 退出战斗的回调
    private void ExExitRoomCallback(MqttMsgPublishEventArgs e)
    {
        var jd = LitJson.JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(e.Message));
        // An empty Error string means the exit worked; anything else only logs the raw reply.
        if ((string)jd["Error"] == string.Empty)
        {
            MonoSingleton<BattleManager>.Instance().ExExitRoomCallback();
        }
        else
        {
            Debug.Log(System.Text.Encoding.UTF8.GetString(e.Message));
        }
    }
}

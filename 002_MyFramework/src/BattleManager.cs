/*
 * Runs one battle on the client. Once mqantData, the canvas and the UI exist, it copies the stage
 * data from MqttData, builds the map and starts two self-restarting coroutines. BattleUpdate
 * replays the OnRound messages, which BattleMsger delivers through OnRoundCallBack, strictly in
 * Turn_Num order from 1, waiting for each turn before animating it. A final round waits for
 * OnSettleCallBack. OnCatClick sends a fire request and blocks input until a later round reopens
 * it, while ClickDisConnect counts down each unanswered request and ends the battle when one runs
 * out. ReleaseBattle unsubscribes, goes back to the main UI through the loading scene and destroys
 * this component.
 */
using MyFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;
using LitJson;


public class BattleManager : MonoSingleton<BattleManager>, IMsgReceiver, IMsgSender
{
    /// <summary>
    /// Set in InitDataForBattle to the first configured skill whose sid ends with skillID.
    /// </summary>
    public AppData.Skill skillInfo;
    public BattleData.StageInfo battleCreateData;
    public BattleData.OnSettle mSettle;
    public SkillBase curSkill;
    public BattleCanvas battleCanvas;
    public BattleUIManager battleUI;
    public bool smallCatMoveFinish = false;

    /// <summary>
    /// Rounds received so far, keyed by Turn_Num. Filled by the network callback and read by
    /// BattleUpdate.
    /// </summary>
    private Dictionary<int, BattleData.OnRound> onRoundDatas = new Dictionary<int, BattleData.OnRound>();
    public List<BattleData.nodes> listSkillNode = new List<BattleData.nodes>();
    /// <summary>
    /// The turn BattleUpdate waits for next; it is only ever incremented by one.
    /// </summary>
    private int curTurnKey = 1;
    public string skillID = "2";
    /// <summary>
    /// Cleared when a fire request is sent, and set again only by rounds that give this player the
    /// turn.
    /// </summary>
    private bool bCanInput = true;
    /// <summary>
    /// Per fire topic, passes left before the request counts as lost. 10 means waiting; 10000 means
    /// a reply arrived.
    /// </summary>
    private Dictionary<string, int> clickDic = new Dictionary<string, int>();

    public BattleCanvas GetCanvas()
    {
        return battleCanvas;
    }
    void Start()
    {
        StartCoroutine("WaitForMqant");
    }

    private IEnumerator WaitForMqant()
    {
        // All three conditions must hold before setup, because InitDataForBattle and StartBattle
        // use mqant data, battleCanvas and battleUI.
        yield return new WaitUntil(() => 
        {
            return Singleton<mqantData>.Instance() != null;
        });
        Debug.Log("GameSTATE2: " + MonoSingleton<App>.Instance().gmState);
        yield return new WaitUntil(() => 
        {
            return this.battleCanvas != null;
        });
        yield return new WaitUntil(() =>
        {
            return this.battleUI != null;
        });
        Debug.Log("-----------------------WaitForMqant-----------------------");
        InitDataForBattle();
        StartBattle();
    }

    private void InitDataForBattle()
    {
        if (Singleton<MqttData>.Instance().battleCreateData == null)
        {
            Debug.Log("error with battleCreateData");
            return;
        }
        // Resets every per-battle field so a reused instance starts again at turn 1.
        clickDic = new Dictionary<string, int>();
        battleCreateData = Singleton<MqttData>.Instance().battleCreateData;
        mSettle = null;
        curTurnKey = 1;
        smallCatMoveFinish = false;
        onRoundDatas = new Dictionary<int, BattleData.OnRound>();
        foreach (AppData.Skill skill in MonoSingleton<AppData>.Instance().skillsConfig)
        {
            // With skillID "2", any sid ending in "2" matches, and the first such entry in
            // skillsConfig wins.
            if (skill.sid.EndsWith(skillID))
            {
                this.skillInfo = skill;
                break;
            }
        }
    }

    private void StartBattle()
    {
        if (Singleton<MqttData>.Instance().battleCreateData == null)
        {
            Debug.Log("map info is null");
            return;
        }
        battleCanvas.CreateMapEx(Singleton<MqttData>.Instance().battleCreateData);
        StartCoroutine("BattleUpdate");
        StartCoroutine("ClickDisConnect");
    }

    //每隔一秒减去一点，如果减到0，判定失去网络，那么断开连接
    private IEnumerator ClickDisConnect()
    {
        // Each pass takes about 1.1 s. A topic added at 10 with no reply reaches 0 after about ten
        // passes (about 11 s) and ends the battle. A reply sets it to 10000; the next pass makes
        // it 9999, which is above 10, so the entry is removed.
        yield return new WaitForSeconds(1.1f);
        // Keys are copied first because removing entries while enumerating the dictionary throws.
        var topics  = new List<string>(clickDic.Keys);
        for(int i = 0;i < topics.Count;i++)
        {
            clickDic[topics[i]] -= 1;
            Debug.Log("ClickDisConnect in:" + clickDic[topics[i]]);
            if(clickDic[topics[i]] <= 0)
            {
                DisConnectBattle();
                clickDic.Remove(topics[i]);
            }
            else if(clickDic[topics[i]] > 10)
            {
                clickDic.Remove(topics[i]);
            }
        }
        // Restarts itself instead of looping, so it keeps running until the component is
        // destroyed.
        StartCoroutine("ClickDisConnect");
    }

    public void DisConnectBattle()
    {
        // Without battleUI there is no battle screen to end, so it only logs.
        if(battleUI == null)
        {
            Debug.Log("------------DisConnectBattle----------------");
            return;
        }
        // Ending goes through the UI first; the room is left and the battle released only in the
        // callback.
        battleUI.OverBattle(DisConnectCallBack);
    }
    private void DisConnectCallBack(bool b)
    {
        MyFramework.MonoSingleton<BattleMsger>.Instance().ExitRoom();
        ReleaseBattle();
    }
    public void ReleaseBattle()
    {
        curTurnKey = 1;
        //退出房间先
        battleCanvas.QuitRoom();
        MyFramework.Singleton<mqantData>.Instance().UnsubBattleTopics();
        //暂定
        MyFramework.MonoSingleton<App>.Instance().gmState = GameState.OutBattle;
        // The entrance message is sent before the loading scene is loaded.
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.ChangeSceneEntrance, new object[] { SysDefine.Scenes.MainUI });
        SceneManager.LoadScene(SysDefine.Scenes.LoadingScene);
        this.onRoundDatas = new Dictionary<int, BattleData.OnRound>();
        this.mSettle = null;
        // Removes this component after 2 seconds, which also stops its coroutines.
        Destroy(this, 2);
    }

    public void OnSettleCallBack(params object[] paramList)
    {
        this.mSettle = (BattleData.OnSettle)paramList[0];
        Debug.Log("OnSettleCallBack");
    }

    public void OnRoundCallBack(params object[] paramList)
    {
        BattleData.OnRound onRound = (BattleData.OnRound)paramList[0];
        // Dictionary.Add throws if the same Turn_Num arrives twice.
        this.onRoundDatas.Add(onRound.Turn_Num, onRound);
    }

    private IEnumerator BattleUpdate()
    {
        // Blocks until the round for curTurnKey has arrived, even when later rounds are already
        // stored.
        yield return new WaitUntil(() => {
            return this.onRoundDatas.ContainsKey(this.curTurnKey);
        });
        Debug.Log("**************************" + curTurnKey);
        // Is_TimeOut -1 is a real shot; any other value is a turn that ran out with nothing to
        // animate.
        if (onRoundDatas[curTurnKey].Is_TimeOut != -1)
        {
            if (this.onRoundDatas[curTurnKey].Is_Over == 1)
            {
                yield return new WaitUntil(() => {
                    return this.mSettle != null;
                });

                battleCanvas.BigCatSettmentPlay(catHelper.IsWin(mSettle.Winner_User_Id));
                battleUI.ShowSettlement(mSettle);
            }
            else
            {
                // Any value other than 0 or 1 switches no turn, but the turn key still advances.
                switch (this.onRoundDatas[curTurnKey].Is_TimeOut)
                {
                    case 0:
                        RoundSwitch(false);
                        break;
                    case 1:
                        RoundSwitch(true);
                        bCanInput = true;
                        break;
                }
                this.curTurnKey += 1;
                StartCoroutine("BattleUpdate");
            }
        }
        else
        {
            battleUI.StopCountDown();
            battleCanvas.BigCatDaRenAnimationPlay(catHelper.IsAttacker(onRoundDatas[curTurnKey].Fire_User),onRoundDatas[curTurnKey].Is_Over);
            // Gives the attack animation half a second before the hit node lights.
            yield return new WaitForSeconds(0.5f);
            BattleData.OnFire onFireObj = new BattleData.OnFire();
            onFireObj.Pos_X = onRoundDatas[curTurnKey].Pos_X;
            onFireObj.Pos_Y = onRoundDatas[curTurnKey].Pos_Y;
            onFireObj.Turn_Num = onRoundDatas[curTurnKey].Turn_Num;
            battleCanvas.LightNode(onFireObj);
            // Waits until smallCatMoveFinish is set true, then clears it so the next shot waits
            // again.
            yield return new WaitUntil(() =>
            {
                return smallCatMoveFinish;
            });
            smallCatMoveFinish = false;
            if (this.onRoundDatas[curTurnKey].Damage > 0)
            {
                battleUI.SetDamage(onRoundDatas[curTurnKey]);
                // Attacked_User 0 takes the first branch; any other value takes the second.
                if (this.onRoundDatas[curTurnKey].Attacked_User == 0)
                {
                    battleCanvas.AddOneDamage(onRoundDatas[curTurnKey].Damage, true);
                    battleCanvas.BigCatBeiDaAnimationPlay(true, onRoundDatas[curTurnKey].Is_Over);
                    
                }
                else
                {
                    battleCanvas.AddOneDamage(onRoundDatas[curTurnKey].Damage, false);
                    battleCanvas.BigCatBeiDaAnimationPlay(false, onRoundDatas[curTurnKey].Is_Over);
                }
            }
            else
            {
                battleCanvas.ShowMiss();
            }
            if (this.onRoundDatas[curTurnKey].Is_Over == 1)
            {
                yield return new WaitUntil(() => {
                    return this.mSettle != null;
                });


                battleCanvas.BigCatSettmentPlay(catHelper.IsWin(mSettle.Winner_User_Id));
                // Lets the result animation play for 2.5 s before the settlement panel appears.
                yield return new WaitForSeconds(2.5f);
                battleUI.ShowSettlement(mSettle);
            }
            else
            {
                // The next turn goes to the side opposite the shooter. Input reopens only when the
                // shooter was not the IsAttacker side.
                RoundSwitch(!catHelper.IsAttacker(onRoundDatas[curTurnKey].Fire_User));
                battleUI.RestoreCountDown();
                if (!catHelper.IsAttacker(onRoundDatas[curTurnKey].Fire_User))
                {
                    bCanInput = true;
                }
                curTurnKey += 1;
                StartCoroutine("BattleUpdate");
            }
        }
    }
    public GameObject CreateSeeCub()
    {
        return battleCanvas.bCreateSeeCub();
    }
    public void OnCatClick(GameObject go)
    {

        if (!bCanInput)
        {
            return;
        }

        NodeBase dst = go.GetComponent<NodeBase>();
        // SendFire returns the topic the reply will use. The reply callback marks that topic
        // answered, so ClickDisConnect drops it instead of disconnecting.
        string topic =  MonoSingleton<BattleMsger>.Instance().SendFire(
            dst.curNode.Pos_X,
            dst.curNode.Pos_Y,
            delegate(MqttMsgPublishEventArgs e)
            {
                if(clickDic.ContainsKey(e.Topic))
                    clickDic[e.Topic] = 10000;
            });
        // Starts the 10-pass countdown; Add throws if the same topic is still pending.
        clickDic.Add(topic, 10);
        bCanInput = false;
    }

    public List<Vector3> SeePointsCollect(GameObject go)
    {
        Debug.Log("SeePointCollect");
        NodeBase nb = go.GetComponent<NodeBase>();
        // Finds the visible nodes for skill "2" starting from the clicked node.
        return battleCanvas.FindSeeNode(nb.Skill("2"), nb);
    }

    IEnumerator PlayAnimationDaRen(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        if (obj != null)
        {
            obj.GetComponent<NodeBase>().LightNode(false, 1);
        }
    }
    //退出房间的回调
    public void ExExitRoomCallback()
    {
        Debug.Log("Exit Room success");
    }
    private void RoundSwitch(bool isSelf)
    {
        //计时器重置
        if (isSelf)
        {
            // The timer sound plays only when the turn becomes this player's.
            battleCanvas.PlayTimeAudio();
        }
        battleUI.SetCoutDown(isSelf);
        battleUI.ShowSwichRound(isSelf);
    }

    public void SettlementClose()
    {
        ReleaseBattle();
    }

    public void SkillExcuteOver(string mname)
    {
        this.battleUI.RestoreCountDown();
    }
}

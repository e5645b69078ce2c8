/*
 * Connects battle data to the two BattleTip panels, the end-of-battle notice, the round-switch
 * banner and the settlement screen. On Awake it registers itself as BattleManager's battleUI. On
 * Start it fills both panels from MqttData's battleCreateData and starts the countdown of whoever
 * moves first. Later calls route damage to the side that was hit and hand the countdown from one
 * panel to the other.
 */
using DG.Tweening;
using MyFramework;
using System;
using UnityEngine;

public class BattleUIManager : MonoBehaviour, IMsgReceiver
{
    /// <summary>
    /// 战斗信息数据
    /// </summary>
    BattleData.StageInfo stageInfo;

    /// <summary>
    /// 角色信息--左上
    /// </summary>
    public BattleTip battleTipSelf;
    /// <summary>
    /// 角色信息--右上
    /// </summary>
    public BattleTip battleTipEnmy;
    /// <summary>
    /// 结算界面
    /// </summary>
    public Battlement battlement;

    //当前轮数战斗数据
    BattleData.OnRound curBattleData;

    //结束战斗公告
    [SerializeField]
    NoticePanel noticePanel;

    [SerializeField]
    Transform pushTrs;
    [SerializeField]
    GameObject fabSwichRound;

    [SerializeField]
    AudioClip levUp;
    [SerializeField]
    AudioClip victory;
    [SerializeField]
    AudioClip goldfish;

    private void Awake()
    {
        // Done in Awake so that BattleManager holds this UI before Start runs.
        MonoSingleton<BattleManager>.Instance().battleUI = this;
    }

    void Start()
    {
        InitSet();
    }

    private void OnDestroy()
    {
    }

    //结束战斗  
    public void OverBattle(NoticePanel.EventHandler e)
    {
        noticePanel.ShowNotice();
        // The handler is added on every call. NoticePanel raises it with true when its button is
        // clicked.
        noticePanel.excutOver += e;
    }
    /// <summary>
    /// 显示交换轮次
    /// </summary>
    public void ShowSwichRound(bool b)
    {
        GameObject go =  Instantiate(fabSwichRound,pushTrs);
        go.GetComponent<AnimSwichRound>().SetLab(b);
    }

    /// <summary>
    /// 设置掉血数据
    /// </summary>
    /// <param name="round"></param>
    public void SetDamage(BattleData.OnRound round)
    {
        // Attacked_User 1 sends the damage to the enemy panel; any other value sends it to the
        // player's own panel.
        if (round.Attacked_User == 1)
        {
            battleTipEnmy.SetDamage(round.Damage);
        }
        else
        {
            battleTipSelf.SetDamage(round.Damage);
        }
    }

    public void ShowSettlement(BattleData.OnSettle settle)
    {
        battlement.ShowSettlement(settle, victory, levUp, goldfish);
    }

    public void SetCoutDown(bool isSelf)
    {
        // The side losing the turn is stopped and reset first, then the other side's countdown
        // starts. isSelf false gives the enemy the turn.
        if (!isSelf)
        {
            battleTipSelf.OverTimeCountDown();
            battleTipEnmy.StartTimeCountDown();
        }
        else
        {
            battleTipEnmy.OverTimeCountDown();
            battleTipSelf.StartTimeCountDown();
        }
    }

    /// <summary>
    /// 恢复倒计时
    /// </summary>
    public void RestoreCountDown()
    {
        battleTipEnmy.RestoreCountDown();
        battleTipSelf.RestoreCountDown();
    }
    /// <summary>
    /// 停止倒计时
    /// </summary>
    public void StopCountDown()
    {
        battleTipEnmy.StoreCountDown();
        battleTipSelf.StoreCountDown();
    }
    
    //初始化设置
    private void InitSet()
    {
        // Without battle data, both panels keep their defaults and no countdown starts.
        if (Singleton<MqttData>.Instance().battleCreateData == null)
        {
            Debug.Log("battle data is error");
            return;
        }
        battleTipSelf.InitSet(Singleton<MqttData>.Instance().battleCreateData.roleA.Hp, Singleton<MqttData>.Instance().battleCreateData.stage.Countdown_Max, Singleton<MqttData>.Instance().battleCreateData.playerA.Name);
        battleTipEnmy.InitSet(Singleton<MqttData>.Instance().battleCreateData.roleB.Hp, Singleton<MqttData>.Instance().battleCreateData.stage.Countdown_Max, Singleton<MqttData>.Instance().battleCreateData.playerB.Name);
        // A nonzero isFirst means the player moves first.
        if (Singleton<MqttData>.Instance().battleCreateData.isFirst != 0)
        {
            Debug.Log("self start countdown");
            battleTipSelf.StartTimeCountDown();
        }
        else
        {
            Debug.Log("enmy start countdown");
            battleTipEnmy.StartTimeCountDown();
        }
    }

}

/*
 * Property bags for the battle messages, with no logic. StageInfo holds the start of a battle:
 * both players, their roles, who goes first and the stage grid. OnRound is one turn's result,
 * OnSettle the end-of-game result and OnFire a confirmed shot position. BattleMsger fills OnRound,
 * OnSettle and OnFire from UTF-8 JSON through catHelper.AnalyzeJson. BattleManager and Battlement
 * read them.
 */
using System;
using UnityEngine;

public class BattleData
{
    /**
     * 开始数据格式
     * */
    public class StageInfo
    {
        public playerA playerA { get; set; }
        public playerB playerB { get; set; }
        public roleA roleA { get; set; }
        public roleB roleB { get; set; }
        public int isFirst { get; set; }
        public stage stage { get; set; }
    }
    //玩家a数据
    public class playerA
    {
        public string User_Id { get; set; }
        public string Name { get; set; }
        public int Lv { get; set; }
    }
    //玩家b数据，ai也是这个
    public class playerB
    {
        public string User_Id { get; set; }
        public string Name { get; set; }
        public int Lv { get; set; }
    }
    //玩家a角色数据
    public class roleA
    {
        public string Name { get; set; }
        public int Hp { get; set; }
        public int Lv { get; set; }
        public string Pet_Id { get; set; }
        public int Damage { get; set; }
    }
    //玩家b或ai角色数据
    public class roleB
    {
        public string Name { get; set; }
        public int Hp { get; set; }
        public int Lv { get; set; }
        public string Pet_Id { get; set; }
        public int Damage { get; set; }
    }
    //阵地数据
    public class stage
    {
        public int Lv { get; set; }
        public string Name { get; set; }
        public int Max_X { get; set; }
        public int Max_Y { get; set; }
        public double Size { get; set; }
        public double Offer { get; set; }
        public double TopMargin { get; set; }
        public int Damage { get; set; }
        public int Countdown_Max { get; set; }
        public int Hit_Min { get; set; }
        public int FightAnimationAttackCountdown { get; set; }
        public int AnimationStartFightCountdown { get; set; }
        public int StartFightCountdown { get; set; }
        /// <summary>
        /// The grid cells of the stage, one entry per node.
        /// </summary>
        public nodes[] nodes { get; set; }
    }
    //一行
    public class nodes
    {
        public int Pos_X { get; set; }
        public int Pos_Y { get; set; }
        public int Type { get; set; }
        public int Direction_X { get; set; }
        public int Direction_Y { get; set; }
    }
    /**
     * 战斗数据
     * */
    public class OnRound
    {
        /// <summary>
        /// Passed to catHelper.IsAttacker to decide which side fired, and so which side gets the
        /// next turn.
        /// </summary>
        public string Fire_User { get; set; }
        public int Pos_X { get; set; }
        public int Pos_Y { get; set; }
        /// <summary>
        /// BattleManager treats 0 as one side and any other value as the other when it applies
        /// damage and plays the hit animation.
        /// </summary>
        public int Attacked_User { get; set; }
        public int Pathways_Count { get; set; }
        /// <summary>
        /// Above 0 shows damage; 0 or less shows a miss.
        /// </summary>
        public int Damage { get; set; }
        /// <summary>
        /// 1 ends the battle; BattleManager then waits for an OnSettle before showing the result.
        /// </summary>
        public int Is_Over { get; set; }
        /// <summary>
        /// -1 marks a real shot. 0 and 1 mark a turn that ran out: 0 passes the turn to the other
        /// side, 1 gives it to this player.
        /// </summary>
        public int Is_TimeOut { get; set; }
        /// <summary>
        /// Key into BattleManager's round table. Turns are replayed strictly in this order from 1,
        /// so a gap stalls replay, and a repeated number throws on Add.
        /// </summary>
        public int Turn_Num { get; set; }
    }
    /**
    * 结算数据
    * */
    public class OnSettle
    {
        /// <summary>
        /// Can be negative; Battlement adds it to BeforeExp to pick the slider animation.
        /// </summary>
        public int Exp { get; set; }
        public int BeforeLv { get; set; }
        public int BeforeExp { get; set; }
        /// <summary>
        /// Divisor for the slider fraction before the battle.
        /// </summary>
        public int BeforeExpMax { get; set; }
        public int AfterLv { get; set; }
        public int AfterExp { get; set; }
        public int AfterExpMax { get; set; }
        public int Coin { get; set; }
        public int Is_Offline { get; set; }
        public int Is_Exit { get; set; }
        public int Is_Friend { get; set; }
        /// <summary>
        /// Compared through catHelper.IsWin to choose the win or defeat presentation.
        /// </summary>
        public string Winner_User_Id { get; set; }
        public int Turn_Num { get; set; }
        /// <summary>
        /// 1 shows the ad reward button on the settlement panel.
        /// </summary>
        public int Is_AD { get; set; }
    }
    /**
     * 点击火把库存扣除成功
     * */
    public class OnFire
    {
        /// <summary>
        /// BattleManager builds one from an OnRound to light the hit node.
        /// </summary>
        public int Pos_X { get; set; }
        public int Pos_Y { get; set; }
        public int Turn_Num { get; set; }
    }
}

using UnityEngine;

/// <summary>
/// android调用java方法(名字),定义为常量。
/// </summary>
public class AndroidFuncName
{

    /// <summary>
    /// 获取SDK的GameObject
    /// </summary>
    public const string GetUGOName = "GetUGameObject";

    /// <summary>
    /// 初始化
    /// </summary>
    public const string InitName = "Init";

    /// <summary>
    /// 设置调试模式
    /// </summary>
    public const string SetDebugName = "setIsDebug";

    /// <summary>
    /// These strings are Java method names called through the bridge object. They are matched
    /// exactly, case included, and a mismatch shows up only at run time.
    /// </summary>
    public const string ShowNoticeDialog = "ShowNoticeDialog";
    /// <summary>
    /// 登录
    /// </summary>
    public const string LoginName = "Login";

    /// <summary>
    /// 创建冰点云接口
    /// </summary>
    public const string CreateIceCloudName = "createIceCloud";

    /// <summary>
    /// 获取冰点云（用户本地图片）
    /// </summary>
    public const string GetIceCloudName = "getIceCloud";

    /// <summary>
    /// 海外-获取排行榜
    /// </summary>
    public const string GetRankListName = "getRankList";

    /// <summary>
    /// 海外-获取玩家排名
    /// </summary>
    public const string GetUserRankeName = "getUserRanke";

    /// <summary>
    /// 海外-提交玩家分数
    /// </summary>
    public const string CommitUserScoreName = "commitUserScore";
    
    /// <summary>
    /// 充值
    /// </summary>
    public const string PayName = "Pay";

    /// <summary>
    /// 补单
    /// </summary>
    public const string LostOrdersName = "LostOrders";

    /// <summary>
    /// Lower camel case here, unlike Init or Pay, follows the Java method name and must not be
    /// normalised.
    /// </summary>
    public const string RequestRewardName = "requestReward";

    /// <summary>
    /// 获取线上商城
    /// </summary>
    public const string GetMallName = "getMall";

    public const string GetGoodsPropsName = "getGoodsProps";
}

using UnityEngine;

/// <summary>
/// ReceiveMessage 消息分发回掉方法
/// </summary>
public class AndroidCallbackName
{
    /// <summary>
    /// 分发的方法
    /// </summary>
    public const string OrderOnCreate = "orderOnCreate";

    /// <summary>
    /// 支付成功
    /// </summary>
    public const string PaySucceed = "PaySucceed";

    /// <summary>
    /// 支付取消
    /// </summary>
    public const string PayCancel = "PayCancel";

    /// <summary>
    /// 支付失败
    /// </summary>
    public const string PayFailed = "PayFailed";


    /// <summary>
    /// 补单成功(swing)
    /// </summary>
    public const string LostOrderSucceed = "LostOrderSucceed";

    /// <summary>
    /// 补单失败(swing)
    /// </summary>
    public const string LostOrderFailed = "LostOrderFailed";

    /// <summary>
    /// 登录成功
    /// </summary>
    public const string LoginSucceed = "loginSucceed";

    /// <summary>
    /// 登录失败
    /// </summary>
    public const string LoginFailed = "loginFailed";


    /// <summary>
    /// 登录取消
    /// </summary>
    public const string LoginCancel = "loginCancel";


    /// <summary>
    /// 创建冰点云接口成功回掉
    /// </summary>
    public const string CreateIceCloudSucceed = "createIceCloudSucceed";

    /// <summary>
    /// 创建冰点云接口失败回掉
    /// </summary>
    public const string CreateIceCloudFailed = "createIceCloudFailed";

    /// <summary>
    /// 获取冰点云接口成功回掉
    /// </summary>
    public const string GetIceCloudSucceed = "getIceCloudSucceed";

    /// <summary>
    /// 获取冰点云接口失败回掉
    /// </summary>
    public const string GetIceCloudFailed = "getIceCloudFailed";

    /// <summary>
    /// These values must equal the names the plugin reports, character for character. Casing
    /// differs between entries, as in PaySucceed versus loginSucceed, so they cannot be normalised.
    /// Register, bind and notice results do not pass through these names; they arrive as direct
    /// method calls on ICESDKCenter.
    /// </summary>
    public const string GainReward= "gainReward";

    /// <summary>
    /// Closing a reward request has its own name, distinct from failure, so a handler can tell a
    /// dismissal from an error.
    /// </summary>
    public const string RequestRewardClosed = "requestRewardClosed";

    public const string RequestRewardFailed = "requestRewardFailed";

    /// <summary>
    /// 获取商城成功回掉
    /// </summary>
    public const string GetMallSucceed = "getMallSucceed";
    /// <summary>
    /// 获取商城失败回掉
    /// </summary>
    public const string GetMallFailed = "getMallFailed";

    /// <summary>
    /// 获取商品道具成功回掉
    /// </summary>
    public const string GetGoodsPropsSucceed = "getGoodsPropsSucceed";
    /// <summary>
    /// 获取商品道具失败回掉
    /// </summary>
    public const string GetGoodsPropsFailed = "getGoodsPropsFailed";

    // 海外回调

    /// <summary>
    /// 获取排行榜
    /// </summary>
    public const string GetRankListSucceed = "getRankListSucceed";

    /// <summary>
    /// 获取排行榜
    /// </summary>
    public const string GetRankListFailed = "getRankListFailed";

    /// <summary>
    /// 获取玩家排名
    /// </summary>
    public const string GetUserRankeSucceed = "getUserRankeSucceed";

    /// <summary>
    /// 获取玩家排名
    /// </summary>
    public const string GetUserRankeFailed = "getUserRankeFailed";

    /// <summary>
    /// 提交玩家分数
    /// </summary>
    public const string CommitUserScoreSucceed = "commitUserScoreSucceed";

    /// <summary>
    /// 提交玩家分数
    /// </summary>
    public const string CommitUserScoreFailed = "commitUserScoreFailed";

    
}

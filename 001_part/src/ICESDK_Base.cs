using LitJson;
using System.Collections.Generic;
using UnityEngine;

using System;
/// <summary>
/// Declared abstract even though it has no abstract members, so it is only used through a derived
/// class. Each request method is virtual: Init, Pay, SetIsDebug, PageEvent and ShowNiticeDialog
/// have empty bodies, and the rest only store delegates. An override that does the real work must
/// call base or set these fields itself, or its results never reach the caller.
/// </summary>
public abstract class ICESDK_Base {
    /// <summary>
    /// 中心回调处理
    /// </summary>
    ICESDKCenter sdkCenter;
    /// <summary>
    /// 参数
    /// </summary>
    protected ICESDKParameter iceSdkParameter;
    #region 异步回调
    /// <summary>
    /// 普通注册
    /// </summary>
    protected Action OrdinalRegisterSucceed;
    /// <summary>
    /// Each failure delegate here takes two strings, which the *_failed listeners fill with the
    /// first and second '|'-separated pieces of the message.
    /// </summary>
    protected Action<string, string> OrdinalRegisterFailed;

    /// <summary>
    /// Public, unlike the registration pair above, so outside code can also replace or clear it
    /// directly without going through RequestVerifyCode; the same holds for the other public
    /// delegate fields below.
    /// </summary>
    public Action<string> RequestVerifyCodeSucceed;
    public Action<string, string> RequestVerifyCodeFailed;

    /// <summary>
    /// Takes no argument: PhoneRegister_succeed drops the message text and only signals that the
    /// call succeeded.
    /// </summary>
    public Action PhoneRegisterSucceed;
    public Action<string, string> PhoneRegisterFailed;
    /// <summary>
    /// 默认的不显示ui的登录
    /// </summary>
    public Action<UserInfo> NormalLoginSucceedCallback;
    /// <summary>
    /// Before this success delegate runs, NormalLogin_succeed copies userId and userName into
    /// iceSdkParameter, so code inside the delegate already sees the new user there.
    /// </summary>
    public Action<string, string> NormalLoginFailedCallback;
    /// <summary>
    /// 游客登录
    /// </summary>
    public Action<UserInfo> TouristLoginSucceedCallback;
    /// <summary>
    /// Filled the same way as the normal login pair; the tourist success listener also updates
    /// iceSdkParameter before calling out.
    /// </summary>
    public Action<string, string>  TouristLoginFailedCallback;
    /// <summary>
    /// 某台服务器唯一的游客账号
    /// </summary>
    public Action<UserInfo> UniqueTouristLoginSucceedCallback;
    /// <summary>
    /// The unique-tourist, WeChat and QQ login pairs follow the same order as normal login: parse
    /// UserInfo, store id and name in iceSdkParameter, then call the delegate.
    /// </summary>
    public Action<string, string> UniqueTouristLoginFailedCallback;

    public Action<UserInfo> WechatLoginSucceedCallback;
    public Action<string, string> WechatLoginFailedCallback;

    public Action<UserInfo> QQLoginSucceedCallback;
    public Action<string, string> QQLoginFailedCallback;
    /// <summary>
    /// 修改用户信息
    /// </summary>
    public Action ModifyUserInfoSucceedCallback;
    /// <summary>
    /// ModifyUserInfo_succeed ignores its message and calls this delegate with no data, so the
    /// caller learns only that the change was accepted.
    /// </summary>
    public Action<string, string> ModifyUserInfoFailedCallback;

    public Action ModifyPasSucceedCallback;
    public Action<string, string> ModifyPasFailedCallback;

    /// <summary>
    /// BindPhone_succeed parses its message as UserInfo before calling this no-argument delegate,
    /// so the success message must still be valid JSON or the call throws before the delegate runs.
    /// </summary>
    public Action BindPhoneSucceedCallback;
    public Action<string, string> BindPhoneFailedCallback;

    /// <summary>
    /// Same rule as the phone binding pair: the success message is parsed as UserInfo first, so it
    /// has to be valid JSON.
    /// </summary>
    public Action BindEmailSucceedCallback;
    public Action<string, string> BindEmailFailedCallback;

    public Action ResetPhoneSucceedCallback;
    public Action<string, string> ResetPhoneFailedCallback;

    public Action ResetEmailSucceedCallback;
    public Action<string, string> ResetEmailFailedCallback;

    /// <summary>
    /// The three nickname delegates are written only by ModifyNickname, which assigns all of them
    /// every time, so passing null there clears an earlier handler.
    /// </summary>
    protected Action modifyNicknameSucceedCallback;
    protected Action<string, string> modifyNicknameFailedCallback;
    protected Action modifyNicknameCancelCallback;

    /// <summary>
    /// DoBind stores these three unconditionally as well; the cancel delegate takes no arguments
    /// and DoBind_cancel ignores the message.
    /// </summary>
    protected Action DoBindSucceedCallback;
    protected Action<string, string> DoBindFailedCallback;
    protected Action DoBindCancelCallback;
    /// <summary>
    /// 支付宝支付
    /// </summary>
    protected Action<string> PayByAlipayOrderCreatedCallback;
    /// <summary>
    /// PayByAlipay stores the order-created delegate both in the Alipay-specific field and in
    /// OrderOnCreateCallback; this one receives the raw success message unchanged.
    /// </summary>
    protected Action<string> PayByAlipaySucceedCallback;
    protected Action<string, string> PayByAlipayFailedCallback;

    /// <summary>
    /// 微信支付
    /// </summary>
    public Action<string> PayByWechatOrderCreatedCallback;
    /// <summary>
    /// Public WeChat payment delegates, assigned by PayByWechat; each success or order-created
    /// listener hands on the message text as is.
    /// </summary>
    public Action<string> PayByWechatSucceedCallback;
    public Action<string, string> PayByWechatFailedCallback;
    /// <summary>
    /// 查询道具是否支付
    /// </summary>
    protected Action<string,string> QueryPaidFailedCallback;
    /// <summary>
    /// QueryPaidSucceed builds the OrderInfo for this delegate field by field from the JSON, rather
    /// than by mapping the whole message onto the type.
    /// </summary>
    protected Action<OrderInfo> QueryPaidSucceedCallback;

    /// <summary>
    /// 获取榜单范围排名 某些平台返回
    /// </summary>
    public Action<List<RankListInfo>> GetUserRangeRankSucceedCallback;
    /// <summary>
    /// GetUserRangeRank assigns this pair unconditionally, while GetRankList keeps the previous
    /// delegate when given null; the two differ even though both deliver a RankListInfo list.
    /// </summary>
    public Action<string, string> GetUserRangeRankFailedCallback;

    /// <summary>
    /// 检测奖励
    /// </summary>
    protected Action<List<PropInfo>> CheckNewRewardSucceedCallback;
    /// <summary>
    /// CheckNewReward and RequestReward deliver the same List&lt;PropInfo&gt; shape, parsed from a
    /// bare JSON array.
    /// </summary>
    protected Action<string, string> CheckNewRewardFailedCallback;
    /// <summary>
    /// This cancel delegate takes no arguments, whereas RequestRewardCancelCallback receives the
    /// fixed pair "-1", "cancel".
    /// </summary>
    protected Action CheckNewRewardCancelCallback;

    /// <summary>
    /// Receives the list unwrapped from a JSON object with a "rewards" key, through the private
    /// Rewards helper class.
    /// </summary>
    protected Action<List<RewardInfo>> RequestRewardListSucceedCallback;
    protected Action<string, string> RequestRewardListFailedCallback;


    /// <summary>
    /// Receives the list unwrapped from a "props" key through RewardProps, unlike the bare-array
    /// reward listeners.
    /// </summary>
    protected Action<List<PropInfo>> GainRewardSucceedCallback;
    protected Action<string, string> GainRewardFailedCallback;


    /// <summary>
    /// Shares the Rewards wrapper with RequestRewardList, so its success message must carry the
    /// same "rewards" key.
    /// </summary>
    protected Action<List<RewardInfo>> CheckNewRewardNoViewSucceedCallback;
    protected Action<string, string> CheckNewRewardNoViewFailedCallback;

    /// <summary>
    /// 查询小图标
    /// </summary>
    protected Action<QuertAlmanacInfo> QueryAlmanacSucceedCallback;
    /// <summary>
    /// Receives the whole message mapped onto QuertAlmanacInfo, with no wrapper object.
    /// </summary>
    protected Action<string, string> QueryAlmanacFailedCallback;

    /// <summary>
    /// Filled from the "goods" key of the success message via the Goods helper class.
    /// </summary>
    protected Action<List<ProductInfo>> GetGoodsSucceedCallback;

    protected Action<string, string> GetGoodsFailedCallback;

    /// <summary>
    /// Gets the success message as the server time string, without any parsing.
    /// </summary>
    protected Action<string> GetServerTimeSucceedCallback;

    protected Action<string, string> GetServerTimeFailedCallback;

    /// <summary>
    /// The with-view gift exchange parses a bare JSON array, while the NoView variant below unwraps
    /// a "gifts" key through the Gifts class.
    /// </summary>
    protected Action<List<PropInfo>> GiftExchangeSucceedCallback;
    protected Action<string, string> GiftExchangeFailedCallback;
    protected Action GiftExchangeCancelCallback;
    protected Action<List<PropInfo>> GiftExchangeNoViewSucceedCallback;
    protected Action<string, string> GiftExchangeNoViewFailedCallback;

    /// <summary>
    /// Receives the list taken from the "notices" key of the message via the Notices helper class.
    /// </summary>
    protected Action<List<DialogInfo>> ShowNiticeDialogNoViewSucceed;
    protected Action<string, string> ShowNiticeDialogNoViewFailed;

    /// <summary>
    /// Written by both PayByAlipay and PayByWechat, so it holds the order-created delegate of
    /// whichever payment method was started last.
    /// </summary>
    protected Action<string> OrderOnCreateCallback;


    /// <summary>
    /// Set by Login only for non-null arguments. Unlike the specific login listeners,
    /// SDKLoginListener_succeed does not copy the user into iceSdkParameter.
    /// </summary>
    protected Action<UserInfo> LoginSucceedCallback;
    protected Action<string, string> LoginFailedCallback;
    protected Action LoginCancelCallback;

    /// <summary>
    /// Written only by CreateIceCloud, and only when the caller passes a non-null delegate.
    /// </summary>
    protected Action<string> CreateIceCloudSucceedCallback;
    protected Action<string, string> CreateIceCloudFaildCallback;

    /// <summary>
    /// The success delegate takes two strings because SDKgetIceCloudListener_succeed splits its
    /// message on '|' just as failure listeners do.
    /// </summary>
    protected Action<string, string> GetIceCloudSucceedCallback;
    protected Action<string, string> GetIceCloudFailedCallback;

    /// <summary>
    /// The rank list, user rank and score delegates below are all kept across calls when a later
    /// request passes null for them.
    /// </summary>
    protected Action<List<RankListInfo>> GetRankListSucceedCallback;
    protected Action<string, string> GetRankListFailedCallback;

    protected Action<RankListInfo> GetUserRankeSucceedCallback;
    protected Action<string, string> GetUserRankeFailedCallback;

    /// <summary>
    /// Takes no data: SDKCommitUserScoreListener_succeed ignores its message.
    /// </summary>
    protected Action CommitUserScoreSucceedCallback;
    protected Action<string, string> CommitUserScoreFailedCallback;

    protected Action<string, string> PaySucceedCallback;
    protected Action<string, string> PayFailedCallback;
    protected Action<string, string> PayCancelCallback;

    /// <summary>
    /// QueryOrders fills these; QueryOrdersSucceed maps the success message onto a plain JSON array
    /// of strings.
    /// </summary>
    protected Action<List<string>> LostOrdersSucceedCallback;
    protected Action<string, string> LostOrdersFailedCallback;

    /// <summary>
    /// The RequestReward trio is replaced only by non-null arguments; its cancel delegate uses the
    /// two-string failure shape.
    /// </summary>
    protected Action<List<PropInfo>> RequestRewardSucceedCallback;
    protected Action<string, string> RequestRewardFailedCallback;
    protected Action<string, string> RequestRewardCancelCallback;

    /// <summary>
    /// Fed from the "malllist" key through the MaillInfos helper class.
    /// </summary>
    protected Action<List<MallInfo>> GetMallSucceedCallback;
    protected Action<string, string> GetMallFailedCallback;

    /// <summary>
    /// GetGoodsProps keeps previous delegates when given null; the success listener parses a bare
    /// JSON array of PropInfo.
    /// </summary>
    protected Action<List<PropInfo>> GetGoodsPropsSucceedCallback;
    protected Action<string, string> GetGoodsPropsFailedCallback;
    #endregion

    #region 构造
    /// <summary>
    /// The parameter object is taken from the center once, here; the login listeners later write
    /// user fields into iceSdkParameter. A null iceSdkCenter throws NullReferenceException on the
    /// property access below.
    /// </summary>
    public ICESDK_Base(ICESDKCenter iceSdkCenter) {
        this.sdkCenter = iceSdkCenter;
        this.iceSdkParameter = iceSdkCenter.ICESDKParameter;
    }
    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Init(string client_id, string client_secret, string Channel, string WXappid = null,
        string WXappsecret = null, string QQappid = null, string QQappsecret = null,bool isNet = false) {
    }

    /// <summary>
    /// Only non-null arguments replace the stored delegates. For example, Login(true, a, b, c)
    /// followed by Login(true, d, null, null) leaves failure and cancel routed to b and c from the
    /// first call, while success goes to d.
    /// </summary>
    public virtual void Login(bool showUI, Action<UserInfo> SucceedCallback, Action<string, string> FailedCallback, Action CancelCallback) {
        if (SucceedCallback != null) {
            this.LoginSucceedCallback = SucceedCallback;
        }
        if (FailedCallback != null) {
            this.LoginFailedCallback = FailedCallback;
        }
        if (CancelCallback != null) {
            this.LoginCancelCallback = CancelCallback;
        }
    }
    /// <summary>
    /// 普通注册
    /// </summary>
    /// <param name="account"></param>
    /// <param name="pas"></param>
    /// <param name="email"></param>
    public virtual void OrdinalRegister(string account, string pas, string email, Action succeedCallback, Action<string, string> failedCallback) {
        // Both fields are assigned unconditionally, so passing null clears any earlier handler;
        // the account, password and email are not used in this base body.
        OrdinalRegisterSucceed = succeedCallback;
        OrdinalRegisterFailed = failedCallback;
    }
    /// <summary>
    /// 获取验证码
    /// </summary>
    /// <param name="number"></param>
    public virtual void RequestVerifyCode(string countryCode, string number, Action<string> succeedCallback, Action<string, string> failedCallback) {
        // Overwritten on every call; the success delegate later receives the raw message text
        // unchanged.
        this.RequestVerifyCodeSucceed = succeedCallback;
        this.RequestVerifyCodeFailed = failedCallback;
    }
    /// <summary>
    /// 手机注册
    /// </summary>
    /// <param name="phone"></param>
    /// <param name="pas"></param>
    public virtual void PhoneRegister(string phone, string pas, Action succeedCallback, Action<string, string> failedCallback) {
        this.PhoneRegisterSucceed = succeedCallback;
        this.PhoneRegisterFailed = failedCallback;
    }
    /// <summary>
    /// 普通登录
    /// </summary>
    /// <param name="account"></param>
    /// <param name="pas"></param>
    public virtual void NormalLogin(string account, string pas, Action<UserInfo> succeedCallback, Action<string, string> failedCallback) {
        // The base body does not use the account or password; it only arms the delegates that
        // NormalLogin_succeed and NormalLogin_failed call.
        this.NormalLoginSucceedCallback = succeedCallback;
        this.NormalLoginFailedCallback = failedCallback;
    }
    /// <summary>
    /// 游客登录
    /// </summary>
    public virtual void TouristLogin(Action<UserInfo> succeedCallback, Action<string, string> failedCallback) {
        // Overwrites both tourist delegates; a null argument leaves the listener with nothing to
        // call.
        this.TouristLoginSucceedCallback = succeedCallback;
        this.TouristLoginFailedCallback = failedCallback;
    }
    /// <summary>
    /// 某台服务器唯一的游客账号
    /// </summary>
    public virtual void UniqueTouristLogin(Action<UserInfo> succeedCallback, Action<string, string> failedCallback) {
        this.UniqueTouristLoginSucceedCallback = succeedCallback;
        this.UniqueTouristLoginFailedCallback = failedCallback;
    }
    /// <summary>
    /// 微信登录
    /// </summary>
    public virtual void WechatLogin(Action<UserInfo> succeedCallback, Action<string, string> failedCallback) {
        this.WechatLoginSucceedCallback = succeedCallback;
        this.WechatLoginFailedCallback = failedCallback;
    }
    /// <summary>
    /// qq登录
    /// </summary>
    public virtual void QQLogin(Action<UserInfo> succeedCallback, Action<string, string> failedCallback) {
        this.QQLoginSucceedCallback = succeedCallback;
        this.QQLoginFailedCallback = failedCallback;
    }
    /// <summary>
    /// 修改用户信息
    /// </summary>
    /// <param name="nickname"></param>
    /// <param name="description"></param>
    /// <param name="phone"></param>
    /// <param name="mail"></param>
    public virtual void ModifyUserInfo(string nickname, string description, string phone, string mail, Action succeedCallback, Action<string, string> failedCallback) {
        // The four profile values are not used here; only the delegates are recorded for
        // ModifyUserInfo_succeed and _failed.
        this.ModifyUserInfoSucceedCallback = succeedCallback;
        this.ModifyUserInfoFailedCallback = failedCallback;
    }
    /// <summary>
    /// 修改密码
    /// </summary>
    /// <param name="oldPass"></param>
    /// <param name="newPass"></param>
    public virtual void ModifyPas(string oldPass, string newPass, Action succeedCallback, Action<string, string> failedCallback) {
        this.ModifyPasSucceedCallback = succeedCallback;
        this.ModifyPasFailedCallback = failedCallback;
    }
    /// <summary>
    /// 绑定手机
    /// </summary>
    /// <param name="phone"></param>
    /// <param name="pas"></param>
    public virtual void BindPhone(string phone, string pas, Action succeedCallback, Action<string, string> failedCallback) {
        this.BindPhoneSucceedCallback = succeedCallback;
        this.BindPhoneFailedCallback = failedCallback;
    }
    /// <summary>
    /// 绑定邮箱
    /// </summary>
    /// <param name="email"></param>
    /// <param name="pas"></param>
    public virtual void BindEmail(string email, string pas, Action succeedCallback, Action<string, string> failedCallback) {
        this.BindEmailSucceedCallback = succeedCallback;
        this.BindEmailFailedCallback = failedCallback;
    }
    /// <summary>
    /// 重置绑定的手机
    /// </summary>
    /// <param name="phone"></param>
    /// <param name="pas"></param>
    public virtual void ResetPhone(string phone, string pas, Action succeedCallback, Action<string, string> failedCallback) {
        this.ResetPhoneSucceedCallback = succeedCallback;
        this.ResetPhoneFailedCallback = failedCallback;
    }
    /// <summary>
    /// 重置绑定到的邮箱
    /// </summary>
    /// <param name="email"></param>
    public virtual void ResetEmail(string email, Action succeedCallback, Action<string, string> failedCallback) {
        this.ResetEmailSucceedCallback = succeedCallback;
        this.ResetEmailFailedCallback = failedCallback;
    }
    /// <summary>
    /// 修改昵称
    /// </summary>
    public virtual void ModifyNickname(Action SucceedCallback, Action<string, string> FailedCallback, Action CancelCallback) {
        // All three are assigned even when null, unlike Login, which keeps existing delegates for
        // null arguments.
        this.modifyNicknameSucceedCallback = SucceedCallback;
        this.modifyNicknameFailedCallback = FailedCallback;
        this.modifyNicknameCancelCallback = CancelCallback;
    }
    /// <summary>
    /// 账号绑定
    /// </summary>
    public virtual void DoBind(Action SucceedCallback, Action<string, string> FailedCallback, Action CancelCallback) {
        this.DoBindSucceedCallback = SucceedCallback;
        this.DoBindFailedCallback = FailedCallback;
        this.DoBindCancelCallback = CancelCallback;
    }

    /// <summary>
    /// 支付
    /// </summary>
    public virtual void Pay(string productId, string productName, string productInfo, string productPrice, Action<string, string> SucceedCallback, Action<string, string> FailedCallback, Action<string, string> CancelCallback) {

    }
    /// <summary>
    /// 支付宝支付
    /// </summary>
    /// <param name="propId"></param>
    /// <param name="OrderCreatedCallback"></param>
    /// <param name="SucceedCallback"></param>
    /// <param name="AlipayFailedCallback"></param>
    public virtual void PayByAlipay(string propId, Action<string> OrderCreatedCallback, Action<string> SucceedCallback, Action<string, string> AlipayFailedCallback) {
        // The same delegate goes into both fields; PayByAlipayOrderCreated reads only the
        // Alipay-specific one.
        this.PayByAlipayOrderCreatedCallback = OrderCreatedCallback;
        this.OrderOnCreateCallback = OrderCreatedCallback;
        this.PayByAlipaySucceedCallback = SucceedCallback;
        this.PayByAlipayFailedCallback = AlipayFailedCallback;
    }
    /// <summary>
    /// 微信支付
    /// </summary>
    /// <param name="propId"></param>
    /// <param name="OrderCreatedCallback"></param>
    /// <param name="SucceedCallback"></param>
    /// <param name="WechatFailedCallback"></param>
    public virtual void PayByWechat(string propId, Action<string> OrderCreatedCallback, Action<string> SucceedCallback, Action<string, string> WechatFailedCallback) {
        this.PayByWechatOrderCreatedCallback = OrderCreatedCallback;
        // This also replaces the value PayByAlipay stored, so after PayByAlipay and then
        // PayByWechat, OrderOnCreateCallback holds the WeChat delegate.
        this.OrderOnCreateCallback = OrderCreatedCallback;
        this.PayByWechatSucceedCallback = SucceedCallback;
        this.PayByWechatFailedCallback = WechatFailedCallback;
    }
    /// <summary>
    /// 查看道具是否已经购买
    /// </summary>
    public virtual void QueryPaid(string orderId, Action<OrderInfo> SucceedCallback, Action<string, string> FailedCallback) {
        // The orderId is not used in the base body; QueryPaidSucceed later builds the OrderInfo
        // passed to this delegate.
        this.QueryPaidSucceedCallback = SucceedCallback;
        this.QueryPaidFailedCallback = FailedCallback;
    }
    /// <summary>
    /// 查看订单补发
    /// </summary>
    public virtual void QueryOrders(Action<List<string>> SucceedCallback, Action<string, string> FailedCallback) {
        // Null arguments keep the delegates from an earlier QueryOrders call in place.
        if (SucceedCallback != null) {
            this.LostOrdersSucceedCallback = SucceedCallback;
        }
        if (FailedCallback != null) {
            this.LostOrdersFailedCallback = FailedCallback;
        }
    }
    /// <summary>
    /// 创建存档
    /// </summary>
    /// <param name="data_packet"></param>
    public virtual void CreateIceCloud(string data_packet,
        Action<string> SucceedCallback, Action<string, string> FailedCallback) {
        // The data packet is not used in the base body; only non-null delegates are recorded.
        if (SucceedCallback != null) {
            this.CreateIceCloudSucceedCallback = SucceedCallback;
        }
        if (FailedCallback != null) {
            this.CreateIceCloudFaildCallback = FailedCallback;
        }
    }
    /// <summary>
    /// 获取存档
    /// </summary>
    public virtual void GetIceCloud(Action<string, string> SucceedCallback, Action<string, string> FailedCallback) {
        // Same null-keeping rule as CreateIceCloud; the success delegate receives two
        // '|'-separated strings.
        if (SucceedCallback != null) {
            this.GetIceCloudSucceedCallback = SucceedCallback;
        }
        if (FailedCallback != null) {
            this.GetIceCloudFailedCallback = FailedCallback;
        }
    }
    /// <summary>
    /// 获取榜单
    /// </summary>
    /// <param name="Gtid"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    public virtual void GetRankList(string Gtid, int start, int end, Action<List<RankListInfo>> SucceedCallback, Action<string, string> FailedCallback) {
        // Gtid, start and end are neither checked nor used here; delegates are replaced only when
        // non-null.
        if (SucceedCallback != null) {
            this.GetRankListSucceedCallback = SucceedCallback;
        }
        if (FailedCallback != null) {
            this.GetRankListFailedCallback = FailedCallback;
        }
    }
    /// <summary>
    /// 获取玩家榜单排名
    /// </summary>
    /// <param name="gtid"></param>
    public virtual void GetUserRanke(string gtid, Action<RankListInfo> SucceedCallback, Action<string, string> FailedCallback) {
        // Null-keeping, like GetRankList; the success delegate gets a single RankListInfo mapped
        // from the whole message.
        if (SucceedCallback != null) {
            this.GetUserRankeSucceedCallback = SucceedCallback;
        }
        if (FailedCallback != null) {
            this.GetUserRankeFailedCallback = FailedCallback;
        }
    }
    /// <summary>
    /// 上传用户分数
    /// </summary>
    /// <param name="Gtid"></param>
    /// <param name="score"></param>
    public virtual void CommitUserScore(string Gtid, float score, Action SucceedCallback, Action<string, string> FailedCallback) {
        // The score is not used in the base body; a non-null delegate replaces the stored one.
        if (SucceedCallback != null) {
            this.CommitUserScoreSucceedCallback = SucceedCallback;
        }
        if (FailedCallback != null) {
            this.CommitUserScoreFailedCallback = FailedCallback;
        }
    }

    public virtual void GetUserRangeRank(string gtid, int preRank, int nextRank, Action<List<RankListInfo>> SucceedCallback, Action<string, string> FailedCallback) {
        // Both assignments are unconditional, unlike the neighbouring rank methods, so a null
        // argument clears the handler.
        this.GetUserRangeRankSucceedCallback = SucceedCallback;
        this.GetUserRangeRankFailedCallback = FailedCallback;
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public virtual void RequestReward(Action<List<PropInfo>> SucceedCallback, Action<string, string> FailedCallback, Action<string, string> CancelCallback) {
        // Each of the three delegates is replaced only when its argument is non-null.
        if (SucceedCallback != null) {
            this.RequestRewardSucceedCallback = SucceedCallback;
        }
        if (FailedCallback != null) {
            this.RequestRewardFailedCallback = FailedCallback;
        }
        if (CancelCallback != null) {
            this.RequestRewardCancelCallback = CancelCallback;
        }
    }
    /// <summary>
    /// 检测新的奖励
    /// </summary>
    public virtual void CheckNewReward(Action<List<PropInfo>> SucceedCallback, Action<string, string> FailedCallback, Action CancelCallback) {
        // All three delegates are assigned even when null.
        this.CheckNewRewardSucceedCallback = SucceedCallback;
        this.CheckNewRewardFailedCallback = FailedCallback;
        this.CheckNewRewardCancelCallback = CancelCallback;
    }
    /// <summary>
    /// 请求奖励列表
    /// </summary>
    public virtual void RequestRewardList(Action<List<RewardInfo>> succeedCallback, Action<string, string> failedCallback) {
        this.RequestRewardListSucceedCallback = succeedCallback;
        this.RequestRewardListFailedCallback = failedCallback;
    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="rewardId"></param>
    public virtual void GainReward(string rewardId, Action<List<PropInfo>> succeedCallback, Action<string, string> failedCallback) {
        this.GainRewardSucceedCallback = succeedCallback;
        this.GainRewardFailedCallback = failedCallback;
    }
    /// <summary>
    /// 实时检查新的奖励(无界面)
    /// </summary>
    /// <param name="isChange">检查奖励期间 是否允许玩家切换账号 true:允许</param>
    public virtual void CheckNewRewardNoView(bool isChange, Action<List<RewardInfo>> succeedCallback, Action<string, string> failedCallback) {
        // The isChange flag is not used in the base body; only the delegates are recorded.
        this.CheckNewRewardNoViewSucceedCallback = succeedCallback;
        this.CheckNewRewardNoViewFailedCallback = failedCallback;
    }
    /// <summary>
    /// 查询小图标
    /// </summary>
    /// <param name="data">json数据 json数据格式如下：
    /// {"actids":"","versionid":"","gameinfo":"",'channelid':"",'apptype':"",'entry':"", "serID":"" ,"userID":""}
    /// versionid和gameinfo可以为空，其余不允许为空
    /// </param>
    public virtual void QueryAlmanac(string data, Action<QuertAlmanacInfo> succeedCallback, Action<string, string> failedCallback) {
        // The data string is not parsed or checked here, so the field rules in the summary above
        // are not enforced by this base method.
        this.QueryAlmanacSucceedCallback = succeedCallback;
        this.QueryAlmanacFailedCallback = failedCallback;
    }
    /// <summary>
    /// 获取商城信息
    /// </summary>
    public virtual void GetMall(Action<List<MallInfo>> SucceedCallback, Action<string, string> FailedCallback) {
        // Null-keeping assignment, as with the other mall and rank requests.
        if (SucceedCallback != null) {
            this.GetMallSucceedCallback = SucceedCallback;
        }
        if (FailedCallback != null) {
            this.GetMallFailedCallback = FailedCallback;
        }
    }
    /// <summary>
    /// 获取商城信息
    /// </summary>
    /// <param name="code_shop"></param>
    public virtual void GetGoods(string code_shop, Action<List<ProductInfo>> SucceedCallback, Action<string, string> FailedCallback) {
        // The shop code is not used here; both delegates are overwritten, including with null.
        this.GetGoodsSucceedCallback = SucceedCallback;
        this.GetGoodsFailedCallback = FailedCallback;
    }
    /// <summary>
    /// 获取道具信息
    /// </summary>
    /// <param name="productId"></param>
    public virtual void GetGoodsProps(string productId, Action<List<PropInfo>> SucceedCallback, Action<string, string> FailedCallback) {
        // Only non-null delegates replace the stored ones.
        if (SucceedCallback != null) {
            this.GetGoodsPropsSucceedCallback = SucceedCallback;
        }
        if (FailedCallback != null) {
            this.GetGoodsPropsFailedCallback = FailedCallback;
        }
    }
    /// <summary>
    /// 设置是否debug模式
    /// </summary>
    /// <param name="isDebug"></param>
    public virtual void SetIsDebug(bool isDebug) {

    }
    public virtual void GetServerTime(Action<string> SucceedCallback, Action<string, string> FailedCallback) {
        // Overwritten on every call; GetServerTime_succeed passes the message through unchanged.
        this.GetServerTimeSucceedCallback = SucceedCallback;
        this.GetServerTimeFailedCallback = FailedCallback;
    }
    /// <summary>
    /// 页面事件
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="eventName"></param>
    public virtual void PageEvent(string eventId, string eventName) {
    }

    public virtual void GiftExchange(Action<List<PropInfo>> SucceedCallback, Action<string, string> FailedCallback, Action CancelCallback) {
        // All three gift exchange delegates are replaced unconditionally.
        this.GiftExchangeSucceedCallback = SucceedCallback;
        this.GiftExchangeFailedCallback = FailedCallback;
        this.GiftExchangeCancelCallback = CancelCallback;
    }

    public virtual void GiftExchangeNoView(string giftCode, Action<List<PropInfo>> SucceedCallback, Action<string, string> FailedCallback) {
        // The gift code is not used in the base body; the NoView listeners later unwrap the
        // "gifts" key.
        GiftExchangeNoViewSucceedCallback = SucceedCallback;
        GiftExchangeNoViewFailedCallback = FailedCallback;
    }

    public virtual void ShowNiticeDialog(bool IsViolenceShow) {

    }
    public virtual void ShowNiticeDialogNoView(bool IsViolenceShow, Action<List<DialogInfo>> succeedCallback, Action<string, string> failedCallback) {
        // IsViolenceShow is not used here; only the NoView notice delegates are recorded.
        ShowNiticeDialogNoViewSucceed = succeedCallback;
        ShowNiticeDialogNoViewFailed = failedCallback;
    }
    #region 内部回调
    public void SDKLoginListener_succeed(string msg) {
        // The message is parsed before the null check, so malformed JSON throws even when no
        // success delegate is set.
        UserInfo tInfo = JsonMapper.ToObject<UserInfo>(msg);
        if (this.LoginSucceedCallback != null) {
            this.LoginSucceedCallback(tInfo);
        }
    }
    public void SDKLoginListener_failed(string msg) {
        // Splits "code|text" into its pieces: for example, "1001|wrong password" calls the
        // delegate with ("1001", "wrong password"). A message without '|' yields one element and
        // infos[1] throws IndexOutOfRangeException, and a null message throws
        // NullReferenceException.
        string[] infos = msg.Split(new char[] { '|' });
        if (this.LoginFailedCallback != null) {
            this.LoginFailedCallback(infos[0], infos[1]);
        }
    }
    public void SDKLoginListener_cancel(string msg) {
        // The message content is ignored; only the fact of cancellation is forwarded.
        if (this.LoginCancelCallback != null) {
            this.LoginCancelCallback();
        }
    }
    //OrdinalRegister
    public void OrdinalRegister_succeed(string msg) {
        if (OrdinalRegisterSucceed != null) {
            OrdinalRegisterSucceed();
        }
    }
    public void OrdinalRegister_failed(string msg) {
        // Same split rule as the login failure: pieces after the second one are dropped, so
        // "3|a|b" gives ("3", "a").
        string[] infos = msg.Split(new char[] { '|' });
        if (OrdinalRegisterFailed != null) {
            OrdinalRegisterFailed(infos[0], infos[1]);
        }
    }
    //RequestVerifyCode
    public void RequestVerifyCode_succeed(string msg) {
        if (RequestVerifyCodeSucceed != null) {
            // Hands on the whole message text, without splitting.
            RequestVerifyCodeSucceed(msg);
        }
    }
    public void RequestVerifyCode_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (RequestVerifyCodeFailed != null) {
            RequestVerifyCodeFailed(infos[0], infos[1]);
        }
    }
    //PhoneRegister
    public void PhoneRegister_succeed(string msg) {
        if (PhoneRegisterSucceed != null) {
            PhoneRegisterSucceed();
        }
    }
    public void PhoneRegister_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (PhoneRegisterFailed != null) {
            PhoneRegisterFailed(infos[0], infos[1]);
        }
    }
    //NormalLogin
    public void NormalLogin_succeed(string msg) {
        UserInfo tInfo = JsonMapper.ToObject<UserInfo>(msg);
        // iceSdkParameter is updated before the delegate is called, so the delegate and any code
        // it triggers see the logged-in user's id and name.
        iceSdkParameter.UserId = tInfo.userId;
        iceSdkParameter.UserName = tInfo.userName;
        if (NormalLoginSucceedCallback != null) {
            NormalLoginSucceedCallback(tInfo);
        }
    }
    public void NormalLogin_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (NormalLoginFailedCallback != null) {
            NormalLoginFailedCallback(infos[0], infos[1]);
        }
    }
    //tourist登录
    public void TouristLogin_succeed(string msg) {
        // Same three steps as NormalLogin_succeed: parse, store id and name in iceSdkParameter,
        // then notify the tourist delegate.
        UserInfo tInfo = JsonMapper.ToObject<UserInfo>(msg);
        iceSdkParameter.UserId = tInfo.userId;
        iceSdkParameter.UserName = tInfo.userName;
        if (TouristLoginSucceedCallback != null) {
            TouristLoginSucceedCallback(tInfo);
        }
    }
    public void TouristLogin_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (TouristLoginFailedCallback != null) {
            TouristLoginFailedCallback(infos[0], infos[1]);
        }

    }
    //UniqueTouristLogin
    public void UniqueTouristLogin_succeed(string msg) {
        // Follows the normal login order, writing the user into iceSdkParameter before the
        // unique-tourist delegate runs.
        UserInfo tInfo = JsonMapper.ToObject<UserInfo>(msg);
        iceSdkParameter.UserId = tInfo.userId;
        iceSdkParameter.UserName = tInfo.userName;
        if (UniqueTouristLoginSucceedCallback != null) {
            UniqueTouristLoginSucceedCallback(tInfo);
        }
    }
    public void UniqueTouristLogin_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (UniqueTouristLoginFailedCallback != null) {
            UniqueTouristLoginFailedCallback(infos[0], infos[1]);
        }

    }
    //WechatLogin
    public void WechatLogin_succeed(string msg) {
        // Follows the same order for WeChat login: parse, store id and name, notify.
        UserInfo tInfo = JsonMapper.ToObject<UserInfo>(msg);
        iceSdkParameter.UserId = tInfo.userId;
        iceSdkParameter.UserName = tInfo.userName;
        if (WechatLoginSucceedCallback != null) {
            WechatLoginSucceedCallback(tInfo);
        }
    }
    public void WechatLogin_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (WechatLoginFailedCallback != null) {
            WechatLoginFailedCallback(infos[0], infos[1]);
        }

    }
    //QQLogin
    public void QQLogin_succeed(string msg) {
        // Follows the same order for QQ login as the other specific login listeners.
        UserInfo tInfo = JsonMapper.ToObject<UserInfo>(msg);
        iceSdkParameter.UserId = tInfo.userId;
        iceSdkParameter.UserName = tInfo.userName;
        if (QQLoginSucceedCallback != null) {
            QQLoginSucceedCallback(tInfo);
        }
    }
    public void QQLogin_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (QQLoginFailedCallback != null) {
            QQLoginFailedCallback(infos[0], infos[1]);
        }

    }
    //ModifyNickname
    public void ModifyNickname_succeed(string msg) {
        // Ignores the message; the no-argument nickname delegate is the only signal.
        if (modifyNicknameSucceedCallback != null) {
            modifyNicknameSucceedCallback();
        }
    }
    public void ModifyNickname_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (modifyNicknameFailedCallback != null) {
            modifyNicknameFailedCallback(infos[0], infos[1]);
        }
    }
    public void ModifyNickname_cancel(string msg) {
        if (modifyNicknameCancelCallback != null) {
            modifyNicknameCancelCallback();
        }
    }
    //DoBind
    public void DoBind_succeed(string msg) {
        if (DoBindSucceedCallback != null) {
            DoBindSucceedCallback();
        }
    }
    public void DoBind_failed(string msg) {
        // Failure message follows the two-piece "code|text" rule; a message without '|' throws.
        string[] infos = msg.Split(new char[] { '|' });
        if (DoBindFailedCallback != null) {
            DoBindFailedCallback(infos[0], infos[1]);
        }
    }
    public void DoBind_cancel(string msg) {
        if (DoBindCancelCallback != null) {
            DoBindCancelCallback();
        }
    }
    //ModifyUserInfo
    public void ModifyUserInfo_succeed(string msg) {
        if (ModifyUserInfoSucceedCallback != null) {
            ModifyUserInfoSucceedCallback();
        }
    }
    public void ModifyUserInfo_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (ModifyUserInfoFailedCallback != null) {
            ModifyUserInfoFailedCallback(infos[0], infos[1]);
        }
    }
    // ModifyPas
    public void ModifyPas_succeed(string msg) {
        if (ModifyPasSucceedCallback != null) {
            ModifyPasSucceedCallback();
        }
    }
    public void ModifyPas_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (ModifyPasFailedCallback != null) {
            ModifyPasFailedCallback(infos[0], infos[1]);
        }
    }
    //BindPhone
    public void BindPhone_succeed(string msg) {
        // Parsing comes first, so a success message that is not valid UserInfo JSON throws and the
        // delegate never runs, even though it receives no argument.
        UserInfo tInfo = JsonMapper.ToObject<UserInfo>(msg);
        if (BindPhoneSucceedCallback != null) {
            BindPhoneSucceedCallback();
        }
    }
    public void BindPhone_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (BindPhoneFailedCallback != null) {
            BindPhoneFailedCallback(infos[0], infos[1]);
        }
    }
    //BindEmail
    public void BindEmail_succeed(string msg) {
        // Same parse-first order as BindPhone_succeed.
        UserInfo tInfo = JsonMapper.ToObject<UserInfo>(msg);
        if (BindEmailSucceedCallback != null) {
            BindEmailSucceedCallback();
        }
    }
    public void BindEmail_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (BindEmailFailedCallback != null) {
            BindEmailFailedCallback(infos[0], infos[1]);
        }
    }
    //ResetPhone
    public void ResetPhone_succeed(string msg) {
        if (ResetPhoneSucceedCallback != null) {
            ResetPhoneSucceedCallback();
        }
    }
    public void ResetPhone_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (ResetPhoneFailedCallback != null) {
            ResetPhoneFailedCallback(infos[0], infos[1]);
        }
    }
    //ResetEmail
    public void ResetEmail_succeed(string msg) {
        if (ResetEmailSucceedCallback != null) {
            ResetEmailSucceedCallback();
        }
    }
    public void ResetEmail_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (ResetEmailFailedCallback != null) {
            ResetEmailFailedCallback(infos[0], infos[1]);
        }
    }
    //SDKCreateIceCloudListener
    public void SDKCreateIceCloudListener_succeed(string msg) {
        // The success message is passed through unchanged as a single string.
        if (CreateIceCloudSucceedCallback != null) {
            CreateIceCloudSucceedCallback(msg);
        }
    }
    public void SDKCreateIceCloudListener_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (CreateIceCloudFaildCallback != null) {
            CreateIceCloudFaildCallback(infos[0], infos[1]);
        }
    }
    //SDKgetIceCloudListener
    public void SDKgetIceCloudListener_succeed(string msg) {
        // The success message is split like a failure: "a1|payload" gives ("a1", "payload"). A '|'
        // inside the second piece cuts it short, so "a1|x|y" gives ("a1", "x").
        string[] infos = msg.Split(new char[] { '|' });
        if (GetIceCloudSucceedCallback != null) {
            GetIceCloudSucceedCallback(infos[0], infos[1]);
        }
    }
    public void SDKgetIceCloudListener_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (GetIceCloudFailedCallback != null) {
            GetIceCloudFailedCallback(infos[0], infos[1]);
        }
    }
    //SDKGetRankListListener
    public void SDKGetRankListListener_succeed(string msg) {
        // Expects an object with a "ranklist" array, for example {"ranklist":[...]}; the list is
        // taken out of the RankInfos wrapper before the delegate sees it.
        List<RankListInfo> tList = JsonMapper.ToObject<RankInfos>(msg).ranklist;
        if (GetRankListSucceedCallback != null) {
            GetRankListSucceedCallback(tList);
        }
    }
    public void SDKGetRankListListener_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (GetRankListFailedCallback != null) {
            GetRankListFailedCallback(infos[0], infos[1]);
        }
    }
    //SDKGetUserRankListener
    public void SDKGetUserRankListener_succeed(string msg) {
        // Maps the whole message onto one RankListInfo, with no wrapper key.
        RankListInfo tInfo = JsonMapper.ToObject<RankListInfo>(msg);
        if (GetUserRankeSucceedCallback != null) {
            GetUserRankeSucceedCallback(tInfo);
        }
    }
    public void SDKGetUserRankListener_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (GetUserRankeFailedCallback != null) {
            GetUserRankeFailedCallback(infos[0], infos[1]);
        }
    }
    //SDKCommitUserScoreListener
    public void SDKCommitUserScoreListener_succeed(string msg) {
        if (CommitUserScoreSucceedCallback != null) {
            CommitUserScoreSucceedCallback();
        }
    }
    public void SDKCommitUserScoreListener_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (CommitUserScoreFailedCallback != null) {
            CommitUserScoreFailedCallback(infos[0], infos[1]);
        }
    }
    //GetUserRangeRank
    public void GetUserRangeRank_succeed(string msg) {
        // Uses the same RankInfos wrapper as the full rank list, so this message also needs a
        // "ranklist" key.
        List<RankListInfo> tList = JsonMapper.ToObject<RankInfos>(msg).ranklist;
        if (GetUserRangeRankSucceedCallback != null) {
            GetUserRangeRankSucceedCallback(tList);
        }
    }
    public void GetUserRangeRank_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (GetUserRangeRankFailedCallback != null) {
            GetUserRangeRankFailedCallback(infos[0], infos[1]);
        }
    }




    //RequestReward
    public void RequestReward_succeed(string msg) {
        // Parses a bare JSON array such as [{...},{...}] straight into a List<PropInfo>.
        List<PropInfo> list = JsonMapper.ToObject<List<PropInfo>>(msg);
        if (RequestRewardSucceedCallback != null) {
            RequestRewardSucceedCallback(list);
        }
    }
    public void RequestReward_cancel(string msg) {
        if(RequestRewardCancelCallback != null) {
            // The message is ignored; the delegate always receives the fixed pair "-1" and
            // "cancel".
            RequestRewardCancelCallback("-1", "cancel");
        }
    }

    public void RequestReward_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (RequestRewardFailedCallback != null) {
            RequestRewardFailedCallback(infos[0], infos[1]);
        }
    }
    //CheckNewReward
    public void CheckNewReward_succeed(string msg) {
        // Bare JSON array, as in RequestReward_succeed; parsing happens before the null check.
        List<PropInfo> list = JsonMapper.ToObject<List<PropInfo>>(msg);
        if (CheckNewRewardSucceedCallback != null) {
            CheckNewRewardSucceedCallback(list);
        }
    }
    public void CheckNewReward_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (CheckNewRewardFailedCallback != null) {
            CheckNewRewardFailedCallback(infos[0], infos[1]);
        }
    }
    public void CheckNewReward_cancel(string msg) {

        // The cancel message is ignored and the delegate takes no arguments.
        if (CheckNewRewardCancelCallback != null) {
            CheckNewRewardCancelCallback();
        }
    }

    //RequestRewardList
    public void RequestRewardList_succeed(string msg) {
        if (RequestRewardListSucceedCallback != null) {
            // Here the parse sits inside the null check, so with no delegate set the message is
            // not parsed and a malformed one does not throw.
            RequestRewardListSucceedCallback(JsonMapper.ToObject<Rewards>(msg).rewards);
        }
    }
    public void RequestRewardList_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (RequestRewardListFailedCallback != null) {
            RequestRewardListFailedCallback(infos[0], infos[1]);
        }
    }
    //GainReward
    public void GainReward_succeed(string msg) {
        if (GainRewardSucceedCallback != null) {
            // Unwraps the "props" key through RewardProps, only when a delegate is set.
            GainRewardSucceedCallback(JsonMapper.ToObject<RewardProps>(msg).props);
        }
    }
    public void GainReward_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (GainRewardFailedCallback != null) {
            GainRewardFailedCallback(infos[0], infos[1]);
        }
    }
    //CheckNewRewardNoView
    public void CheckNewRewardNoView_succeed(string msg) {
        if (CheckNewRewardNoViewSucceedCallback != null) {
            // Unwraps "rewards" through the same Rewards class used by RequestRewardList_succeed.
            CheckNewRewardNoViewSucceedCallback(JsonMapper.ToObject<Rewards>(msg).rewards);
        }
    }
    public void CheckNewRewardNoView_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (CheckNewRewardNoViewFailedCallback != null) {
            CheckNewRewardNoViewFailedCallback(infos[0], infos[1]);
        }
    }

    //QueryAlmanac 
    public void QueryAlmanac_succeed(string msg) {
        if (QueryAlmanacSucceedCallback != null) {
            // Maps the whole message onto QuertAlmanacInfo, only when a delegate is set.
            QueryAlmanacSucceedCallback(JsonMapper.ToObject<QuertAlmanacInfo>(msg));
        }

    }
    public void QueryAlmanac_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (QueryAlmanacFailedCallback != null) {
            QueryAlmanacFailedCallback(infos[0], infos[1]);
        }
    }
    //GetMall
    public void SDKGetMallListener_succeed(string msg) {
        // Expects an object with a "malllist" key; the name matches the MaillInfos field exactly,
        // since LitJson maps JSON keys onto field names.
        List<MallInfo> tList = JsonMapper.ToObject<MaillInfos>(msg).malllist;
        if (GetMallSucceedCallback != null) {
            GetMallSucceedCallback(tList);
        }
    }
    public void SDKGetMallListener_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (GetMallFailedCallback != null) {
            GetMallFailedCallback(infos[0], infos[1]);
        }
    }
    //GetGoodsProps

    public void SDKGetGoodsPropsListener_succeed(string msg) {
        // Bare JSON array of PropInfo, parsed before the null check.
        List<PropInfo> list = JsonMapper.ToObject<List<PropInfo>>(msg);
        if (GetGoodsPropsSucceedCallback != null) {
            GetGoodsPropsSucceedCallback(list);
        }
    }
    public void SDKGetGoodsPropsListener_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (GetGoodsPropsFailedCallback != null) {
            GetGoodsPropsFailedCallback(infos[0], infos[1]);
        }
    }

    #region GetGoods
    public void SDKGetGoodsListener_succeed(string msg) {
        // Expects {"goods":[...]}; the list is pulled from the Goods wrapper before the delegate
        // sees it.
        List<ProductInfo> tList = JsonMapper.ToObject<Goods>(msg).goods;
        if (GetGoodsSucceedCallback != null) {
            GetGoodsSucceedCallback(tList);
        }
    }
    public void SDKGetGoodsListener_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (GetGoodsFailedCallback != null) {
            GetGoodsFailedCallback(infos[0], infos[1]);
        }
    }
    #endregion
    #region GetServerTime
    public void GetServerTime_succeed(string msg) {
        // Forwards the message as the time string with no conversion.
        if (GetServerTimeSucceedCallback != null) {
            GetServerTimeSucceedCallback(msg);
        }
    }
    public void GetServerTime_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (GetServerTimeFailedCallback != null) {
            GetServerTimeFailedCallback(infos[0], infos[1]);
        }
    }
    #endregion
    #region ShowNiticeDialog
    public void ShowNiticeDialog_succeed(string msg) {

    }
    public void ShowNiticeDialog_failed(string msg) {

    }
    public void ShowNiticeDialog_cancel(string msg) {

    }
    public void ShowNiticeDialogNoView_succeed(string msg) {
        if (ShowNiticeDialogNoViewSucceed != null) {
            // Unwraps the "notices" key through the nested Notices class, only when a delegate is
            // set.
            ShowNiticeDialogNoViewSucceed(JsonMapper.ToObject<ICESDK_Base.Notices>(msg).notices);
        }
    }

    public void ShowNiticeDialogNoView_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (ShowNiticeDialogNoViewFailed != null) {
            ShowNiticeDialogNoViewFailed(infos[0], infos[1]);
        }
    }

    #endregion
    #region
    public void GiftExchange_succeed(string msg) {
        // With-view gift exchange: bare JSON array, parsed before the null check.
        List<PropInfo> list = JsonMapper.ToObject<List<PropInfo>>(msg);
        if (GiftExchangeSucceedCallback != null) {
            GiftExchangeSucceedCallback(list);

        }
    }
    public void GiftExchange_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (GiftExchangeFailedCallback != null) {
            GiftExchangeFailedCallback(infos[0], infos[1]);
        }
    }
    public void GiftExchange_cancel(string msg) {
        // The cancel message is ignored.
        if (GiftExchangeCancelCallback != null) {
            GiftExchangeCancelCallback();
        }
    }

    public void GiftExchangeNoView_succeed(string msg) {
        if (GiftExchangeNoViewSucceedCallback != null) {
            // NoView gift exchange: unwraps the "gifts" key through the nested Gifts class.
            GiftExchangeNoViewSucceedCallback(JsonMapper.ToObject<ICESDK_Base.Gifts>(msg).gifts);
        }
    }
    public void GiftExchangeNoView_failed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (GiftExchangeNoViewFailedCallback != null) {
            GiftExchangeNoViewFailedCallback(infos[0], infos[1]);
        }
    }

    #endregion
    #region PayByAlipay
    public void PayByAlipayOrderCreated(string msg) {
        // Reads the Alipay-specific field, not OrderOnCreateCallback, and passes the message
        // unchanged.
        if (PayByAlipayOrderCreatedCallback != null) {
            PayByAlipayOrderCreatedCallback(msg);
        }
    }
    public void PayByAlipaySucceed(string msg) {
        if (PayByAlipaySucceedCallback != null) {
            PayByAlipaySucceedCallback(msg);
        }
    }
    public void PayByAlipayFailed(string msg) {
        // Same "code|text" split as the other failure listeners.
        string[] infos = msg.Split(new char[] { '|' });
        if (PayByAlipayFailedCallback != null) {
            PayByAlipayFailedCallback(infos[0], infos[1]);
        }
    }
    #endregion
    #region
    public void PayByWechatOrderCreated(string msg) {
        // Reads the WeChat-specific order-created field and passes the message through.
        if (PayByWechatOrderCreatedCallback != null) {
            PayByWechatOrderCreatedCallback(msg);
        }
    }
    public void PayByWechatSucceed(string msg) {
        if (PayByWechatSucceedCallback != null) {
            PayByWechatSucceedCallback(msg);
        }
    }
    public void PayByWechatfailed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (PayByWechatFailedCallback != null) {
            PayByWechatFailedCallback(infos[0], infos[1]);
        }
    }
    #endregion

    #region QueryOrders
    public void QueryOrdersSucceed(string msg) {
        if (LostOrdersSucceedCallback != null) {
            // Expects a JSON array of strings: for example, ["A1","B2"] gives a list of two order
            // strings.
            LostOrdersSucceedCallback(JsonMapper.ToObject<List<string>>(msg));
        }
    }
    public void QueryOrdersFailed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (LostOrdersFailedCallback != null) {
            LostOrdersFailedCallback(infos[0], infos[1]);
        }
    }
    #endregion

    #region query paid
    /// <summary>
    /// 查看道具订单支付回调
    /// </summary>
    /// <param name="msg"></param>
    public void QueryPaidSucceed(string msg) {
        // Reads the message as a generic JsonData tree instead of mapping it onto a class, so only
        // the two keys read below matter; a message missing either key throws.
        JsonData json = JsonMapper.ToObject(msg);
        OrderInfo tInfo = new OrderInfo();
        tInfo.outtradeno = json["outtradeno"].ToString();
        // The check compares text, so both "paid":"1" and "paid":1 give true, while 0, "0", 2 or
        // true give false. For example, {"outtradeno":"T9","paid":1} yields outtradeno "T9" and
        // isPaid true.
        if (json["paid"].ToString() == "1") {
            tInfo.isPaid = true;
        } else {
            tInfo.isPaid = false;
        }
        if (QueryPaidSucceedCallback != null) {
            QueryPaidSucceedCallback(tInfo);
        }
    }
    public void QueryPaidFailed(string msg) {
        string[] infos = msg.Split(new char[] { '|' });
        if (QueryPaidFailedCallback != null) {
            QueryPaidFailedCallback(infos[0], infos[1]);
        }
    }
    #endregion
    #endregion

    #region 辅助类
    /// <summary>
    /// These wrappers exist only to give LitJson an object whose field name matches the JSON key,
    /// so each field name must stay spelled as the key (ranklist, rewards, props, malllist, goods,
    /// notices, gifts). If the key is absent, the delegate receives the field's initial null.
    /// </summary>
    class RankInfos {
        public List<RankListInfo> ranklist = null;
    }
    class Rewards {
        public List<RewardInfo> rewards = null;
    }
    class RewardProps {
        public List<PropInfo> props = null;
    }
    /// <summary>
    /// Public, unlike RankInfos, Rewards and RewardProps; Notices and Gifts are referenced with the
    /// ICESDK_Base prefix in their listeners.
    /// </summary>
    public class MaillInfos {
        public List<MallInfo> malllist = null;
    }
    class GoodsProp {
        public List<PropInfo> props = null;
    }
    public class Goods {
        public List<ProductInfo> goods = null;
    }
    public class Notices {
        public List<DialogInfo> notices = null;
    }
    public class Gifts {
        public List<PropInfo> gifts = null;
    }
    #endregion
}

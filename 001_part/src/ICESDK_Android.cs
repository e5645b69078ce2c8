using UnityEngine;
using System.Collections.Generic;
using LitJson;


/// <summary>
/// 弹窗信息
/// </summary>
public class DialogInfo
{
	public DialogInfo ()
	{
	}
	
	/// <summary>
	/// 标题
	/// </summary>
	/// <value>The title.</value>
	public string title {
		get;
		set;
	}
	
	/// <summary>
	/// 内容
	/// </summary>
	/// <value>The content.</value>
	public string content {
		get;
		set;
	}

	public override string ToString ()
	{
		return string.Format ("[DialogInfo: title={0}, content={1}]", title, content);
	}
}

/// <summary>
/// 商城信息
/// </summary>
public class MallInfo
{
	public MallInfo ()
	{
	}

	/// <summary>
	/// 商城id
	/// </summary>
	/// <value>The identifier.</value>
	public string id {
		get;
		set;
	}

	/// <summary>
	/// 商城Desc.
	/// </summary>
	/// <value>The desc.</value>
	public string desc {
		get;
		set;
	}

	/// <summary>
	/// 商城名称
	/// </summary>
	/// <value>The name.</value>
	public string name {
		get;
		set;
	}

	/// <summary>
	/// 稀有度对应资源图名称
	/// </summary>
	/// <value>The icon.</value>
	public string icon {
		get;
		set;
	}  

	public override string ToString ()
	{
		return string.Format ("[MallInfo: id={0}, desc={1}, name={2}, icon={3}]", id, desc, name, icon);
	}
}

/// <summary>
/// 订单信息
/// </summary>
public class OrderInfo
{
	public OrderInfo ()
	{
	}

	/// <summary>
	/// 订单号
	/// </summary>
	/// <value>The outtradeno.</value>
	public string outtradeno {
		get;
		set;
	}

	/// <summary>
	/// 订单状态
	/// </summary>
	/// <value><c>true</c> if is paid; otherwise, <c>false</c>.</value>
	public bool isPaid {
		// OrderInfo is never built in this file. The QueryPaid result is not handled in
		// AndroidListener.
		get;
		set;
	}

	public override string ToString ()
	{
		return string.Format ("[OrderInfo: outtradeno={0}, isPaid={1}]", outtradeno, isPaid);
	}
}

/// <summary>
/// 产品信息
/// </summary>
public class ProductInfo
{
	public ProductInfo ()
	{
	}

	/// <summary>
	/// 产品ID
	/// </summary>
	/// <value>The identifier.</value>
	public string id {
		get;
		set;
	}

	/// <summary>
	/// 产品Desc
	/// </summary>
	/// <value>The desc.</value>
	public string desc {
		get;
		set;
	}

	/// <summary>
	/// 产品名称
	/// </summary>
	/// <value>The name.</value>
	public string name {
		get;
		set;
	}

	/// <summary>
	/// 产品图片对应的资源名称
	/// </summary>
	/// <value>The icon.</value>
	public string icon {
		get;
		set;
	}

	/// <summary>
	/// 价格
	/// </summary>
	/// <value>The price.</value>
	public int price {
		// The price and discount fields are ints. No units are defined in this file.
		get;
		set;
	}

	/// <summary>
	/// 折扣价
	/// </summary>
	/// <value>价格</value>
	public int discount {
		// ProductInfo is never filled in this file. The getGoods result handling is not among the
		// cases in AndroidListener.
		get;
		set;
	}

	public override string ToString ()
	{
		return string.Format ("[ProductInfo: id={0}, desc={1}, name={2}, icon={3}, price={4}, discount={5}]", id, desc, name, icon, price, discount);
	}
}

/// <summary>
/// 道具信息
/// </summary>
public class PropInfo
{
	public PropInfo ()
	{
	}

	/// <summary>
	/// 道具id
	/// </summary>
	/// <value>The identifier.</value>
	public string id {
		get;
		set;
	}

	/// <summary>
	/// 数量
	/// </summary>
	/// <value>The count.</value>
	public int count {
		// The count is parsed from a string with int.Parse in the reward and goods-prop branches.
		get;
		set;
	}

	public override string ToString ()
	{
		return string.Format ("[PropInfo: id={0}, count={1}]", id, count);
	}
}

/// <summary>
/// 求签信息
/// </summary>
public class QuertAlmanacInfo
{
	/// <summary>
	/// Initializes a new instance of the <see cref="QuertAlmanacInfo"/> class.
	/// </summary>
	public QuertAlmanacInfo ()
	{
	}

	/// <summary>
	/// 签的内容链接
	/// </summary>
	/// <value>The almanac_url.</value>
	public string almanac_url {
		get;
		set;
	}

	/// <summary>
	/// 随机到的道具集
	/// </summary>
	/// <value>The props.</value>
	public List<PropInfo> props {
		get;
		set;
	}

	public override string ToString ()
	{
		return string.Format ("[QuertAlmanac: almanac_url={0}, props={1}]", almanac_url, string.Join (", ", props));
	}

}

/// <summary>
/// 排行榜 用户数据
/// </summary>
public class RankListInfo
{
	public RankListInfo ()
	{
	}

	/// <summary>
	/// The rank_index.
	/// </summary>
	/// <value>The rank_index.</value>
	public int rank_index {
		get;
		set;
	}

	/// <summary>
	/// The user_id.
	/// </summary>
	/// <value>The user_id.</value>
	public string user_id {
		get;
		// user_id is filled from the "userId" or "userIdN" keys of the rank messages.
		set;
	}

	/// <summary>
	/// The score.
	/// </summary>
	/// <value>The score.</value>
	public string score {
		// The score is kept as the raw string from the message and is never parsed.
		get;
		set;
	}

	/// <summary>
	/// The nick_name.
	/// </summary>
	/// <value>The nick_name.</value>
	public string nick_name {
		get;
		set;
	}

	/// <summary>
	/// The headportrait_url.
	/// </summary>
	/// <value>The headportrait_url.</value>
	public string headportrait_url {
		get;
		set;
	}

	public override string ToString ()
	{
		// This format prints headportrait_url before nick_name, which differs from the property
		// order.
		return string.Format ("[RankListInfo: rank_index={0}, user_id={1}, score={2}, headportrait_url={3}, nick_name={4}]", rank_index, user_id, score, headportrait_url, nick_name);
	}
}

/// <summary>
/// 奖励信息
/// </summary>
public class RewardInfo
{
	/// <summary>
	/// Initializes a new instance of the <see cref="RewardInfo"/> class.
	/// </summary>
	public RewardInfo ()
	{
	}

	/// <summary>
	/// 奖励ID
	/// </summary>
	/// <value>The reward_id.</value>
	public string reward_id {
		get;
		set;
	}

	/// <summary>
	/// 奖励标题
	/// </summary>
	/// <value>The title.</value>
	public string title {
		get;
		set;
	}

	/// <summary>
	/// 奖励内容
	/// </summary>
	/// <value>The content.</value>
	public string content {
		get;
		set;
	}

	public override string ToString ()
	{
		return string.Format ("[RewardInfo: reward_id={0}, title={1}, content={2}]", reward_id, title, content);
	}
}

/// <summary>
/// 用户数据
/// </summary>
public class UserInfo
{
	public UserInfo ()
	{
	}

	/// <summary>
	/// Gets or sets the user id.
	/// </summary>
	/// <value>The user id.</value>
	public string userId {
		get;
		set;
	}

	/// <summary>
	/// Gets or sets the name of the nick.
	/// </summary>
	/// <value>The name of the nick.</value>
	public string nickName {
		get;
		set;
	}

	/// <summary>
	/// Gets or sets the phone.
	/// </summary>
	/// <value>The phone.</value>
	public string phone {
		get;
		set;
	}

	/// <summary>
	/// Gets or sets the avator URL.
	/// </summary>
	/// <value>The avator URL.</value>
	public string avatorUrl {
		get;
		set;
	}

	/// <summary>
	/// Gets or sets the description.
	/// </summary>
	/// <value>The description.</value>
	public string description {
		get;
		set;
	}

	/// <summary>
	/// Gets or sets the type of the user.
	/// </summary>
	/// <value>The type of the user.</value>
	public string userType {
		get;
		set;
	}

	/// <summary>
	/// Gets or sets the name of the user.
	/// </summary>
	/// <value>The name of the user.</value>
	public string userName {
		get;
		set;
	}

	/// <summary>
	/// 邮箱
	/// </summary>
	/// <value>The mail.</value>
	public string mail {
		get;
		set;
	}

	public override string ToString ()
	{
		// mail stays null for users built from "loginSucceed", so it prints empty.
		return string.Format ("[User: userId={0}, nickName={1}, phone={2}, avatorUrl={3}, description={4}, userType={5}, userName={6}, mail={7}]", userId, nickName, phone, avatorUrl, description, userType, userName, mail);
	}
}

/// <summary>
/// Android端SDKImpl
/// </summary>
public class ICESDK_Android : ICESDK_Base
{
	/// <summary>
	/// The main activity.
	/// </summary>
	AndroidJavaObject javaObject;

	/// <summary>
	/// The bridge reuses the center's Java object. It must be set on the center before this
	/// constructor runs, or every later Call fails.
	/// </summary>
	public ICESDK_Android (ICESDKCenter iceSdkCenter) : base (iceSdkCenter)
	{
		// Every native call in this class goes through this one object.
		javaObject = iceSdkCenter.javaObject;    
	}

	/// <summary>
	/// Init the specified client_id, client_secret, Channel, WXappid, WXappsecret, QQappid and QQappsecret.
	/// </summary>
	/// <param name="client_id">Client identifier.</param>
	/// <param name="client_secret">Client secret.</param>
	/// <param name="Channel">Channel.</param>
	/// <param name="WXappid">W Xappid.</param>
	/// <param name="WXappsecret">W Xappsecret.</param>
	/// <param name="QQappid">Q Qappid.</param>
	/// <param name="QQappsecret">Q Qappsecret.</param>
	/// <param name="isNet">If set to <c>true</c> is net.</param>
	public override void Init (string client_id, string client_secret, string Channel = null, string WXappid = null, string WXappsecret = null, string QQappid = null, string QQappsecret = null, bool isNet = false)
	{
		// Channel is passed to the base but not to the native Init, which gets the ids, secrets
		// and isNet in that order. The argument order must match the Java method signature.
		base.Init (client_id, client_secret, Channel, WXappid, WXappsecret, QQappid, QQappsecret, isNet);
		javaObject.Call ("Init", client_id, client_secret, WXappid, WXappsecret, QQappid, QQappsecret, isNet);        
	}

	/// <summary>
	/// Login the specified showUI, SucceedCallback, FailedCallback and CancelCallback.
	/// </summary>
	/// <param name="showUI">If set to <c>true</c> show user.</param>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	/// <param name="CancelCallback">Cancel callback.</param>
	public override void Login (bool showUI, System.Action<UserInfo> SucceedCallback, System.Action<string, string> FailedCallback, System.Action CancelCallback)
	{

		// The base stores the callbacks first. The native result arrives later through
		// AndroidListener, which then invokes them.
		base.Login (showUI, SucceedCallback, FailedCallback, CancelCallback);
		javaObject.Call ("Login", showUI);

	}

	/// <summary>
	/// Sets the is debug.
	/// </summary>
	/// <param name="isDebug">If set to <c>true</c> is debug.</param>
	public override void SetIsDebug (bool isDebug)
	{
		base.SetIsDebug (isDebug);
		javaObject.Call ("setIsDebug", isDebug);        
	}

	/// <summary>
	/// Pages the event.
	/// </summary>
	/// <param name="eventId">Event identifier.</param>
	/// <param name="eventName">Event name.</param>
	public override void PageEvent (string eventId, string eventName)
	{
		base.PageEvent (eventId, eventName); 
		javaObject.Call ("PageEvent", eventId, eventName);
	}

	/// <summary>
	/// Gets the server time.
	/// </summary>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	public override void GetServerTime (System.Action<string> SucceedCallback, System.Action<string, string> FailedCallback)
	{
		base.GetServerTime (SucceedCallback, FailedCallback);
		javaObject.Call ("GetServerTime");        

	}

    /// <summary>
    /// 礼包兑换码兑换
    /// </summary>
    /// <param name="giftCode">Gift code.</param>
    /// <param name="SucceedCallback">Succeed callback.</param>
    /// <param name="FailedCallback">Failed callback.</param>
    public override void GiftExchangeNoView(string giftCode, System.Action<List<PropInfo>> SucceedCallback, System.Action<string, string> FailedCallback)
    {
        base.GiftExchangeNoView(giftCode, SucceedCallback, FailedCallback);
        // This sends the user id stored by the last "loginSucceed" message. Before any login it
        // sends whatever UserId currently holds.
        javaObject.Call ("GiftExchangeNoView", iceSdkParameter.UserId, giftCode);
    }
        
    /// <summary>
    /// 显示游戏公告
    /// </summary>
    /// <param name="IsViolenceShow">是否强制刷新</param>
    public override void ShowNiticeDialogNoView(bool IsViolenceShow, System.Action<List<DialogInfo>> succeedCallback, System.Action<string, string> failedCallback)
    {
        base.ShowNiticeDialogNoView(IsViolenceShow, succeedCallback, failedCallback);
        javaObject.Call ("ShowNiticeDialogNoView", IsViolenceShow);
    }

    /// <summary>
    /// 弹出游戏公告
    /// </summary>
    /// <param name="IsViolenceShow">If set to <c>true</c> is violence show.</param>
    public override void ShowNiticeDialog(bool IsViolenceShow)
    {
        base.ShowNiticeDialog(IsViolenceShow);
        // The native method name here is "ShowNoticeDialog", which differs in spelling from the C#
        // method name.
        javaObject.Call("ShowNoticeDialog", IsViolenceShow);
    }

	/// <summary>
	/// 礼包兑换
	/// </summary>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	/// <param name="CancelCallback">Cancel callback.</param>
	public override void GiftExchange (System.Action<List<PropInfo>> SucceedCallback, System.Action<string, string> FailedCallback, System.Action CancelCallback)
	{
        base.GiftExchange (SucceedCallback, FailedCallback, CancelCallback);
		javaObject.Call ("GiftExchange");        
	}

	/// <summary>
	/// 账号密码注册
	/// </summary>
	/// <param name="account">Account.</param>
	/// <param name="pas">Pas.</param>
	/// <param name="email">Email.</param>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void OrdinalRegister (string account, string pas, string email, System.Action succeedCallback, System.Action<string, string> failedCallback)
	{
		base.OrdinalRegister (account, pas, email, succeedCallback, failedCallback);
		javaObject.Call ("OrdinalRegister", account, pas, email);
	}

    /// <summary>
    /// 请求手机验证码
    /// </summary>
    /// <param name="countryCode">Country code.</param>
    /// <param name="number">Number.</param>
    /// <param name="succeedCallback">Succeed callback.</param>
    /// <param name="failedCallback">Failed callback.</param>
    public override void RequestVerifyCode(string countryCode, string number, System.Action<string> succeedCallback, System.Action<string, string> failedCallback)
    {
        base.RequestVerifyCode(countryCode, number, succeedCallback, failedCallback);
        // The native method called is "RequestVerifyCode", with the country code and number in
        // that order.
        javaObject.Call ("RequestVerifyCode", countryCode, number);
    }

    /// <summary>
    /// Posts the phone register async.
    /// </summary>
    /// <param name="phone">Phone.</param>
    /// <param name="pas">Pas.</param>
    /// <param name="succeedCallback">Succeed callback.</param>
    /// <param name="failedCallback">Failed callback.</param>
    public override void PhoneRegister (string phone, string pas, System.Action succeedCallback, System.Action<string, string> failedCallback)
	{
		base.PhoneRegister (phone, pas, succeedCallback, failedCallback);
		javaObject.Call ("PhoneRegister", phone, pas);
    }

	/// <summary>
	/// 帐号密码登录
	/// </summary>
	/// <param name="account">Account.</param>
	/// <param name="pas">Pas.</param>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void NormalLogin (string account, string pas, System.Action<UserInfo> succeedCallback, System.Action<string, string> failedCallback)
	{
		base.NormalLogin (account, pas, succeedCallback, failedCallback);
		javaObject.Call ("NormalLogin", account, pas);
	}

	/// <summary>
	/// 游客登录
	/// </summary>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void TouristLogin (System.Action<UserInfo> succeedCallback, System.Action<string, string> failedCallback)
	{
		base.TouristLogin (succeedCallback, failedCallback);
		javaObject.Call ("TouristLogin");
	}

	/// <summary>
	/// 唯一标识游客登录
	/// </summary>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void UniqueTouristLogin (System.Action<UserInfo> succeedCallback, System.Action<string, string> failedCallback)
	{
		base.UniqueTouristLogin (succeedCallback, failedCallback);
		javaObject.Call ("UniqueTouristLogin");
	}

	/// <summary>
	/// 微信登录
	/// </summary>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void WechatLogin (System.Action<UserInfo> succeedCallback, System.Action<string, string> failedCallback)
	{
		base.WechatLogin (succeedCallback, failedCallback);
		javaObject.Call ("WechatLogin");
	}

	/// <summary>
	///  QQ登录
	/// </summary>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void QQLogin (System.Action<UserInfo> succeedCallback, System.Action<string, string> failedCallback)
	{
		base.QQLogin (succeedCallback, failedCallback);
		javaObject.Call ("QQLogin");
	}



	/// <summary>
	/// Modifies the user info.
	/// </summary>
	/// <param name="nickname">Nickname.</param>
	/// <param name="description">Description.</param>
	/// <param name="phone">Phone.</param>
	/// <param name="mail">Mail.</param>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void ModifyUserInfo (string nickname, string description, string phone, string mail, System.Action succeedCallback, System.Action<string, string> failedCallback)
	{
		base.ModifyUserInfo (nickname, description, phone, mail, succeedCallback, failedCallback);
        // The user id goes first, followed by the fields in the same order as the parameters.
        javaObject.Call ("ModifyUserInfo", iceSdkParameter.UserId, nickname, description, phone, mail);
	}

	/// <summary>
	/// Modifies the pas.
	/// </summary>
	/// <param name="oldPass">Old pass.</param>
	/// <param name="newPass">New pass.</param>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void ModifyPas (string oldPass, string newPass, System.Action succeedCallback, System.Action<string, string> failedCallback)
	{
		base.ModifyPas (oldPass, newPass, succeedCallback, failedCallback);
        javaObject.Call ("ModifyPas", iceSdkParameter.UserId, oldPass, newPass);
	}

	/// <summary>
	/// Binds the phone.
	/// </summary>
	/// <param name="phone">Phone.</param>
	/// <param name="pas">Pas.</param>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void BindPhone (string phone, string pas, System.Action succeedCallback, System.Action<string, string> failedCallback)
	{
		base.BindPhone (phone, pas, succeedCallback, failedCallback);
        javaObject.Call ("BindPhone", iceSdkParameter.UserId, phone, pas);
	}

	/// <summary>
	/// Binds the email.
	/// </summary>
	/// <param name="email">Email.</param>
	/// <param name="pas">Pas.</param>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void BindEmail (string email, string pas, System.Action succeedCallback, System.Action<string, string> failedCallback)
	{
		base.BindEmail (email, pas, succeedCallback, failedCallback);
        javaObject.Call ("BindEmail", iceSdkParameter.UserId, email, pas);
	}

	/// <summary>
	/// Resets the phone.
	/// </summary>
	/// <param name="phone">Phone.</param>
	/// <param name="pas">Pas.</param>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void ResetPhone (string phone, string pas, System.Action succeedCallback, System.Action<string, string> failedCallback)
	{
		base.ResetPhone (phone, pas, succeedCallback, failedCallback);
        // Unlike the other account calls, this passes the stored UserName rather than the UserId.
        javaObject.Call ("ResetPhone", iceSdkParameter.UserName, phone, pas);
	}

	/// <summary>
	/// Resets the email.
	/// </summary>
	/// <param name="email">Email.</param>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void ResetEmail (string email, System.Action succeedCallback, System.Action<string, string> failedCallback)
	{		
		base.ResetEmail (email, succeedCallback, failedCallback);
		// Only the email is sent. No user id or name is attached.
		javaObject.Call ("ResetEmail", email);
	}

	/// <summary>
	/// Pays the by alipay.
	/// </summary>
	/// <param name="propId">Prop identifier.</param>
	/// <param name="OrderCreatedCallback">Order created callback.</param>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="AlipayFailedCallback">Alipay failed callback.</param>
	public override void PayByAlipay (string propId, System.Action<string> OrderCreatedCallback, System.Action<string> SucceedCallback, System.Action<string, string> AlipayFailedCallback)
	{
		base.PayByAlipay (propId, OrderCreatedCallback, SucceedCallback, AlipayFailedCallback);
		// Purchases are tied to the stored UserId. The order id comes back through an
		// "orderOnCreate" message.
		javaObject.Call ("PayByAlipay", iceSdkParameter.UserId, propId);  
	}

	/// <summary>
	/// Pays the by wechat.
	/// </summary>
	/// <param name="propId">Prop identifier.</param>
	/// <param name="OrderCreatedCallback">Order created callback.</param>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="WechatFailedCallback">Wechat failed callback.</param>
	public override void PayByWechat (string propId, System.Action<string> OrderCreatedCallback, System.Action<string> SucceedCallback, System.Action<string, string> WechatFailedCallback)
	{
		base.PayByWechat (propId, OrderCreatedCallback, SucceedCallback, WechatFailedCallback);
		javaObject.Call ("PayByWechat", iceSdkParameter.UserId, propId);  
	}

	/// <summary>
	/// Queries the orders.
	/// </summary>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	public override void QueryOrders (System.Action<List<string>> SucceedCallback, System.Action<string, string> FailedCallback)
	{
		base.QueryOrders (SucceedCallback, FailedCallback);
		// Results arrive as "LostOrderSucceed" or "LostOrderFailed" messages.
		javaObject.Call ("QueryOrders", iceSdkParameter.UserId);
	}

	/// <summary>
	/// Queries the paid.
	/// </summary>
	/// <param name="orderId">Order identifier.</param>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	public override void QueryPaid (string orderId, System.Action<OrderInfo> SucceedCallback, System.Action<string, string> FailedCallback)
	{
		base.QueryPaid (orderId, SucceedCallback, FailedCallback);
		javaObject.Call ("QueryPaid", orderId);
	}

	/// <summary>
	/// Creates the ice cloud.
	/// </summary>
	/// <param name="data_packet">Data_packet.</param>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	public override void CreateIceCloud (string data_packet, System.Action<string> SucceedCallback, System.Action<string, string> FailedCallback)
	{
		base.CreateIceCloud (data_packet, SucceedCallback, FailedCallback);
        // The native method names in the cloud calls begin with a lowercase letter. The strings
        // must match the Java side exactly.
        javaObject.Call ("createIceCloud", iceSdkParameter.UserId, data_packet);
	}

	/// <summary>
	/// Gets the ice cloud.
	/// </summary>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	public override void GetIceCloud (System.Action<string,string> SucceedCallback, System.Action<string,string> FailedCallback)
	{
		base.GetIceCloud (SucceedCallback, FailedCallback);
        javaObject.Call ("getIceCloud", iceSdkParameter.UserId);
	}

	/// <summary>
	/// Gets the rank list.
	/// </summary>
	/// <param name="Gtid">Gtid.</param>
	/// <param name="start">Start.</param>
	/// <param name="end">End.</param>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	public override void GetRankList (string Gtid, int start, int end, System.Action<List<RankListInfo>> SucceedCallback, System.Action<string, string> FailedCallback)
	{
		base.GetRankList (Gtid, start, end, SucceedCallback, FailedCallback);
		// start and end are passed as ints unchanged, with no range check on this side.
		javaObject.Call ("getRankList", Gtid, start, end);
	}

	/// <summary>
	/// Gets the user ranke.
	/// </summary>
	/// <param name="gtid">Gtid.</param>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	public override void GetUserRanke (string gtid, System.Action<RankListInfo> SucceedCallback, System.Action<string, string> FailedCallback)
	{
		base.GetUserRanke (gtid, SucceedCallback, FailedCallback);
        javaObject.Call ("getUserRanke", iceSdkParameter.UserId, gtid);
	}

	/// <summary>
	/// Gets the user range rank.
	/// </summary>
	/// <param name="gtid">Gtid.</param>
	/// <param name="preRank">Pre rank.</param>
	/// <param name="nextRank">Next rank.</param>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	public override void GetUserRangeRank (string gtid, int preRank, int nextRank, System.Action<List<RankListInfo>> SucceedCallback, System.Action<string, string> FailedCallback)
	{
		base.GetUserRangeRank (gtid, preRank, nextRank, SucceedCallback, FailedCallback);
		javaObject.Call ("GetUserRangeRank", iceSdkParameter.UserId, gtid, preRank, nextRank);
	}

	/// <summary>
	/// Commits the user score.
	/// </summary>
	/// <param name="Gtid">Gtid.</param>
	/// <param name="score">Score.</param>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	public override void CommitUserScore (string Gtid, float score, System.Action SucceedCallback, System.Action<string, string> FailedCallback)
	{
		base.CommitUserScore (Gtid, score, SucceedCallback, FailedCallback);
        // The score is passed as a float, so the Java parameter must accept a float.
        javaObject.Call ("commitUserScore", iceSdkParameter.UserId, Gtid, score);
	}

	/// <summary>
	/// Pay the specified productId, productName, productInfo, productPrice, SucceedCallback, FailedCallback and CancelCallback.
	/// </summary>
	/// <param name="productId">Product identifier.</param>
	/// <param name="productName">Product name.</param>
	/// <param name="productInfo">Product info.</param>
	/// <param name="productPrice">Product price.</param>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	/// <param name="CancelCallback">Cancel callback.</param>
	public override void Pay (string productId, string productName, string productInfo, string productPrice, System.Action<string,string> SucceedCallback, System.Action<string,string> FailedCallback, System.Action<string,string> CancelCallback)
	{
		base.Pay (productId, productName, productInfo, productPrice, SucceedCallback, FailedCallback, CancelCallback);
		// The native call is made before the non-null callbacks are stored here. A null argument
		// leaves the callback that was stored earlier in place.
		javaObject.Call ("Pay", productId, productName, productInfo, productPrice);

		if (SucceedCallback != null) {
			PaySucceedCallback = SucceedCallback;
		}
		if (FailedCallback != null) {
			PayFailedCallback = FailedCallback;
		}
		if (CancelCallback != null) {
			PayCancelCallback = CancelCallback;
		}   

	}

	/// <summary>
	/// Requests the reward.
	/// </summary>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	/// <param name="CancelCallback">Cancel callback.</param>
	public override void RequestReward (System.Action<List<PropInfo>> SucceedCallback, System.Action<string, string> FailedCallback, System.Action<string, string> CancelCallback)
	{
		base.RequestReward (SucceedCallback, FailedCallback, CancelCallback);
		javaObject.Call ("requestReward");
	}

	/// <summary>
	/// Gets the mall.
	/// </summary>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	public override void GetMall (System.Action<List<MallInfo>> SucceedCallback, System.Action<string, string> FailedCallback)
	{
		base.GetMall (SucceedCallback, FailedCallback);
		javaObject.Call ("getMall");
	}

	/// <summary>
	/// Gets the goods props.
	/// </summary>
	/// <param name="productId">Product identifier.</param>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	public override void GetGoodsProps (string productId, System.Action<List<PropInfo>> SucceedCallback, System.Action<string, string> FailedCallback)
	{
		base.GetGoodsProps (productId, SucceedCallback, FailedCallback);
		javaObject.Call ("getGoodsProps", productId);
	}

	/// <summary>
	/// 根据商店编号获取商品列表
	/// </summary>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	public override void GetGoods (string code_shop, System.Action<List<ProductInfo>> SucceedCallback, System.Action<string, string> FailedCallback)
	{
	    base.GetGoods (code_shop, SucceedCallback, FailedCallback);
		javaObject.Call ("getGoods", code_shop);
	}

	/// <summary>
	/// Requests the reward list.
	/// </summary>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void RequestRewardList (System.Action<List<RewardInfo>> succeedCallback, System.Action<string, string> failedCallback)
	{
		base.RequestRewardList (succeedCallback, failedCallback);
        javaObject.Call ("RequestRewardList", iceSdkParameter.UserId);
	}

	/// <summary>
	/// Gains the reward.
	/// </summary>
	/// <param name="rewardId">Reward identifier.</param>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void GainReward (string rewardId, System.Action<List<PropInfo>> succeedCallback, System.Action<string, string> failedCallback)
	{
		base.GainReward (rewardId, succeedCallback, failedCallback);
        javaObject.Call ("GainReward", iceSdkParameter.UserId, rewardId);
	}

	/// <summary>
	/// Checks for new reward, the specified isChange, succeedCallback and failedCallback.
	///
	/// /停服 isChange = true
	/// /经营模式的修改 isChange = false
	/// 
	/// </summary>
	/// <param name="isChange">If set to <c>true</c> is change.</param>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void CheckNewRewardNoView (bool isChange, System.Action<List<RewardInfo>> succeedCallback, System.Action<string,string> failedCallback)
	{
		base.CheckNewRewardNoView (isChange, succeedCallback, failedCallback);
        // isChange comes before the user id here, the reverse of the other calls. The summary
        // above gives true as the stop-service case and false as the business-mode change.
        javaObject.Call ("CheckNewRewardNoView", isChange, iceSdkParameter.UserId);
	}

	/// <summary>
	/// 增加求签功能
	/// </summary>
	/// <param name="data">签种Id</param>
	/// <param name="succeedCallback">Succeed callback.</param>
	/// <param name="failedCallback">Failed callback.</param>
	public override void QueryAlmanac (string data, System.Action<QuertAlmanacInfo> succeedCallback, System.Action<string, string> failedCallback)
	{
	    base.QueryAlmanac (data, succeedCallback, failedCallback);
		javaObject.Call ("QueryAlmanac", data);

	}

	/// <summary>
	/// Dos the bind.
	/// </summary>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	/// <param name="CancelCallback">Cancel callback.</param>
	public override void DoBind (System.Action SucceedCallback, System.Action<string,string> FailedCallback, System.Action CancelCallback)
	{ 
		base.DoBind (SucceedCallback, FailedCallback, CancelCallback);
		javaObject.Call ("DoBind");
	}

	/// <summary>
	/// Modifies the nickname.
	/// </summary>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	/// <param name="CancelCallback">Cancel callback.</param>
	public override void ModifyNickname (System.Action SucceedCallback, System.Action<string,string> FailedCallback, System.Action CancelCallback)
	{
		base.ModifyNickname (SucceedCallback, FailedCallback, CancelCallback);
		javaObject.Call ("ModifyNickname");
	}

	/// <summary>
	/// Checks for new reward.
	/// </summary>
	/// <param name="SucceedCallback">Succeed callback.</param>
	/// <param name="FailedCallback">Failed callback.</param>
	/// <param name="CancelCallback">Cancel callback.</param>
	public override void CheckNewReward (System.Action<List<PropInfo>> SucceedCallback, System.Action<string,string> FailedCallback, System.Action CancelCallback)
	{
		base.CheckNewReward (SucceedCallback, FailedCallback, CancelCallback);
		javaObject.Call ("CheckNewReward");
	}

	/// <summary>
	/// 测试吐司
	/// </summary>
	/// <param name="msg">Message.</param>
	public void ShowToast (string msg)
	{
		// The native method is named "Show", not ShowToast.
		javaObject.Call ("Show", msg);
	}

	/// <summary>
	/// 测试log
	/// </summary>
	/// <param name="msg">Message.</param>
	public void Log (string msg)
	{
		// The native method is named "BLog".
		javaObject.Call ("BLog", msg);
	}

	/// <summary>
	/// 监听的Android 消息
	/// </summary>
	/// <param name="msg">Message.</param>
	public void AndroidListener(string msg)
	{
		// Native messages arrive as "<code>&<json>". Only the first '&' splits, so element 1 is the
		// whole JSON, '&' included. A message with no '&' has no element 1, so any branch that
		// parses JSON would throw on the index.
		string[] strPackages = msg.Split (new char[] { '&' }, 2);

		// The text before the first '&' picks the branch. A code that matches no case is ignored
		// with no callback.
		string codeId = strPackages [0];

		switch (codeId) {
			
            //oreder创建成功回调
			case "orderOnCreate":
			{
				// The order field is passed on as its JsonData text form.
				if (OrderOnCreateCallback != null) {
					OrderOnCreateCallback ((JsonMapper.ToObject (strPackages [1]) ["order"]).ToString ());
				}
				break;
			}
                
            //支付成功的回调
			case "PaySucceed":
			{
				// Every pay outcome reads "code" and "result" as strings. A missing key makes the
				// indexer throw before any callback runs.
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				// PaySucceedCallback holds whatever was last stored, either by base.Pay or by the
				// assignments in Pay. A result therefore goes to the most recent caller's handler.
				if (PaySucceedCallback != null) {
					PaySucceedCallback (code, result);
				}
				break;
			}

            //支付取消的回调
			case "PayCancel":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				if (PayCancelCallback != null) {
					PayCancelCallback (code, result);
				}
				break;
			}

            //支付失败的回调
			case "PayFailed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				if (PayFailedCallback != null) {
					PayFailedCallback (code, result);
				}
				break;
			}

            //漏单查询成功
			case "LostOrderSucceed":
			{
				// Lost orders come as flat keys rather than a JSON array. For example, arraySize
				// "2" with order0 "A" and order1 "B" yields the list ["A","B"].
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				// This code is fixed to "0" and is not passed on. Only the list reaches the
				// callback.
				string code = "0";
				List<string> orders = new List<string> ();
				// arraySize must parse as an int. "0" gives an empty list, and a negative value
				// also gives an empty list, because the loop never runs. Each orderN with N below
				// arraySize must exist, or the indexer throws.
				int arraySize = int.Parse (jsonData ["arraySize"].ToString ());
				for (int index = 0; index < arraySize; index++) {
					string order = (jsonData ["order" + index]).ToString (); 
					orders.Add (order);
				}

				if (LostOrdersSucceedCallback != null) {
					LostOrdersSucceedCallback (orders);
				}
				break;
			}

            //漏单查询失败
			case "LostOrderFailed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				if (LostOrdersFailedCallback != null) {
					LostOrdersFailedCallback (code, result);
				}
				break;
			}

            //登录成功回调
			case "loginSucceed":
			{
				// The "code" is read but not forwarded. The user fields are copied one by one from
				// the JSON keys.
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);
				string code = (jsonData ["code"]).ToString ();
				UserInfo user = new UserInfo ();
				user.userId = (jsonData ["userId"]).ToString ();
				user.nickName = (jsonData ["nickName"]).ToString ();
				user.phone = (jsonData ["phone"]).ToString ();
				// The native key is "avatarUrl", while the C# property is spelled avatorUrl. Keep
				// these mapped by hand.
				user.avatorUrl = (jsonData ["avatarUrl"]).ToString ();
				// The native key "desc" maps to description. The mail field is not read from this
				// message, so it stays null on this path.
				user.description = (jsonData ["desc"]).ToString ();
				user.userType = (jsonData ["userType"]).ToString ();
				user.userName = (jsonData ["userName"]).ToString ();
				// UserId and UserName are stored before the success callback runs. The callback
				// can then issue calls that send iceSdkParameter.UserId, and those calls see the
				// new login. Later calls such as ModifyUserInfo, pay, cloud save, reward and rank
				// calls depend on these values.
				iceSdkParameter.UserId = user.userId;
				iceSdkParameter.UserName = user.userName;
					
				if (LoginSucceedCallback != null) {
					LoginSucceedCallback (user);
				}
							
				break;
			}

            //登录失败回调
			case "loginFailed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				if (LoginFailedCallback != null) {
					LoginFailedCallback (code, result);
				}
				break;
			}

            //登录取消回调
			case "loginCancel":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				// code and result are parsed but dropped, because LoginCancelCallback takes no
				// arguments. The parse still runs first and throws if either key is missing.
				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				if (LoginCancelCallback != null) {
					LoginCancelCallback ();
				}
				break;
			}

            //同步数据成功
			case "createIceCloudSucceed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();
							
				if (CreateIceCloudSucceedCallback != null) {
					// Only "result" reaches the create-cloud success handler. Get-cloud success
					// passes both code and result.
					CreateIceCloudSucceedCallback (result);
				}
				break;
			}
			
            //同步数据失败
			case "createIceCloudFailed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();
				if (CreateIceCloudFaildCallback != null) {
					CreateIceCloudFaildCallback (code,result);
				}
				break;
			}

            //下载数据成功
			case "getIceCloudSucceed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();
							
				if (GetIceCloudSucceedCallback != null) {
					GetIceCloudSucceedCallback (code,result);
				}
				break;
			}

            //查询数据失败
			case "getIceCloudFailed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				if (GetIceCloudFailedCallback != null) {
					GetIceCloudFailedCallback (code,result);
				}
				break;
			}

            //领取成功
			case "gainReward":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				// Props use paired flat keys propIdN and propCountN. For example, arraySize 2 with
				// propId0 "a", propCount0 "3", propId1 "b" and propCount1 "1" gives two PropInfo
				// entries, (a,3) and (b,1). A count that does not parse as an int throws partway
				// through, and no callback fires.
				int arraySize = int.Parse((jsonData ["arraySize"]).ToString ());
				List<PropInfo> props = new List<PropInfo>();
				for(int i=0; i < arraySize; i++)
				{
					PropInfo propInfo = new PropInfo();
					propInfo.id = (jsonData ["propId"+i]).ToString () ;
					propInfo.count = int.Parse(jsonData["propCount"+i].ToString());
					props.Add(propInfo);
				}
                
				// A "gainReward" message goes to RequestRewardSucceedCallback. Whichever handler
				// was last stored there receives it.
				if (RequestRewardSucceedCallback != null) {
					RequestRewardSucceedCallback (props);
				}
				break;
			}

            //领取关闭回调
			case "requestRewardClosed":
			{

				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				// A closed reward view is reported through the cancel callback with its code and
				// result.
				if (RequestRewardCancelCallback != null) {
					RequestRewardCancelCallback (code, result);
				}
				break;
			}

            //领取失败
			case "requestRewardFailed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				if (RequestRewardFailedCallback != null) {
					RequestRewardFailedCallback (code, result);
				}
				break;
			}

            //获取商城列表的成功回调
			case "getMallSucceed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();				
				// Mall entries use mallIdN, mallIconN, mallNameN and mallDescN for N from 0 to
				// arraySize-1. All four keys are needed for every index.
				int arraySize = int.Parse((jsonData ["arraySize"]).ToString ());
				List<MallInfo> mallInfos = new List<MallInfo>();
				for(int i=0; i < arraySize; i++)
				{
					MallInfo mallInfo = new MallInfo();
					mallInfo.id = (jsonData ["mallId"+i]).ToString () ;
					mallInfo.icon = (jsonData ["mallIcon"+i]).ToString () ;
					mallInfo.name = (jsonData ["mallName"+i]).ToString () ;
					mallInfo.desc = (jsonData ["mallDesc"+i]).ToString () ;
					mallInfos.Add(mallInfo);
				}

				if (GetMallSucceedCallback != null) {
					GetMallSucceedCallback (mallInfos);
				}
				break;
			}

            //获取商城列表失败
			case "getMallFailed":
			{

				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				if (GetMallFailedCallback != null) {
					GetMallFailedCallback (code, result);
				}
				break;
			}

            //获取商品道具成功回调
			case "getGoodsPropsSucceed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				// This uses the same propIdN/propCountN layout as the "gainReward" branch.
				int arraySize = int.Parse((jsonData ["arraySize"]).ToString ());
				List<PropInfo> props = new List<PropInfo>();
				for(int i=0; i < arraySize; i++)
				{
					PropInfo propInfo = new PropInfo();
					propInfo.id = (jsonData ["propId"+i]).ToString () ;
					propInfo.count = int.Parse(jsonData["propCount"+i].ToString());
					props.Add(propInfo);
				}

				if (GetGoodsPropsSucceedCallback != null) {
					GetGoodsPropsSucceedCallback (props);
				}
				break;
			}

            //获取商品道具失败回调
			case "getGoodsPropsFailed":
			{

				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				if (GetGoodsPropsFailedCallback != null) {
					GetGoodsPropsFailedCallback (code, result);
				}
				break;
			}

            //获取排行榜的成功回调
			case "getRankListSucceed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				// Rank rows use avatarUrlN, nickNameN, rankN, scoreN and userIdN. rankN must parse
				// as an int, while scoreN is kept as text.
				int arraySize = int.Parse((jsonData ["arraySize"]).ToString ());
				List<RankListInfo> rankListInfos = new List<RankListInfo>();
				for(int i=0; i < arraySize; i++)
				{
					RankListInfo rankListInfo = new RankListInfo();
					
					rankListInfo.headportrait_url= jsonData["avatarUrl"+i].ToString();
					rankListInfo.nick_name= jsonData["nickName"+i].ToString();
					rankListInfo.rank_index = int.Parse(jsonData["rank"+i].ToString());
					rankListInfo.score= jsonData["score"+i].ToString();
					rankListInfo.user_id= jsonData["userId"+i].ToString();

					rankListInfos.Add(rankListInfo);
				}
				if (GetRankListSucceedCallback != null) {
					GetRankListSucceedCallback (rankListInfos);
				}
				break;
			}

            //获取排行榜的失败回调
			case "getRankListFailed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				if (GetRankListFailedCallback != null) {
					GetRankListFailedCallback (code, result);
				}
				break;
			}

            //查询用户排名的成功回调
			case "getUserRankeSucceed":
			{

				// A single user's rank uses the same keys as a rank row, with no index suffix. No
				// "code" is read here.
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				RankListInfo rankListInfo = new RankListInfo();
					
				rankListInfo.headportrait_url= jsonData["avatarUrl"].ToString();
				rankListInfo.nick_name= jsonData["nickName"].ToString();
				// rank must be an integer string. A non-numeric value throws before the callback
				// runs.
				rankListInfo.rank_index = int.Parse(jsonData["rank"].ToString());
				rankListInfo.score= jsonData["score"].ToString();
				rankListInfo.user_id= jsonData["userId"].ToString();
				if (GetUserRankeSucceedCallback != null) {
					GetUserRankeSucceedCallback (rankListInfo);
				}
				break;
			}

            //查询用户排名的失败回调
			case "getUserRankeFailed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				if (GetUserRankeFailedCallback != null) {
					GetUserRankeFailedCallback (code, result);
				}
				break;
			}

            //提交成绩成功的回调
			case "commitUserScoreSucceed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				if (CommitUserScoreSucceedCallback != null) {
					// The success callback takes no arguments, so the parsed code and result are
					// not passed on.
					CommitUserScoreSucceedCallback ();
				}
				break;
			}


            //提交成绩失败的回调
			case "commitUserScoreFailed":
			{
				JsonData jsonData = JsonMapper.ToObject (strPackages [1]);

				string code = (jsonData ["code"]).ToString ();
				string result = (jsonData ["result"]).ToString ();

				if (CommitUserScoreFailedCallback != null) {
					CommitUserScoreFailedCallback (code, result);
				}
				break;
			}
			
			
		}            

	}
}

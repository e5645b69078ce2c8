/*
 * Receives callbacks from the native SDK plugin on a GameObject that survives scene loads, and
 * hands each one to the platform implementation held in the static ICESDK. Awake must run first.
 * It records the object's name, keeps the object alive, and creates a fresh ICESDKParameter. For
 * Android it then gets the Java bridge object, gives it this object's name, and builds the
 * ICESDK_Android wrapper. Every callback below is a one-line forwarder that passes the raw msg
 * string, unparsed, to the method of the same name on ICESDK, so the handling of each message
 * lives in the platform class.
 */
using UnityEngine;

/// <summary>
/// 封装底层Android和IOS回调监听。回调到ICESDKListener
/// </summary>
public class ICESDKCenter : MonoBehaviour
{
    /// <summary>
    /// Chooses which branches Awake runs. Both enters the Android branch and then the iOS branch in
    /// turn.
    /// </summary>
    public enum PlatformEnum
    {
        IOS, Android, Both
    }

    /// <summary>
    /// Awake replaces this with a new empty instance, so values assigned before Awake do not
    /// survive.
    /// </summary>
    public ICESDKParameter ICESDKParameter { get; set; }

    /// <summary>
    /// 插件对象
    /// </summary>
    public static ICESDK_Base ICESDK { get; private set; }

    /// <summary>
    /// 插件暴露的Android共多对象
    /// </summary>
    public AndroidJavaObject javaObject { get; private set; }

    /// <summary>
    ///  Unity端调用插件的方法都会将当前物体的名字传过去
    /// </summary>
    static string Name;

    /// <summary>
    /// 选择SDK运行平台，默认运行在Android和IOS平台,可以选择指定的平台。
    /// </summary>
    [HideInInspector]
    public PlatformEnum SelectPlatform = PlatformEnum.Both;


    /// <summary>
    /// Name and ICESDK are static. If a second ICESDKCenter wakes, its name and its platform object
    /// overwrite the first one's for every caller.
    /// </summary>
    private void Awake()
    {
        // 保存当期对象名字
        Name = gameObject.name;
        // Keeping the object across scene loads keeps a receiver with the recorded name alive for
        // callbacks that arrive after the scene changes.
        DontDestroyOnLoad(gameObject);

        ICESDKParameter = new ICESDKParameter();

        // This branch runs with the default Both or with Android. With IOS alone, this method
        // leaves javaObject and ICESDK unassigned.
        if (SelectPlatform == PlatformEnum.Android || SelectPlatform == PlatformEnum.Both)
        {
            // The bridge class is looked up by its fully qualified Java name, so this string must
            // match the class packaged in the Android plugin.
            AndroidJavaClass ajc = new AndroidJavaClass("ixdelin.unitysdk.IxdelinBridge");

            // 插件
            javaObject = ajc.CallStatic<AndroidJavaObject>("Instance");
            // 传入当前对象的名字给插件
            javaObject.Call(AndroidFuncName.GetUGOName, Name);
            // The bridge object and the name handoff are done before this line, so javaObject is
            // already set on this center when the Android wrapper is created.
            ICESDK = new ICESDK_Android(this);
        }

        if (SelectPlatform == PlatformEnum.IOS || SelectPlatform == PlatformEnum.Both)
        {
            
        }
    }


    #region 回调到业务层

    //######################################  暴露给插件回调方法  ######################################

    /// <summary>
    /// 回调到业务层(AndroidJavaProxy)。
    /// 只是接收Android返回数据，
    /// 对接业务层使用ICESDKListener的对象。
    /// 安卓返回的消息放在msg字符串,使用JsonMapper.ToObject解析。
    /// @msg 
    /// </summary>
    /// <param name="msg"></param>
    public void AndroidListener(string msg)
    {
        (ICESDK as ICESDK_Android).AndroidListener(msg);
    }

    /// <summary>
    /// Each receiver from here to the end assumes Awake has already assigned ICESDK. Native code
    /// reaches these public methods by name on this GameObject, so renaming one stops that callback
    /// from arriving.
    /// </summary>
    public void SDKLoginListener_succeed(string msg)
    {
        ICESDK.SDKLoginListener_succeed(msg);
    }

    public void SDKLoginListener_failed(string msg)
    {
        ICESDK.SDKLoginListener_failed(msg);
    }

    public void SDKLoginListener_cancel(string msg)
    {
        ICESDK.SDKLoginListener_cancel(msg);
    }

    /// <summary>
    /// Registration results, ordinary and by phone, use the same _succeed/_failed pairing as the
    /// logins, each passing msg through unchanged.
    /// </summary>
    public void OrdinalRegister_succeed(string msg)
    {
        ICESDK.OrdinalRegister_succeed(msg);
    }

    public void OrdinalRegister_failed(string msg)
    {
        ICESDK.OrdinalRegister_failed(msg);
    }

    public void RequestVerifyCode_succeed(string msg)
    {
        ICESDK.RequestVerifyCode_succeed(msg);
    }

    public void RequestVerifyCode_failed(string msg)
    {
        ICESDK.RequestVerifyCode_failed(msg);
    }

    public void PhoneRegister_succeed(string msg)
    {
        ICESDK.PhoneRegister_succeed(msg);
    }

    public void PhoneRegister_failed(string msg)
    {
        ICESDK.PhoneRegister_failed(msg);
    }

    public void NormalLogin_succeed(string msg)
    {
        ICESDK.NormalLogin_succeed(msg);
    }

    public void NormalLogin_failed(string msg)
    {
        ICESDK.NormalLogin_failed(msg);
    }

    /// <summary>
    /// Tourist and unique-tourist logins have separate receivers, so which method is called already
    /// tells the platform class which kind of login finished.
    /// </summary>
    public void TouristLogin_succeed(string msg)
    {
        ICESDK.TouristLogin_succeed(msg);
    }

    public void TouristLogin_failed(string msg)
    {
        ICESDK.TouristLogin_failed(msg);
    }

    public void UniqueTouristLogin_succeed(string msg)
    {
        ICESDK.UniqueTouristLogin_succeed(msg);
    }

    public void UniqueTouristLogin_failed(string msg)
    {
        ICESDK.UniqueTouristLogin_failed(msg);
    }

    public void WechatLogin_succeed(string msg)
    {
        ICESDK.WechatLogin_succeed(msg);
    }

    public void WechatLogin_failed(string msg)
    {
        ICESDK.WechatLogin_failed(msg);
    }

    public void QQLogin_succeed(string msg)
    {
        ICESDK.QQLogin_succeed(msg);
    }

    public void QQLogin_failed(string msg)
    {
        ICESDK.QQLogin_failed(msg);
    }

    /// <summary>
    /// Nickname change and binding, like the SDK login above, also have a _cancel receiver, so
    /// these flows end in one of three outcomes rather than two.
    /// </summary>
    public void ModifyNickname_succeed(string msg)
    {
        ICESDK.ModifyNickname_succeed(msg);
    }

    public void ModifyNickname_failed(string msg)
    {
        ICESDK.ModifyNickname_failed(msg);
    }

    public void ModifyNickname_cancel(string msg)
    {
        ICESDK.ModifyNickname_cancel(msg);
    }

    public void DoBind_succeed(string msg)
    {
        ICESDK.DoBind_succeed(msg);
    }

    public void DoBind_failed(string msg)
    {
        ICESDK.DoBind_failed(msg);
    }

    public void DoBind_cancel(string msg)
    {
        ICESDK.DoBind_cancel(msg);
    }

    /// <summary>
    /// User info, password, phone and email changes have only success and failure receivers, with
    /// no cancel outcome.
    /// </summary>
    public void ModifyUserInfo_succeed(string msg)
    {
        ICESDK.ModifyUserInfo_succeed(msg);
    }

    public void ModifyUserInfo_failed(string msg)
    {
        ICESDK.ModifyUserInfo_failed(msg);
    }

    public void ModifyPas_succeed(string msg)
    {
        ICESDK.ModifyPas_succeed(msg);
    }

    public void ModifyPas_failed(string msg)
    {
        ICESDK.ModifyPas_failed(msg);
    }

    public void BindPhone_succeed(string msg)
    {
        ICESDK.BindPhone_succeed(msg);
    }

    public void BindPhone_failed(string msg)
    {
        ICESDK.BindPhone_failed(msg);
    }

    public void BindEmail_succeed(string msg)
    {
        ICESDK.BindEmail_succeed(msg);
    }

    public void BindEmail_failed(string msg)
    {
        ICESDK.BindEmail_failed(msg);
    }

    public void ResetPhone_succeed(string msg)
    {
        ICESDK.ResetPhone_succeed(msg);
    }

    public void ResetPhone_failed(string msg)
    {
        ICESDK.ResetPhone_failed(msg);
    }

    public void ResetEmail_succeed(string msg)
    {
        ICESDK.ResetEmail_succeed(msg);
    }

    public void ResetEmail_failed(string msg)
    {
        ICESDK.ResetEmail_failed(msg);
    }

    /// <summary>
    /// Cloud create and get receivers differ in letter case (SDKCreate versus SDKget), and each
    /// name must be kept exactly as written because delivery is by name.
    /// </summary>
    public void SDKCreateIceCloudListener_succeed(string msg)
    {
        ICESDK.SDKCreateIceCloudListener_succeed(msg);
    }

    public void SDKCreateIceCloudListener_failed(string msg)
    {
        ICESDK.SDKCreateIceCloudListener_failed(msg);
    }

    public void SDKgetIceCloudListener_succeed(string msg)
    {
        ICESDK.SDKgetIceCloudListener_succeed(msg);
    }

    public void SDKgetIceCloudListener_failed(string msg)
    {
        ICESDK.SDKgetIceCloudListener_failed(msg);
    }


    /// <summary>
    /// Rank list, user rank and score commit callbacks pass msg straight through; any reading of
    /// rank data happens in the platform class.
    /// </summary>
    public void SDKGetRankListListener_succeed(string msg)
    {
        ICESDK.SDKGetRankListListener_succeed(msg);
    }

    public void SDKGetRankListListener_failed(string msg)
    {
        ICESDK.SDKGetRankListListener_failed(msg);
    }

    public void SDKGetUserRankListener_succeed(string msg)
    {
        ICESDK.SDKGetUserRankListener_succeed(msg);
    }

    public void SDKGetUserRankListener_failed(string msg)
    {
        ICESDK.SDKGetUserRankListener_failed(msg);
    }

    public void SDKCommitUserScoreListener_succeed(string msg)
    {
        ICESDK.SDKCommitUserScoreListener_succeed(msg);
    }

    public void SDKCommitUserScoreListener_failed(string msg)
    {
        ICESDK.SDKCommitUserScoreListener_failed(msg);
    }


    /// <summary>
    /// Range rank is a separate pair from the user rank receivers above and forwards to its own
    /// ICESDK method.
    /// </summary>
    public void GetUserRangeRank_succeed(string msg)
    {
        ICESDK.GetUserRangeRank_succeed(msg);
    }

    public void GetUserRangeRank_failed(string msg)
    {
        ICESDK.GetUserRangeRank_failed(msg);
    }

    /// <summary>
    /// Reward request and reward check include a _cancel receiver, while the reward list and
    /// gain-reward results below have only success and failure.
    /// </summary>
    public void RequestReward_succeed(string msg)
    {
        ICESDK.RequestReward_succeed(msg);
    }

    public void RequestReward_failed(string msg)
    {
        ICESDK.RequestReward_failed(msg);
    }

    public void RequestReward_cancel(string msg)
    {
        ICESDK.RequestReward_cancel(msg);
    }

    public void CheckNewReward_succeed(string msg)
    {
        ICESDK.CheckNewReward_succeed(msg);
    }

    public void CheckNewReward_failed(string msg)
    {
        ICESDK.CheckNewReward_failed(msg);
    }

    public void CheckNewReward_cancel(string msg)
    {
        ICESDK.CheckNewReward_cancel(msg);
    }

    public void RequestRewardList_succeed(string msg)
    {
        ICESDK.RequestRewardList_succeed(msg);
    }

    public void RequestRewardList_failed(string msg)
    {
        ICESDK.RequestRewardList_failed(msg);
    }

    public void GainReward_succeed(string msg)
    {
        ICESDK.GainReward_succeed(msg);
    }

    public void GainReward_failed(string msg)
    {
        ICESDK.GainReward_failed(msg);
    }

    /// <summary>
    /// The NoView variants, here and for the notice dialog and gift exchange below, have no _cancel
    /// receiver, unlike their counterparts with a view.
    /// </summary>
    public void CheckNewRewardNoView_succeed(string msg)
    {
        ICESDK.CheckNewRewardNoView_succeed(msg);
    }

    public void CheckNewRewardNoView_failed(string msg)
    {
        ICESDK.CheckNewRewardNoView_failed(msg);
    }

    public void QueryAlmanac_succeed(string msg)
    {
        ICESDK.QueryAlmanac_succeed(msg);
    }

    public void QueryAlmanac_failed(string msg)
    {
        ICESDK.QueryAlmanac_failed(msg);
    }

    /// <summary>
    /// Mall, goods-props and goods results arrive on three separate receiver pairs, each forwarding
    /// to its own ICESDK method.
    /// </summary>
    public void SDKGetMallListener_succeed(string msg)
    {
        ICESDK.SDKGetMallListener_succeed(msg);
    }

    public void SDKGetMallListener_failed(string msg)
    {
        ICESDK.SDKGetMallListener_failed(msg);
    }

    public void SDKGetGoodsPropsListener_succeed(string msg)
    {
        ICESDK.SDKGetGoodsPropsListener_succeed(msg);
    }

    public void SDKGetGoodsPropsListener_failed(string msg)
    {
        ICESDK.SDKGetGoodsPropsListener_failed(msg);
    }

    public void SDKGetGoodsListener_succeed(string msg)
    {
        ICESDK.SDKGetGoodsListener_succeed(msg);
    }

    public void SDKGetGoodsListener_failed(string msg)
    {
        ICESDK.SDKGetGoodsListener_failed(msg);
    }

    /// <summary>
    /// The server time result is forwarded as the raw string; no conversion to a time value happens
    /// in this class.
    /// </summary>
    public void GetServerTime_succeed(string msg)
    {
        ICESDK.GetServerTime_succeed(msg);
    }

    public void GetServerTime_failed(string msg)
    {
        ICESDK.GetServerTime_failed(msg);
    }

    /// <summary>
    /// The ShowNitice spelling must stay as written, since the method name is the key the native
    /// side uses to deliver the message.
    /// </summary>
    public void ShowNiticeDialog_succeed(string msg)
    {
        ICESDK.ShowNiticeDialog_succeed(msg);
    }

    public void ShowNiticeDialog_failed(string msg)
    {
        ICESDK.ShowNiticeDialog_failed(msg);
    }

    public void ShowNiticeDialog_cancel(string msg)
    {
        ICESDK.ShowNiticeDialog_cancel(msg);
    }

    public void ShowNiticeDialogNoView_succeed(string msg)
    {
        ICESDK.ShowNiticeDialogNoView_succeed(msg);
    }

    public void ShowNiticeDialogNoView_failed(string msg)
    {
        ICESDK.ShowNiticeDialogNoView_failed(msg);
    }

    public void GiftExchange_succeed(string msg)
    {
        ICESDK.GiftExchange_succeed(msg);
    }

    public void GiftExchange_failed(string msg)
    {
        ICESDK.GiftExchange_failed(msg);
    }

    public void GiftExchange_cancel(string msg)
    {
        ICESDK.GiftExchange_cancel(msg);
    }

    public void GiftExchangeNoView_succeed(string msg)
    {
        ICESDK.GiftExchangeNoView_succeed(msg);
    }

    public void GiftExchangeNoView_failed(string msg)
    {
        ICESDK.GiftExchangeNoView_failed(msg);
    }


    /// <summary>
    /// Each payment channel has an order-created receiver in addition to its success and failure
    /// receivers.
    /// </summary>
    public void PayByAlipayOrderCreated(string msg)
    {
        ICESDK.PayByAlipayOrderCreated(msg);
    }

    public void PayByAlipaySucceed(string msg)
    {
        ICESDK.PayByAlipaySucceed(msg);
    }

    public void PayByAlipayFailed(string msg)
    {
        ICESDK.PayByAlipayFailed(msg);
    }

    public void PayByWechatOrderCreated(string msg)
    {
        ICESDK.PayByWechatOrderCreated(msg);
    }

    public void PayByWechatSucceed(string msg)
    {
        ICESDK.PayByWechatSucceed(msg);
    }

    /// <summary>
    /// PayByWechatfailed has a lower-case f, unlike its neighbours, and must keep matching the name
    /// the native side sends.
    /// </summary>
    public void PayByWechatfailed(string msg)
    {
        ICESDK.PayByWechatfailed(msg);
    }

    /// <summary>
    /// Order and paid-status queries close the list with plain Succeed/Failed pairs and no cancel
    /// receiver.
    /// </summary>
    public void QueryOrdersSucceed(string msg)
    {
        ICESDK.QueryOrdersSucceed(msg);
    }

    public void QueryOrdersFailed(string msg)
    {
        ICESDK.QueryOrdersFailed(msg);
    }

    public void QueryPaidSucceed(string msg)
    {
        ICESDK.QueryPaidSucceed(msg);
    }

    public void QueryPaidFailed(string msg)
    {
        ICESDK.QueryPaidFailed(msg);
    }

    #endregion
}

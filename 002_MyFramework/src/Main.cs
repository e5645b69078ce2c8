/*
 * Drives an SDK test screen: most public methods make one call on iceSdk and show the outcome with
 * UnityTip.instance.ShowUnityTip. InitSDK has to run first, because it assigns iceSdk from
 * ICESDKCenter and initializes it, and every other method dereferences iceSdk directly. Most calls
 * take a success delegate and a failure delegate that receives two strings; some also take a
 * cancel delegate. A few success callbacks store ids in fields that later calls read: orderId for
 * QueryPaid, mallId for GetGoods and rewardId for GainReward. Those later calls therefore depend
 * on the earlier ones having succeeded.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Every public method takes no arguments, so each can be bound directly to a UI button's OnClick
/// in the Inspector.
/// </summary>
public class Main : MonoBehaviour
{
    /// <summary>
    /// Public, so it may also be assigned in the Inspector, but InitSDK overwrites it; while it is
    /// null, every SDK call below throws NullReferenceException.
    /// </summary>
    public ICESDK_Base iceSdk;
    /// <summary>
    /// Written only by the first delegate of PayByAlipay or PayByWechat; QueryPaid sends null until
    /// one of them has run.
    /// </summary>
    private string orderId;
    /// <summary>
    /// Written by GetMallSucceed from the first mall returned; GetGoods passes null if GetMall has
    /// not succeeded yet.
    /// </summary>
    private string mallId;
    /// <summary>
    /// Written by RequestRewardList from its first entry and read by GainReward.
    /// </summary>
    public string rewardId;
    void Start()
    {
        // Unity runs Awake on objects active at scene load before any Start, so instance is set
        // here only if the tip object starts active; this call also reactivates the tip that Awake
        // hid.
        UnityTip.instance.ShowUnityTip("xxxxx");
    }
    public void InitSDK()
    {
        iceSdk = ICESDKCenter.ICESDK;
        iceSdk.Init("YOUR_APP_ID",
            "YOUR_PUBLIC_KEY", 
            "",
            "123456", "123456", "123456", "123456",false);
        // Runs after Init has returned, so debug mode is switched on only once initialization has
        // been called.
        iceSdk.SetIsDebug(true);
    }
    public void TestButton()
    {
        
    }
    public void OrdinalRegisterTset()
    {
        // The success delegate takes no argument, while the failure delegate gets two strings,
        // shown joined by two spaces.
        iceSdk.OrdinalRegister("testuser88", "testuser88", "testuser@mail.example", () =>
        {
            UnityTip.instance.ShowUnityTip("注册成功");
        }
        , (arg1, arg2) =>
        {
            UnityTip.instance.ShowUnityTip("注册失败:" + arg1 + "  " + arg2);
        });
    }
    public void RequestVerifyCodeTest()
    {
        // The first argument is the calling prefix and the second the number; the success value is
        // appended straight after the text with no separator.
        iceSdk.RequestVerifyCode("+86", "13000000006",(obj)=> {
            UnityTip.instance.ShowUnityTip("获取验证码"+obj);
           
        },(arg1,arg2)=>{
            UnityTip.instance.ShowUnityTip("获取验证码"+ arg1+"   "+arg2);
        });
    }
    public void PhoneRegister()
    {
        iceSdk.PhoneRegister("13000000008", "testuser", () =>
        {
            UnityTip.instance.ShowUnityTip("注册成功");
        }
        , (arg1, arg2) =>
        {
            UnityTip.instance.ShowUnityTip("注册失败:" + arg1 + "  " + arg2);
        });
    }
    public void NormalLoginTest()
    {
        // Success receives an object that is shown through ToString; the TouristLogin,
        // UniqueTouristLogin, WechatLogin and QQLogin tests below follow the same pattern.
        iceSdk.NormalLogin("testuser88", "testuser88", (obj) =>
        {
            UnityTip.instance.ShowUnityTip("登录成功:" + obj.ToString());
        }
        , (arg1, arg2) =>
        {
            UnityTip.instance.ShowUnityTip("登录失败:" + arg1+"  "+arg2);
        });
    }
    public void TouristLoginTest()
    {
        iceSdk.TouristLogin((obj) =>
        {
            UnityTip.instance.ShowUnityTip("登录成功:" + obj.ToString());
        }
        , (arg1, arg2) =>
        {
            UnityTip.instance.ShowUnityTip("登录失败:" + arg1 + "  " + arg2);
        });
    }
    public void UniqueTouristLoginTest()
    {
        iceSdk.UniqueTouristLogin((obj) =>
        {
            UnityTip.instance.ShowUnityTip("登录成功:" + obj.ToString());
        }
        , (arg1, arg2) =>
        {
            UnityTip.instance.ShowUnityTip("登录失败:" + arg1 + "  " + arg2);
        });
    }
    public void WechatLoginTest()
    {
        iceSdk.WechatLogin((obj) =>
        {
            UnityTip.instance.ShowUnityTip("登录成功:" + obj.ToString());
        }
        , (arg1, arg2) =>
        {
            UnityTip.instance.ShowUnityTip("登录失败:" + arg1 + "  " + arg2);
        });
    }
    public void QQLoginTest()
    {
        iceSdk.QQLogin((obj) =>
        {
            UnityTip.instance.ShowUnityTip("登录成功:" + obj.ToString());
        }
        , (arg1, arg2) =>
        {
            UnityTip.instance.ShowUnityTip("登录失败:" + arg1 + "  " + arg2);
        });
    }
    public void DoBind()
    {
        // Takes three delegates: success with no argument, failure with two strings, and a
        // parameterless third one used for the cancel path. ModifyNickname below has the same
        // shape.
        iceSdk.DoBind(() =>
        {
            UnityTip.instance.ShowUnityTip("成功");
        }
        , (arg1, arg2) =>
        {
            UnityTip.instance.ShowUnityTip("失败:" + arg1 + "  " + arg2);
        }, () =>
        {
            UnityTip.instance.ShowUnityTip("取消:窗口关闭");
        });
        
    }
    public void ModifyNickName()
    {
        iceSdk.ModifyNickname(()=> {
            UnityTip.instance.ShowUnityTip("成功:");

        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("失败:" + arg1 + "  " + arg2);
        }, () => {
            UnityTip.instance.ShowUnityTip("取消:窗口关闭");
        });
       
    }
    public void ModifyUserInfo()
    {
        // All four values are passed as fixed strings; success has no argument.
        iceSdk.ModifyUserInfo("testnick", "123zxy", "13000000007", "testuser33445", ()=> {
            UnityTip.instance.ShowUnityTip("修改用户信息成功:");
        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("修改用户信息失败:" + arg1 + "  " + arg2);
        });
    }
    public void ModifyPas()
    {
        iceSdk.ModifyPas("testuser88", "testuser66", ()=> {
            UnityTip.instance.ShowUnityTip("修改用户密码成功:");
        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("修改用户密码失败:" + arg1 + "  " + arg2);
        });
    }
    public void BindPhone()
    {
        iceSdk.BindPhone("13000000000", "testuser66",()=> {
            UnityTip.instance.ShowUnityTip("绑定手机成功:");
        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("绑定手机失败:" + arg1 + "  " + arg2);
        });

    }
    public void BindEmail()
    {
        iceSdk.BindEmail("testuser111@mail.example", "testuser111", () => {
            UnityTip.instance.ShowUnityTip("绑定邮箱成:");
        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("绑定邮箱:" + arg1 + "  " + arg2);
        });
    }
    public void ResetPhone()
    {
        iceSdk.ResetPhone("13000000000", "testuser1111",()=> {
            UnityTip.instance.ShowUnityTip("手机重置密码成功:");
        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("手机重置:" + arg1 + "  " + arg2);
        });
    }
    public void ResetEmail()
    {
     
        // Takes only the address plus success and failure, with no second string as in ResetPhone.
        iceSdk.ResetEmail("testuser111@mail.example", () => {
            UnityTip.instance.ShowUnityTip("请查看邮箱");
        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("邮箱:"+ arg1 + "  " + arg2);
        });
    }
    public void PayByAlipay()
    {
        iceSdk.PayByAlipay("gold6", (obj) => {
            // The first delegate's string is kept as orderId rather than shown; the second and
            // third delegates report success and failure.
            orderId = obj;
        }, (obj) => {
           
            UnityTip.instance.ShowUnityTip("支付宝支付:" + obj);
        }, (arg1,arg2)=> {
            UnityTip.instance.ShowUnityTip("支付宝支付:" + arg1+"  "+arg2);
        });
    }
    public void PayByWechat()
    {
        // Same flow as PayByAlipay: the first delegate overwrites orderId, so QueryPaid checks
        // whichever pay call reported last.
        iceSdk.PayByWechat("gold6", (obj) => {
            orderId = obj;
        }, (obj) => {
            UnityTip.instance.ShowUnityTip("微信支付:" + obj);
        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("微信支付:" + arg1 + "  " + arg2);
        });
    }
    public void LostOrderSDK()
    {
        
        iceSdk.QueryOrders((orderIds) =>
        {
            // Each id is prefixed with a newline, so ids "a" and "b" give "\na\nb" and an empty
            // result leaves only the prefix text.
            string orderLines = string.Empty;
            foreach (var item in orderIds)
            {
                orderLines += "\n";
                orderLines += item;
            }
            UnityTip.instance.ShowUnityTip("漏单查询" + orderLines);

        }, (code, result) =>
        {
            UnityTip.instance.ShowUnityTip("失败" + result);
        });
    }
    public void QueryPaid()
    {
        // Sends orderId as it stands, which is null until a pay call's first delegate has run.
        iceSdk.QueryPaid(orderId,(obj)=> {
            UnityTip.instance.ShowUnityTip("查询订单是否支付:"+obj.ToString());
        },(arg1,arg2)=> {
            // Unlike most failure texts, the two strings are joined with no separator.
            UnityTip.instance.ShowUnityTip("查询订单是否支付失败："+arg1+ arg2);
        });
    }
    public void LoginSDK()
    {
       
        // LoginSucced receives a UserInfo, LoginFailed gets the two failure strings and
        // LoginCancel gets nothing.
        iceSdk.Login(true,LoginSucced, LoginFailed, LoginCancel);

    }
    private void LoginSucced(UserInfo userinfo)
    {
        UnityTip.instance.ShowUnityTip(userinfo.ToString());
    }
    private void LoginFailed(string code, string result)
    {
        // Only the second string is shown; code is dropped.
        UnityTip.instance.ShowUnityTip("失败" + result);
    }
    private void LoginCancel()
    {
        UnityTip.instance.ShowUnityTip("取消");
    }
    public void PaySDK()
    {
        // Success here gets a code plus an info object, and both the failure and cancel delegates
        // receive two strings.
        iceSdk.Pay("gold6", "测试商品", "测试商品", "1", (scode, succedInfo) =>
        {
            UnityTip.instance.ShowUnityTip(succedInfo.ToString());
        }, (code, result) =>
        {
            UnityTip.instance.ShowUnityTip("失败" + result);
        }, (code, result) =>
        {
            UnityTip.instance.ShowUnityTip("取消" + result);
        });
    }
    public void CreateIceCloundSDK()
    {
        JsonData jd = new JsonData();
      
        // All three fields are assigned strings, so ToJson writes them quoted, for example
        // "level":"99" rather than a number.
        jd["name"] = "kita";
        jd["level"] = "99";
        jd["gold"] = "1000";
        iceSdk.CreateIceCloud(jd.ToJson(), (result) =>
        {
            UnityTip.instance.ShowUnityTip(result.ToString());
        }, (code, result) =>
        {
            UnityTip.instance.ShowUnityTip("失败" + result);
        });
    }
    public void GetIceCloudSDK()
    {
       
        // Even the success delegate gets two values here; only the second is shown.
        iceSdk.GetIceCloud(( code, result) =>
        {
            UnityTip.instance.ShowUnityTip("获取云存档" + result);

        }, (code, result) =>
        {
            UnityTip.instance.ShowUnityTip("失败" + result);
        });
    }
    public void GetGoodsProps()
    {
        
        // Passes method groups instead of lambdas; the results go to GetGoodsPropsSucceed or
        // GetGoodsPropsFailed.
        iceSdk.GetGoodsProps("gold6", GetGoodsPropsSucceed, GetGoodsPropsFailed);
    }



    /// <summary>
    /// Only the first prop is shown; an empty list makes props[0] throw.
    /// </summary>
    private void GetGoodsPropsSucceed(List<PropInfo> props)
    {
        PropInfo info = props[0];
        UnityTip.instance.ShowUnityTip("成功" + info);
    }
    private void GetGoodsPropsFailed(string arg1, string arg2)
    {
        UnityTip.instance.ShowUnityTip("失败" + arg2);
    }



    public void GetMall()
    {
        iceSdk.GetMall(GetMallSucceed, GetMallFailed);

    }

    private void GetMallFailed(string arg1, string arg2)
    {
        UnityTip.instance.ShowUnityTip(arg2);
    }

    private void GetMallSucceed(List<MallInfo> malls)
    {
        // Only the first mall is kept; an empty list throws ArgumentOutOfRangeException before
        // mallId is assigned.
        mallId = malls[0].id;
        UnityTip.instance.ShowUnityTip(malls[0].ToString());
    }



    public void GetGoods()
    {
        // Uses mallId from an earlier GetMall and shows only the first item returned.
        iceSdk.GetGoods(mallId, (obj) =>
        {
            UnityTip.instance.ShowUnityTip(obj[0].ToString());
        }, (arg1, arg2) =>
        {
            UnityTip.instance.ShowUnityTip(arg1 + "  " + arg2);
        });
    }



    public void CommitUserScore()
    {
        // The score is passed as a float; the success delegate takes no argument.
        iceSdk.CommitUserScore("wk_huafei_zhoubang", 1000f, CommitUserScoreSucceed, CommitUserScoreFailed);

    }

    private void CommitUserScoreFailed(string arg1, string arg2)
    {
        UnityTip.instance.ShowUnityTip("失败" + arg1 + arg2);
    }

    private void CommitUserScoreSucceed()
    {
        UnityTip.instance.ShowUnityTip("成功");
    }

    public void GetRankList()
    {
        iceSdk.GetRankList("wk_huafei_zhoubang", 1, 10, GetRankListSucceed, GetRankListFailed);

    }

    private void GetRankListFailed(string arg1, string arg2)
    {
        UnityTip.instance.ShowUnityTip("失败" + arg2);
    }

    private void GetRankListSucceed(List<RankListInfo> ranks)
    {
        // Handles the empty case: with zero ranks the conditional yields null, and concatenating
        // null adds an empty string, so only the prefix is shown.
        UnityTip.instance.ShowUnityTip("成功" + (ranks.Count > 0 ? ranks[0] : null));
    }

    public void GetUserRanke()
    {
        iceSdk.GetUserRanke("wk_huafei_zhoubang", GetUserRankeSucceed, GetUserRankeFailed);

    }

    private void GetUserRankeFailed(string arg1, string arg2)
    {
        UnityTip.instance.ShowUnityTip("失败" + arg2);
    }

    private void GetUserRankeSucceed(RankListInfo rank)
    {
        // A null rank would likewise add nothing after the prefix.
        UnityTip.instance.ShowUnityTip("成功" + rank);
    }

    public void GetUserRangeRank()
    {
        iceSdk.GetUserRangeRank("wk_huafei_zhoubang", 1, 1, (obj) => {
            UnityTip.instance.ShowUnityTip("成功" + obj[0]);
        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("失败" + arg1+arg2);
        });
    }

    public void RequestReward()
    {
        // The cancel delegate here takes two strings, unlike the parameterless cancel of
        // CheckNewReward.
        iceSdk.RequestReward(RequestRewardSucceed, RequestRewardFailed, RequestRewardCancel);

    }

    private void RequestRewardCancel(string arg1, string arg2)
    {
        UnityTip.instance.ShowUnityTip(arg2);
    }

    private void RequestRewardFailed(string arg1, string arg2)
    {
        UnityTip.instance.ShowUnityTip(arg2);
    }

    /// <summary>
    /// An empty reward list makes rewards[0] throw.
    /// </summary>
    private void RequestRewardSucceed(List<PropInfo> rewards)
    {
        UnityTip.instance.ShowUnityTip(rewards[0].ToString());
    }



    public void CheckNewReward()
    {


        // Success receives a list and shows its first element; the third delegate is
        // parameterless.
        iceSdk.CheckNewReward((arg) => {
            UnityTip.instance.ShowUnityTip("成功" + arg[0].ToString());
        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("失败" + arg1+arg2);
        }, () => {
            UnityTip.instance.ShowUnityTip("取消");
        });
    }

    public void RequestRewardList()
    {
        iceSdk.RequestRewardList((v) =>
        {
            // Stores the first reward's reward_id for GainReward; an empty list throws before
            // rewardId changes.
            rewardId = v[0].reward_id;
            UnityTip.instance.ShowUnityTip(v[0].ToString());

        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("失败：" + arg1 + arg2);
        });
    }

    public void GainReward()
    {
        // Sends rewardId, which stays null until RequestRewardList has succeeded.
        iceSdk.GainReward(rewardId, (obj)=> {
            UnityTip.instance.ShowUnityTip(obj[0].ToString());
        }, (arg1,arg2)=> {
            UnityTip.instance.ShowUnityTip("失败：" +arg1+arg2);
        });
    }

    public void CheckNewRewardNoView()
    {
        // The bool is forwarded unchanged, and only the first returned element is shown.
        iceSdk.CheckNewRewardNoView(false, (obj) =>
        {
            UnityTip.instance.ShowUnityTip(obj[0].ToString());

        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("失败：" + arg1 + arg2);
        });
    }
    public void QueryAlmanac()
    {
        // The date is a fixed string in year-month-day form.
        iceSdk.QueryAlmanac("2017-12-12", (obj) => {
            UnityTip.instance.ShowUnityTip("成功：" + obj.ToString());
        }, (arg1,arg2)=> {
            UnityTip.instance.ShowUnityTip("失败：" + arg1 + arg2);
        });
    }

    public void GetServerTime()
    {
        // The success value is appended to the prefix as it is.
        iceSdk.GetServerTime(a =>
        {
            UnityTip.instance.ShowUnityTip("成功："+a);
        }
        , (arg1, arg2) => { UnityTip.instance.ShowUnityTip("失败：" + arg1 + arg2); });
    }

    public void PageEvent()
    {
        iceSdk.PageEvent("","");
    }

    public void GiftExchange()
    {
        // Same three-delegate shape as DoBind, but success receives a list and shows its first
        // element.
        iceSdk.GiftExchange(a => {

            UnityTip.instance.ShowUnityTip("成功："+a[0].ToString());
        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("失败：" + arg1 + arg2);
        }, () => {
            UnityTip.instance.ShowUnityTip("取消：");
        });
    }

    public void GiftExchangeNoView()
    {
        iceSdk.GiftExchangeNoView("42p790",(obj)=>
        {
            UnityTip.instance.ShowUnityTip("成功：" + obj[0].ToString());

        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("失败：" + arg1 + arg2);
        });
    }



    public void ShowNiticeDialog()
    {
        iceSdk.ShowNiticeDialog(true);
    }

    public void ShowNiticeDialogNoView()
    {
        // The bool is forwarded as it is; success shows only the first element of the returned
        // list.
        iceSdk.ShowNiticeDialogNoView(true,(obj)=> {
            UnityTip.instance.ShowUnityTip("成功：" +obj[0].ToString());
        }, (arg1, arg2) => {
            UnityTip.instance.ShowUnityTip("失败：" + arg1 + arg2);
        });
    }

    public void testButton()
    {
        // Makes the same ModifyNickname call as ModifyNickName, differing only in the texts shown.
        iceSdk.ModifyNickname(() => {
            UnityTip.instance.ShowUnityTip("成功");
        }, (x, y) =>
        {
            UnityTip.instance.ShowUnityTip("失败" + x + y);
        }, () =>
        {
            UnityTip.instance.ShowUnityTip("窗口关闭");
        });
    }
}

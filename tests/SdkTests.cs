/*
 * Drives the SDK test screen end to end. SdkRun resets the host and bridge, loads the SDK scene,
 * finds its ICESDKCenter and clicks InitSDK. Each Tap then clicks a button, steps once and reads
 * the tip text. Most tests assert on those tips in a fixed order, where later answers depend on
 * earlier taps, such as a login before score calls. The last four tests call the SDK directly, and
 * three of them feed ICESDKCenter hand-written plugin messages to check how failure strings and
 * listener payloads are parsed and routed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ixdelin.unitysdk;
using UnityEngine;
using Xunit;

/// <summary>
/// The SDK test screen as `./run sdk` starts it, InitSDK clicked, on a fresh engine and plugin stand-in.
/// </summary>
public sealed class SdkRun : IDisposable
{
    /// <summary>
    /// Tests call its callback methods directly to deliver plugin messages without a Step.
    /// </summary>
    public readonly ICESDKCenter Center;

    public SdkRun()
    {
        // Both are reset before the scene loads, so nothing from an earlier run carries into this
        // one.
        Host.Reset();
        IxdelinBridge.Reset();
        Scenes.RegisterSdk();
        Host.LoadScene(0);
        Host.Step();
        Center = UnityEngine.Object.FindObjectOfType<ICESDKCenter>();
        // Every test begins from the screen state after InitSDK has been clicked.
        Tap("InitSDK");
    }

    /// <summary>
    /// This is read from the static ICESDKCenter.ICESDK, not from Center, so it is whatever
    /// instance that class holds at call time.
    /// </summary>
    public ICESDK_Base Sdk => ICESDKCenter.ICESDK;

    /// <summary>
    /// Clicks the screen's button, lets the plugin's answer arrive and returns the tip.
    /// </summary>
    public string Tap(string button)
    {
        // The click command's output is discarded. Only the tip after one Step is returned, so an
        // answer needing more steps would read as the previous tip.
        Player.Execute("click Canvas/" + button, TextWriter.Null);
        Host.Step();
        return UnityTip.instance.text.text;
    }

    public void Dispose()
    {
        // Resets again so this test's engine and bridge state does not remain for code that runs
        // after it.
        Host.Reset();
        IxdelinBridge.Reset();
    }
}

public class SdkTests
{
    [Fact]
    public void RegisterAndLogIn()
    {
        using (SdkRun sdk = new SdkRun())
        {
            Assert.StartsWith("登录成功:[User: userId=", sdk.Tap("TouristLoginTest"));
            StringWriter screen = new StringWriter();
            // Dumps the screen to confirm the tip is shown in the UnityTip text node, not only
            // held in the field.
            Player.Show(screen);
            Assert.Contains("UnityTip/text \"登录成功:[User: userId=", screen.ToString());
            Assert.Equal("注册成功", sdk.Tap("OrdinalRegisterTset"));
            // The same button registers the same account again, so the second tap fails with 1002.
            Assert.Equal("注册失败:1002  account already registered", sdk.Tap("OrdinalRegisterTset"));
            // The code changes between runs, so only its six-digit shape is checked.
            Assert.Matches("^获取验证码[0-9]{6}$", sdk.Tap("RequestVerifyCodeTest"));
            Assert.Equal("注册成功", sdk.Tap("PhoneRegister"));
            Assert.Contains("userName=testuser88, mail=testuser@mail.example]", sdk.Tap("NormalLoginTest"));
            foreach (string button in new[] { "UniqueTouristLoginTest", "WechatLoginTest", "QQLoginTest" })
            {
                Assert.StartsWith("登录成功:[User: userId=", sdk.Tap(button));
            }
            // LoginSDK's tip is the user string with no success prefix.
            Assert.StartsWith("[User: userId=", sdk.Tap("LoginSDK"));
        }
    }

    [Fact]
    public void EditAndBindTheAccount()
    {
        using (SdkRun sdk = new SdkRun())
        {
            // Registering and logging in come first, because the edits below act on the logged-in
            // account.
            sdk.Tap("OrdinalRegisterTset");
            sdk.Tap("NormalLoginTest");
            Assert.Equal("成功", sdk.Tap("DoBind"));
            Assert.Equal("成功:", sdk.Tap("ModifyNickName"));
            Assert.Equal("成功", sdk.Tap("testButton"));
            Assert.Equal("修改用户信息成功:", sdk.Tap("ModifyUserInfo"));
            Assert.Equal("修改用户密码成功:", sdk.Tap("ModifyPas"));
            // ModifyPas changed the password, so the login button's unchanged credentials now fail
            // with 1005.
            Assert.Equal("登录失败:1005  wrong password", sdk.Tap("NormalLoginTest"));
            Assert.Equal("绑定手机成功:", sdk.Tap("BindPhone"));
            Assert.Equal("绑定邮箱成:", sdk.Tap("BindEmail"));
            Assert.Equal("手机重置密码成功:", sdk.Tap("ResetPhone"));
            Assert.Equal("请查看邮箱", sdk.Tap("ResetEmail"));
        }
    }

    [Fact]
    public void PaymentsStayUnpaidAndNoOrderIsLost()
    {
        using (SdkRun sdk = new SdkRun())
        {
            sdk.Tap("TouristLoginTest");
            // Each payment path answers 2001 not paid. QueryPaid then reports the Alipay order,
            // whose id starts with ali, as unpaid.
            Assert.Equal("失败not paid", sdk.Tap("PaySDK"));
            Assert.Equal("支付宝支付:2001  not paid", sdk.Tap("PayByAlipay"));
            Assert.Matches("^查询订单是否支付:\\[OrderInfo: outtradeno=ali[0-9]+, isPaid=False\\]$", sdk.Tap("QueryPaid"));
            Assert.Equal("微信支付:2001  not paid", sdk.Tap("PayByWechat"));
            Assert.Equal("漏单查询", sdk.Tap("LostOrderSDK"));
        }
    }

    [Fact]
    public void TheCloudSaveIsReadBack()
    {
        using (SdkRun sdk = new SdkRun())
        {
            sdk.Tap("TouristLoginTest");
            // For the create tip, only the absence of the failure word is checked. The read-back
            // must match the saved JSON exactly.
            Assert.DoesNotContain("失败", sdk.Tap("CreateIceCloundSDK"));
            Assert.Equal("获取云存档{\"name\":\"kita\",\"level\":\"99\",\"gold\":\"1000\"}", sdk.Tap("GetIceCloudSDK"));
        }
    }

    [Fact]
    public void TheLeaderboardShowsTheCommittedScore()
    {
        using (SdkRun sdk = new SdkRun())
        {
            // The user id is taken from the login tip so the leaderboard rows can be matched to
            // this user.
            string id = Regex.Match(sdk.Tap("TouristLoginTest"), "userId=([0-9]+)").Groups[1].Value;
            Assert.Equal("成功", sdk.Tap("CommitUserScore"));
            // The one committed score of 1000 ranks first, and this same row opens all three query
            // tips.
            string row = "成功[RankListInfo: rank_index=1, user_id=" + id + ", score=1000,";
            Assert.StartsWith(row, sdk.Tap("GetRankList"));
            Assert.StartsWith(row, sdk.Tap("GetUserRanke"));
            Assert.StartsWith(row, sdk.Tap("GetUserRangeRank"));
        }
    }

    [Fact]
    public void TheMallListsGoodsAndTheirProps()
    {
        using (SdkRun sdk = new SdkRun())
        {
            // These mall and goods taps pass with no login before them.
            Assert.StartsWith("[MallInfo: id=gold,", sdk.Tap("GetMall"));
            Assert.StartsWith("[ProductInfo: id=gold6,", sdk.Tap("GetGoods"));
            Assert.Equal("成功[PropInfo: id=gold, count=60]", sdk.Tap("GetGoodsProps"));
        }
    }

    [Fact]
    public void RewardsAreClaimedOnceAndAGiftCodeExchangesOnce()
    {
        using (SdkRun sdk = new SdkRun())
        {
            sdk.Tap("TouristLoginTest");
            Assert.Equal("[PropInfo: id=gold, count=100]", sdk.Tap("RequestReward"));
            Assert.Equal("成功[PropInfo: id=fish, count=5]", sdk.Tap("CheckNewReward"));
            Assert.StartsWith("[RewardInfo: reward_id=week1,", sdk.Tap("RequestRewardList"));
            Assert.Equal("[PropInfo: id=fish, count=5]", sdk.Tap("GainReward"));
            Assert.StartsWith("[RewardInfo: reward_id=friend,", sdk.Tap("CheckNewRewardNoView"));
            Assert.Equal("成功：[PropInfo: id=gold, count=50]", sdk.Tap("GiftExchangeNoView"));
            // A gift code exchanges once, so the second tap fails with 7002.
            Assert.Equal("失败：7002gift code already used", sdk.Tap("GiftExchangeNoView"));
            Assert.Equal("成功：[PropInfo: id=fish, count=7]", sdk.Tap("GiftExchange"));
            // A second GiftExchange tap gets a different tip that carries no props.
            Assert.Equal("取消：", sdk.Tap("GiftExchange"));
            Assert.Equal("成功：[QuertAlmanac: almanac_url=almanac/2017-12-12.html, props=[PropInfo: id=gold, count=12]]", sdk.Tap("QueryAlmanac"));
        }
    }

    [Fact]
    public void NoticesAndServerTime()
    {
        using (SdkRun sdk = new SdkRun())
        {
            Assert.Equal("成功：[DialogInfo: title=Welcome, content=The cats are waiting for you.]", sdk.Tap("ShowNiticeDialogNoView"));
            // Only the timestamp's shape is checked, since its value comes from the server clock.
            Assert.Matches("^成功：[0-9]{4}-[0-9]{2}-[0-9]{2} [0-9]{2}:[0-9]{2}:[0-9]{2}$", sdk.Tap("GetServerTime"));
        }
    }

    [Fact]
    public void AFailureIsSplitIntoCodeAndMessageAtItsBars()
    {
        using (SdkRun sdk = new SdkRun())
        {
            List<string> got = new List<string>();
            // NormalLogin registers the failure callback, and calling NormalLogin_failed directly
            // delivers to it.
            sdk.Sdk.NormalLogin("a", "b", null, (code, message) => got.Add(code + "/" + message));
            // The string is split at each bar: part 0 is the code, part 1 the message, and later
            // parts are dropped. So 1005|bad|input gives 1005/bad, and |timeout gives an empty
            // code.
            sdk.Center.NormalLogin_failed("1005|bad|input");
            sdk.Center.NormalLogin_failed("|timeout");
            Assert.Equal(new[] { "1005/bad", "/timeout" }, got);
            // With no bar there is no part 1, so reading it throws.
            Assert.Throws<IndexOutOfRangeException>(() => sdk.Center.NormalLogin_failed("1005"));
        }
    }

    [Fact]
    public void FailuresReachTheCallThatWasMade()
    {
        using (SdkRun sdk = new SdkRun())
        {
            string goods = null, props = null, verify = null;
            // Three calls are pending at once, and the single Step below lets their answers
            // arrive. Each failure must reach the callback of its own call.
            sdk.Sdk.GetGoods("gold", null, (code, message) => goods = message);
            sdk.Sdk.GetGoodsProps("nothing", null, (code, message) => props = code + " " + message);
            sdk.Sdk.RequestVerifyCode("+86", "no phone", null, (code, message) => verify = code);
            Host.Step();
            // The lookup of gold reports no failure.
            Assert.Null(goods);
            Assert.Equal("2002 no such product", props);
            Assert.Equal("1003", verify);
        }
    }

    [Fact]
    public void TheListenerPicksItsBranchByTheCodeBeforeTheFirstAmpersand()
    {
        using (SdkRun sdk = new SdkRun())
        {
            string cloud = null;
            List<string> orders = new List<string>();
            sdk.Sdk.GetIceCloud((code, result) => cloud = code + "/" + result, null);
            sdk.Sdk.PayByWechat("gold6", orders.Add, null, null);
            // The text before the first '&' picks the branch, and the rest is the JSON payload.
            // getIceCloudSucceed passes code and result to the success callback, and orderOnCreate
            // passes the order id to PayByWechat's order callback.
            sdk.Center.AndroidListener("getIceCloudSucceed&{\"code\":\"0\",\"result\":\"a\"}");
            sdk.Center.AndroidListener("orderOnCreate&{\"order\":\"w1\"}");
            // An unknown code is ignored without an exception.
            sdk.Center.AndroidListener("noSuchCode&{}");
            Assert.Equal("0/a", cloud);
            Assert.Equal(new[] { "w1" }, orders);
            // A missing key throws before the callback; an '&' inside the JSON is part of it.
            Assert.ThrowsAny<Exception>(() => sdk.Center.AndroidListener("getIceCloudSucceed&{\"code\":\"1\"}"));
            Assert.Equal("0/a", cloud);
            sdk.Center.AndroidListener("getIceCloudSucceed&{\"code\":\"0\",\"result\":\"a&b\"}");
            Assert.Equal("0/a&b", cloud);
        }
    }

    [Fact]
    public void IndexedArraysAreReadUpToArraySize()
    {
        using (SdkRun sdk = new SdkRun())
        {
            List<string> orders = null;
            List<PropInfo> props = null;
            List<RankListInfo> rows = null;
            sdk.Sdk.QueryOrders(list => orders = list, null);
            sdk.Sdk.GetGoodsProps("gold6", list => props = list, null);
            sdk.Sdk.GetRankList("b", 1, 10, list => rows = list, null);
            // arraySize gives the count, as a string or a number. Entries are read from index 0 to
            // count minus one, so order2 is never read.
            sdk.Center.AndroidListener("LostOrderSucceed&{\"arraySize\":\"2\",\"order0\":\"A\",\"order1\":\"B\",\"order2\":\"C\"}");
            sdk.Center.AndroidListener("getGoodsPropsSucceed&{\"code\":\"0\",\"arraySize\":1,\"propId0\":\"gold\",\"propCount0\":\"3\"}");
            sdk.Center.AndroidListener("getRankListSucceed&{\"code\":\"0\",\"arraySize\":\"1\",\"avatarUrl0\":\"\",\"nickName0\":\"Tom\",\"rank0\":\"4\",\"score0\":\"2.5\",\"userId0\":\"9\"}");
            Assert.Equal(new[] { "A", "B" }, orders);
            Assert.Equal("[PropInfo: id=gold, count=3]", props.Single().ToString());
            // rank0 becomes rank_index and avatarUrl0 becomes headportrait_url, and the score
            // keeps its decimal.
            Assert.Equal("[RankListInfo: rank_index=4, user_id=9, score=2.5, headportrait_url=, nick_name=Tom]", rows.Single().ToString());
            // A missing entry or a count that is no number throws before the callback.
            orders = null;
            props = null;
            Assert.ThrowsAny<Exception>(() => sdk.Center.AndroidListener("LostOrderSucceed&{\"arraySize\":\"2\",\"order0\":\"A\"}"));
            Assert.ThrowsAny<Exception>(() => sdk.Center.AndroidListener("getGoodsPropsSucceed&{\"code\":\"0\",\"arraySize\":1,\"propId0\":\"gold\",\"propCount0\":\"x\"}"));
            Assert.Null(orders);
            Assert.Null(props);
        }
    }
}

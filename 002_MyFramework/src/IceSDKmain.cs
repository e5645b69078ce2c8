/*
 * Wraps the SDK object from ICESDKCenter for login, payment and lost-order queries, and turns its
 * callbacks into framework messages through MsgDispatcher. The private constructor initialises the
 * SDK in debug mode and starts a login at once, so constructing the singleton starts the login
 * flow. Results reach the rest of the game only as the LoginSuccess, LoginFailure, PaySuccess and
 * LostOrder events.
 */
using System;
using MyFramework;
using UnityEngine;

public class IceSDKmain : Singleton<IceSDKmain>,IMsgSender
{
    public ICESDK_Base iceSdk;

    private IceSDKmain()
    {
        iceSdk = ICESDKCenter.ICESDK;
        iceSdk.Init("001", "YOUR_SECRET_TOKEN", "123456", "123456", "123456", "123456", "123456", true);
        iceSdk.SetIsDebug(true);
        LoginSDK();
    }

    public void LoginSDK()
    {
        Debug.Log("33333333333333333333333333333333333333333333333333333333333333333333");
        iceSdk.Login(true, LoginSucced, LoginFailed, LoginCancel);
    }

    private void LoginSucced(UserInfo userInfo)
    {
        // Only the SDK user id is passed on. Failure and cancel both send LoginFailure, so
        // receivers can't tell them apart.
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.LoginSuccess, userInfo.userId);
    }
    private void LoginFailed(string code, string result)
    {
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.LoginFailure);
    }
    private void LoginCancel()
    {       
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.LoginFailure);
    }

    public void PaySDK(string productId, string productName, string productInfo, string productPrice)
    {
        // Sends PaySuccess with the second string of the success callback; the first string is not
        // forwarded.
        iceSdk.Pay(productId, productName, productInfo, productPrice, new Action<string, string>((scode, succedInfo) =>
        {
            MsgDispatcher.SendLogicMsg(this, SysDefine.Events.PaySuccess, succedInfo);

        }), new Action<string, string>((code, result) =>
        {
        }), new Action<string, string>((code, result) =>
        {
        }));
    }

    public void LostOrderSDK()
    {
        iceSdk.QueryOrders(new Action<System.Collections.Generic.List<string>>((list) =>
        {
            string result = string.Empty;
            foreach (var item in list)
            {
                result += "\n";
                result += item;
            }
            // Sends the whole list of order strings as the single message argument.
            MsgDispatcher.SendLogicMsg(this, SysDefine.Events.LostOrder, list);
        }), new Action<string, string>((code, result) =>
        {
        }));
    }
}

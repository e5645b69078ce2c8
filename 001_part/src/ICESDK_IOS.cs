/*
 * iOS platform class whose only code hands the center to ICESDK_Base.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 封装底层Android和IOS回调监听。回调到ICESDKListener
/// </summary>
public class ICESDK_IOS : ICESDK_Base
{
    public ICESDK_IOS(ICESDKCenter iceSdkCenter) : base(iceSdkCenter)
    {

    }

   
}

using UnityEngine;
/// <summary>
/// 供测用SDK签名所需参数。
/// </summary>
public class ICESDKParameter
{

    /// <summary>
    /// 用户id
    /// </summary>
    public string UserId { get; set; }

    /// <summary>
    /// 用户姓名
    /// </summary>
    
    public string UserName { get; set; }
}

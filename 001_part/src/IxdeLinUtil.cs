using UnityEngine;

/// <summary>
/// ICE_CURRENT_PF is a compile-time constant fixed to ANDROID, so it does not change with the build
/// target.
/// </summary>
public class IxdeLinUtil : MonoBehaviour
{
    /// <summary>
    /// 当前应用程序在那个平台运行
    /// </summary>
    public const ICEPlateform ICE_CURRENT_PF = ICEPlateform.ANDROID;
}

/// <summary>
/// 支持的平台
/// </summary>
public enum ICEPlateform
{
    ANDROID, IOS, OTHER
}

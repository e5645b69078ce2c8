// The start's SDK test screen (see Scenes.cs): the SDK's center, the tip, Main and one button per
// public method of Main, named after it, whose click calls it.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void RegisterSdk()
    {
        Host.RegisterScene(0, SdkScreen);
    }

    static void SdkScreen()
    {
        Add<ICESDKCenter>("ICESDKCenter");
        Add<UnityTip>("UnityTip");
        Main main = Add<Main>("Main");
        Transform canvas = Add<Canvas>("Canvas").transform;
        foreach (MethodInfo m in typeof(Main).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            Add<Button>(m.Name, canvas).onClick.AddListener((UnityAction)m.CreateDelegate(typeof(UnityAction), main));
        }
    }
}

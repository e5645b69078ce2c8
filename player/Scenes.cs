// The start's scenes: there are no scene files here, so each scene's root objects are built from
// blank objects, with only the plain values the code needs set.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void RegisterGame()
    {
        Host.RegisterScene(SysDefine.Scenes.MainUI, MainUI);
        Host.RegisterScene(SysDefine.Scenes.LoadingScene, LoadingScene);
        Host.RegisterScene(SysDefine.Scenes.BattleHold, BattleHold);
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Host.CreateBlank(name, parent).AddComponent<T>();
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void MainUI()
    {
        Add<AppEnter>("AppEnter");
        Add<ICESDKCenter>("ICESDKCenter");
        Add<Camera>("Camera");
        Overlays();
        Transform canvas = Add<Canvas>("Canvas").transform;
        // The tab bar counts its children as its five buttons, so its other parts sit beside it.
        UIBtmButtonGroup group = Add<UIBtmButtonGroup>("UIBtmButtonGroup", canvas);
        group.H_scrollbar = Add<Scrollbar>("H_scrollbar", canvas);
        Set(group, "panel_Titil", Add<RectTransform>("panel_Titil", canvas));
        Set(group, "viewPortWidth", Add<RectTransform>("viewPortWidth", canvas));
        Set(group, "canvas", canvas);
        for (int i = 0; i < 5; i++)
        {
            Set(Add<BottomButton>("Button_" + (char)('A' + i), group.transform), "index", i);
        }
        Add<ScrollContorl>("ScrollContorl", canvas);
        Add<MainPanelFixed>("MainPanelFixed", canvas);
        Add<AGroupView>("AGroupView", canvas);
        Add<BGroupView>("BGroupView", canvas);
        Add<CGroupView>("CGroupView", canvas);
        // The match button's cancel image shows only while matching.
        Host.CreateBlank("CancelImg", Add<CUI>("CUI", canvas).transform).SetActive(false);
        Add<DGroupView>("DGroupView", canvas);
        Add<EGroupView>("EGroupView", canvas);
        Add<BackIgnore>("BackIgnore", canvas).gameObject.AddComponent<Image>();
        Add<UI_Loading>("UI_Loading", canvas);
    }

    /// <summary>
    /// PushPanel, the notices' host: its overlays start hidden; PushPanel shows them.
    /// </summary>
    static void Overlays()
    {
        Transform push = Add<Image>("PushPanel").transform;
        foreach (string name in new[] { "loading", "noticUI", "login", "site", "XinShou", "BackgroundImg" })
        {
            Host.CreateBlank(name, push).SetActive(false);
        }
        push.gameObject.AddComponent<PushPanel>();
    }
}

/*
 * Shows localized text on the attached Text component. While enabled, it listens for the Refresh
 * message, and both SetText and Refresh look up the stored key through LanguageService.
 */
using UnityEngine;
using UnityEngine.UI;
using MyFramework;

/// <summary>
/// 把游戏中想要改变语言的Text脚本挂载，当然也可以通过MonoBehavior脚本的方式实现
/// </summary>
[AddComponentMenu("Language/LanguageText")]
[RequireComponent(typeof(Text))]
public class LanguageText : LanguageComponentBase, IMsgReceiver
{
    private Text label;
    [HideInInspector]
    public bool IsShowAtFirst = true;//面板初始化时是否显示该文本

    public override string Tag
    {
        get { return "Text"; }
    }

    public void Awake()
    {
        label = GetComponent<Text>();
    }

    private void OnEnable()
    {
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.Refresh, new VoidDelegate.WithParams(Refresh));
    }

    private void OnDisable()
    {
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.Refresh, new VoidDelegate.WithParams(Refresh));
    }

    /// <summary>
    /// 设置文本内容为Key对应的value
    /// </summary>
    /// <param name="key"></param>
    public void SetText(string key = null)
    {
        // A null or empty key blanks the label and leaves Key and Value unchanged.
        if (string.IsNullOrEmpty(key))
        {
            label.text = string.Empty;
            return;
        }

        Key = key;
        // The label's current text is the fallback, so an unknown key leaves the label as it is.
        label.text = MonoSingleton<LanguageService>.Instance().GetTextContent(key, label.text);
        Value = label.text;
    }

    public override void Refresh(params object[] paramList)
    {
        // Value is not updated here, so it keeps the text from the last SetText.
        label.text = MonoSingleton<LanguageService>.Instance().GetTextContent(Key, label.text);
    }
}

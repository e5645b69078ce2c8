/*
 * Shows a localized sprite on the attached Image. While enabled, it listens for the Refresh
 * message. On that message or on SetImage, it asks LanguageService for the key's sprite path and
 * has the service load that file into the Image.
 */
using UnityEngine;
using UnityEngine.UI;
using MyFramework;

[RequireComponent(typeof(Image))]
public class LanguageImage : LanguageComponentBase, IMsgReceiver
{
    private Image image;

    public override string Tag
    {
        get { return "Image"; }
    }

    public void Awake()
    {
        image = GetComponent<Image>();
    }

    private void OnEnable()
    {
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.Refresh, new VoidDelegate.WithParams(Refresh));
    }

    private void OnDisable()
    {
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.Refresh, new VoidDelegate.WithParams(Refresh));
    }

    public void SetImage(string key = null)
    {
        if (string.IsNullOrEmpty(key))
        {
            image.sprite = null;
            return;
        }

        Key = key;
        // Passing the old Value as the fallback keeps the previous path when the key is missing
        // from the table.
        Value = MonoSingleton<LanguageService>.Instance().GetSpritePath(key, Value);
        MonoSingleton<LanguageService>.Instance().GetSpriteByPath(Value, image);
    }

    public override void Refresh(params object[] paramList)
    {
        Value = MonoSingleton<LanguageService>.Instance().GetSpritePath(Key, Value);
        MonoSingleton<LanguageService>.Instance().GetSpriteByPath(Value, image);
    }
}

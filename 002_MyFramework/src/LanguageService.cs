/*
 * Loads per-language tables from JSON text assets, one mapping keys to text and one mapping keys
 * to sprite paths, and tells localized components to refresh. Init picks the language,
 * ReadAllLanguageJsonFileToDic fills both dictionaries, and UpdateLanguage broadcasts the Refresh
 * message. LanguageText and LanguageImage answer that message by calling GetTextContent or
 * GetSpritePath, and images also call GetSpriteByPath. Every read builds its asset name from the
 * current language, so the language must be set before reading.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using MyFramework;
using UnityEngine.UI;

public class LanguageService : MonoSingleton<LanguageService>, IMsgSender
{
    private Dictionary<string, string> textLanguageDic = new Dictionary<string, string>();
    private Dictionary<string, string> imagelanguageDic = new Dictionary<string, string>();
    private string currentLanguage = "ChineseSimplified";

    private LanguageService() { }

    #region 公有属性
    public string CurrentLanguage
    {
        get { return currentLanguage; }
        set { currentLanguage = value; }
    }
    public Dictionary<string, string> TextLanguageDic
    {
        get { return textLanguageDic; }
    }

    public Dictionary<string, string> ImagelanguageDic
    {
        get { return imagelanguageDic; }
    }

    #endregion

    #region

    /// <summary>
    /// 读取所有Json文件到Dic中
    /// </summary>
    public void ReadAllLanguageJsonFileToDic()
    {
        ReadTextLanguageJsonFileToDic();
        ReadImageLanguageJsonFileToDic();
    }

    /// <summary>
    /// 读取Text语言Json文件
    /// </summary>
    public void ReadTextLanguageJsonFileToDic()
    {

        // The asset name is the folder plus the language plus "_Text", e.g.
        // Files/Jsons/Languages/English_Text. The asset must exist: Resources.Load returns null
        // otherwise, and reading ta.text then throws.
        TextAsset ta = Resources.Load<TextAsset>(LanguageDefine.LanguageJsonPathNoResources + currentLanguage.ToString() + "_" + "Text");
        // Replaces the whole dictionary, so keys from the previous language do not linger.
        textLanguageDic = JsonMapper.ToObject<Dictionary<string, string>>(ta.text);
    }

    /// <summary>
    /// 读取Image语言Json文件
    /// </summary>
    public void ReadImageLanguageJsonFileToDic()
    {

        TextAsset ta = Resources.Load<TextAsset>(LanguageDefine.LanguageJsonPathNoResources + currentLanguage.ToString() + "_" + "Image");
        imagelanguageDic = JsonMapper.ToObject<Dictionary<string, string>>(ta.text);
    }

    /// <summary>
    /// 更新语言
    /// </summary>
    public void UpdateLanguage()
    {
        // Only components that are enabled, and so registered for Refresh, update at this moment.
        MsgDispatcher.SendLogicMsg(this, SysDefine.Events.Refresh);
    }

    /// <summary>
    /// 获取Json中Key对应的文本内容
    /// </summary>
    /// <param name="key"></param>
    /// <param name="fallback"></param>
    /// <returns></returns>
    public string GetTextContent(string key, string fallback)
    {

        // A missing key logs a warning and returns the caller's fallback. The components pass
        // their current content as that fallback, so the display stays unchanged.
        if (!textLanguageDic.ContainsKey(key))
        {
            Log.Warn("Localization Key Not Found :" + key);
            return fallback;
        }
        return textLanguageDic[key];
    }

    /// <summary>
    /// 获取Sprite
    /// </summary>
    /// <param name="key"></param>
    /// <param name="fallback"></param>
    /// <returns></returns>
    public string GetSpritePath(string key, string fallback)
    {

        if (!imagelanguageDic.ContainsKey(key))
        {
            Log.Warn("Localization Key Not Found :" + key);
            return fallback;
        }
        return imagelanguageDic[key];
    }

    /// <summary>
    /// 设置默认语言
    /// </summary>
    public void SetLanguage(string language)
    {

        // Stores the choice for Init to read on later starts. Nothing is reloaded here, so call
        // RefreshLanguage afterwards to apply it.
        PlayerPrefs.SetString("DefaultLanguage", language);
        currentLanguage = language;
    }

    /// <summary>
    /// 初始化，先按系统语言选择，本地存有默认语言时以其为准，没有该语言文件时使用English，然后读取语言文件并刷新
    /// </summary>
    public void Init()
    {
        // Maps the system language to a supported name, e.g. Chinese becomes ChineseSimplified and
        // any unlisted language becomes English.
        switch (Application.systemLanguage.ToString())
        {
            case "English":
                currentLanguage = "English";
                break;
            case "ChineseSimplified":
                currentLanguage = "ChineseSimplified";
                break;
            case "ChineseTraditional":
                currentLanguage = "ChineseTraditional";
                break;
            case "Chinese":
                currentLanguage = "ChineseSimplified";
                break;
            default:
                currentLanguage = "English";
                break;
        }

        if (PlayerPrefs.GetString("DefaultLanguage") != string.Empty)
        {
            //如果本地已经存储过语言，则将启动语言设置为当前语言
            currentLanguage = PlayerPrefs.GetString("DefaultLanguage");
        }

        // Falls back to English when the chosen language, for example a stored name, has no Text
        // asset.
        if (Resources.Load<TextAsset>(LanguageDefine.LanguageJsonPathNoResources + currentLanguage + "_" + "Text") == null)
        {
            currentLanguage = "English";
        }
        ReadAllLanguageJsonFileToDic();
        UpdateLanguage();

    }

    /// <summary>
    /// 刷新语言
    /// </summary>
    public void RefreshLanguage()
    {
        ReadAllLanguageJsonFileToDic();
        UpdateLanguage();

    }
    #endregion

    /// <summary>
    /// 图片加载，WWW的方式加载
    /// </summary>
    /// <returns></returns>
    public void GetSpriteByPath(string path, Image image)
    {
        // Images load from the UIImages folder under the data path on disk, not from Resources,
        // e.g. path a.png becomes dataPath/UIImages/a.png.
        string p = Application.dataPath + "/" + "UIImages" + "/" + path;
        Debug.Log(p);
        // The coroutine runs on this service, so the sprite appears in a later frame, after
        // SetImage or Refresh has returned.
        StartCoroutine(LoadImage("file://" + p, image));
        
        
    }
    private IEnumerator LoadImage(string path, Image image)
    {
        WWW www = new WWW(path);
            yield return new WaitUntil(() => www.isDone);
            Texture2D tex2d = www.texture;
            // The sprite covers the whole texture and has a centered pivot.
            image.sprite = Sprite.Create(tex2d, new Rect(0, 0, tex2d.width, tex2d.height), new Vector2(0.5f, 0.5f));
        
    }
}

/*
 * Base for localized UI components. It holds the key, the current value, the language and the
 * module, and lets subclasses supply a tag and a refresh.
 */
using UnityEngine;

public class LanguageComponentBase : MonoBehaviour
{
    [HideInInspector]
    public string Language;//语言

    [HideInInspector]
    public string Key;

    [HideInInspector]
    public string Value;//当前Value值

    [HideInInspector]
    public string Module = "default";//模块名称

    public virtual string Tag
    {
        get { return null; }
    }

    public virtual void Refresh(params object[] paramList)
    {
    }
}

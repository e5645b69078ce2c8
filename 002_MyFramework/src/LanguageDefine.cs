/// <summary>
/// Language data locations: a spreadsheet, a JSON folder under Resources, and the same folder in
/// the form Resources.Load expects.
/// </summary>
public static class LanguageDefine
{
    public static readonly string LanguageExelPath = "/Exels/languageExel.xlsx";
    public static readonly string LanguageJsonPath = "/Resources/Files/Jsons/Languages/";
    public static readonly string LanguageJsonPathNoResources = "Files/Jsons/Languages/";
}

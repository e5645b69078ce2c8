/// <summary>
/// Static path settings for building and loading asset bundles kept under StreamingAssets.
/// </summary>
public class AssetBundleConfig : UnityEngine.MonoBehaviour
{
    public static string AssetBundle_AbsolutePath = UnityEngine.Application.dataPath + "/StreamingAssets/AssetBundle/";
    public static string AssetBundle_RelativePath = "Assets/StreamingAssets/AssetBundle";
    public static string Application_Path = UnityEngine.Application.dataPath + "/";
    /// <summary>
    /// Cuts the 7-character "Assets/" tail, e.g. "C:/Game/Assets/" becomes "C:/Game/".
    /// </summary>
    public static string Project_Path = Application_Path.Substring(0, Application_Path.Length - 7);
    public static string AssetBundle_FileName = "AssetBundle";
    public static string Suffix = ".unity3d";
}

public class UIDefine
{
    /// <summary>
    /// These prefixes are prepended to panel names to form both Resources paths and UIManager
    /// dictionary keys. Only windows have a folder prefix.
    /// </summary>
    public class Path
    {
        /// <summary>
        /// 固定面板Path
        /// </summary>
        public const string UIFixedPanelPath = "";
        /// <summary>
        /// 普通面板Path
        /// </summary>
        public const string UINormalPanelPath = "";
        /// <summary>
        /// 窗口面板Path
        /// </summary>
        public const string UIWindowPath = "UI/UIWindow/";
        /// <summary>
        /// 小部件
        /// </summary>
        public const string UIWidget = "";

    }
}

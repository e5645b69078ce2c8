using System.Text.RegularExpressions;

namespace MyFramework
{
    /// <summary>
    /// Game log over Unity's Debug; SysDefine.Value.LogLock switches it on.
    /// </summary>
    public class Log : Singleton<Log>
    {
        private Log() { }

        public static void Debug(object msg)
        {
            if (SysDefine.Value.LogLock) UnityEngine.Debug.Log(msg);
        }

        public static void Info(object msg)
        {
            if (SysDefine.Value.LogLock) UnityEngine.Debug.Log(msg);
        }

        public static void Warn(string msg, params object[] args)
        {
            if (SysDefine.Value.LogLock) UnityEngine.Debug.LogWarning(Format(msg, args));
        }

        public static void Error(string msg, params object[] args)
        {
            if (SysDefine.Value.LogLock) UnityEngine.Debug.LogError(Format(msg, args));
        }

        /// <summary>
        /// Fills {0}, {1}... with the arguments; any other braces, such as {type}, stay as written.
        /// </summary>
        private static string Format(string msg, object[] args)
        {
            return Regex.Replace(msg, @"\{(\d+)\}", m =>
            {
                int i = int.Parse(m.Groups[1].Value);
                return args != null && i < args.Length ? "" + args[i] : m.Value;
            });
        }
    }
}

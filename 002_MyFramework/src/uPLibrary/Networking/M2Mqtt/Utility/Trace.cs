using System;
using System.Diagnostics;

namespace uPLibrary.Networking.M2Mqtt.Utility
{
    /// <summary>
    /// Delegate for trace writing
    /// </summary>
    public delegate void WriteTrace(string message, params object[] args);

    /// <summary>
    /// Levels for trace (like a log4net)
    /// </summary>
    [Flags]
    public enum TraceLevel
    {
        Warning = 0x02,
        Error = 0x04,
        Verbose = 0x08,
        Frame = 0x10,

        /// <summary>
        /// Info is 0x02|0x04|0x08|0x10 = 0x1E; Debug (0xff) also sets bits no named level uses.
        /// </summary>
        Info = Warning | Error | Verbose | Frame,

        Debug = 0xff
    }

    /// <summary>
    /// Trace class for debugging purpose (like a log4net)
    /// </summary>
    public static class Trace
    {
        /// <summary>
        /// Current trace level
        /// </summary>
        public static TraceLevel TraceLevel;

        /// <summary>
        /// While this is null nothing is written at any level.
        /// </summary>
        public static WriteTrace TraceListener = null;

        /// <summary>
        /// Calls are dropped from builds without the DEBUG symbol, and this ignores TraceLevel.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Debug(string format, params object[] args)
        {
            if (TraceListener != null)
                TraceListener(format, args);
        }

        /// <summary>
        /// Write a trace message
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public static void WriteLine(TraceLevel level, string format)
        {
            // Writes only when the message level shares a bit with TraceLevel. For example, Error
            // 0x04 & Info 0x1E = 0x04, so it is written. At the default TraceLevel of zero nothing
            // is written.
            if ((TraceListener != null) && ((level & TraceLevel) > 0))
                TraceListener(format);
        }

        /// <summary>
        /// Write a trace message
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public static void WriteLine(TraceLevel level, string format, object arg1)
        {
            if ((TraceListener != null) && ((level & TraceLevel) > 0))
                TraceListener(format, arg1);
        }

        /// <summary>
        /// Write a trace message
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public static void WriteLine(TraceLevel level, string format, object arg1, object arg2)
        {
            if ((TraceListener != null) && ((level & TraceLevel) > 0))
                TraceListener(format, arg1, arg2);
        }

        /// <summary>
        /// Write a trace message
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public static void WriteLine(TraceLevel level, string format, object arg1, object arg2, object arg3)
        {
            if ((TraceListener != null) && ((level & TraceLevel) > 0))
                TraceListener(format, arg1, arg2, arg3);
        }
    }
}

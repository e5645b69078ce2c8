using System.Collections.Generic;

namespace MyFramework
{
    /// <summary>
    /// Marks a class that sends dispatcher messages.
    /// </summary>
    public interface IMsgSender
    {
    }

    /// <summary>
    /// Marks a class that registers for dispatcher messages.
    /// </summary>
    public interface IMsgReceiver
    {
    }

    /// <summary>
    /// String-keyed event bus. Receivers are called synchronously in the order they registered.
    /// </summary>
    public static class MsgDispatcher
    {
        private class Listener
        {
            public IMsgReceiver receiver;
            public VoidDelegate.WithParams callback;
        }

        private static Dictionary<string, List<Listener>> listeners = new Dictionary<string, List<Listener>>();

        public static void RegisterLogicMsg(IMsgReceiver receiver, string msg, VoidDelegate.WithParams callback)
        {
            if (!listeners.ContainsKey(msg))
            {
                listeners.Add(msg, new List<Listener>());
            }
            listeners[msg].Add(new Listener { receiver = receiver, callback = callback });
        }

        /// <summary>
        /// Removes the receiver's entries whose callback equals the given one (same target and method).
        /// </summary>
        public static void LogoutLogicMsg(IMsgReceiver receiver, string msg, VoidDelegate.WithParams callback)
        {
            if (listeners.ContainsKey(msg))
            {
                listeners[msg].RemoveAll(l => l.receiver == receiver && l.callback == callback);
            }
        }

        /// <summary>
        /// Walks a copy of the list, so a handler may log itself out while it runs.
        /// </summary>
        public static void SendLogicMsg(IMsgSender sender, string msg, params object[] paramList)
        {
            if (!listeners.ContainsKey(msg))
            {
                return;
            }
            foreach (Listener l in listeners[msg].ToArray())
            {
                l.callback(paramList);
            }
        }
    }
}

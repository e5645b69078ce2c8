/*
 * Singleton base that also marks each controller as a message receiver and sender.
 */
using UnityEngine;

namespace MyFramework
{
	public class SystemControllerBase<T> : Singleton<T>, IMsgReceiver,IMsgSender where T : Singleton<T>
	{
	}
}

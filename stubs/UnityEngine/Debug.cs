// Engine stand-in: UnityEngine.Debug - the log goes to the host, which counts errors and exceptions.
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static void Log(object message) { Host.Write(LogType.Log, Text(message)); }
		/// <summary>
		/// The context is ignored; Unity uses it to highlight the object from the console.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Host.Write(LogType.Warning, Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Host.Write(LogType.Error, Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Host.Write(LogType.Exception, exception.ToString()); }
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}

// Stand-in for Unity's UnityEngine.Debug: Log, LogWarning, LogError and LogException print to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}

		/// <summary>
		/// The context object is ignored here; Unity uses it to select that object from the
		/// console.
		/// </summary>
		public static void Log(object message, Object context)
		{
			Log(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + (message == null ? "Null" : message.ToString()));
		}

		public static void LogWarning(object message, Object context)
		{
			LogWarning(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + (message == null ? "Null" : message.ToString()));
		}

		public static void LogError(object message, Object context)
		{
			LogError(message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}

		public static void LogException(Exception exception, Object context)
		{
			LogException(exception);
		}
	}
}

// Stand-in for the Unity engine: Debug, writing the game's log to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string kind, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			if (StandIn.Host.LogEnabled)
				Console.Out.WriteLine(kind + text);
		}

		public static void Log(object message)
		{
			Write(string.Empty, message);
		}

		/// <summary>
		/// The context object is ignored here. In Unity it only links the console entry to that
		/// object in the editor, and the logged text is the same.
		/// </summary>
		public static void Log(object message, Object context)
		{
			Write(string.Empty, message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: ", message);
		}

		public static void LogWarning(object message, Object context)
		{
			Write("Warning: ", message);
		}

		public static void LogError(object message)
		{
			Write("Error: ", message);
		}

		public static void LogError(object message, Object context)
		{
			Write("Error: ", message);
		}

		internal static void LogException(Exception exception)
		{
			StandIn.Host.LastException = exception;
			Write("Exception: ", exception);
		}

		// Lines are drawn in the editor's scene view only: nothing to draw here.
		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
		{
		}

	}
}

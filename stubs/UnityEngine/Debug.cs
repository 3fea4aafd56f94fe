// Stand-in for Unity's Debug (engine stand-in): lines go to EngineHost.Output as "log: ...".
using System.Globalization;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			EngineHost.Output("log: " + Text(message));
		}

		public static void LogWarning(object message)
		{
			EngineHost.Output("log: warning: " + Text(message));
		}

		public static void LogError(object message)
		{
			EngineHost.Output("log: error: " + Text(message));
		}

		static string Text(object message)
		{
			return message == null ? "Null" : System.Convert.ToString(message, CultureInfo.InvariantCulture);
		}
	}
}

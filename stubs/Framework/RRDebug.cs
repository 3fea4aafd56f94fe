// Stand-in for the maker's debug logger.
public static class RRDebug
{
	public static void Log(object message)
	{
		UnityEngine.Debug.Log(message);
	}
}

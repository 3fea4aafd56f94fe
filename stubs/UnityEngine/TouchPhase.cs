// Stand-in for Unity's TouchPhase (engine stand-in).
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }
}

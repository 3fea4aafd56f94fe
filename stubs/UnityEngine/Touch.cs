// Stand-in for Unity's Touch (engine stand-in).
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public int tapCount { get; set; }
	}
}

// Stand-in for Unity's AudioClip (engine stand-in): art and sound are absent, so none is ever loaded.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}

// Stand-in for Unity's Camera (engine stand-in): renders nothing; an orthographic UI camera, one world unit per pixel, centred on the screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x + Screen.width / 2, position.y + Screen.height / 2, position.z);
		}
	}
}

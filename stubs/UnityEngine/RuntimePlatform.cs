// Stand-in for Unity's RuntimePlatform (engine stand-in): this build runs as Android.
namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
}

// Stand-in for Unity's FFTWindow (engine stand-in).
namespace UnityEngine
{
	public enum FFTWindow { Rectangular }
}

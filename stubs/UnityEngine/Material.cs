// Stand-in for Unity's Material (engine stand-in): just a color.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color { get; set; }
	}
}

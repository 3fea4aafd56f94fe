// Stand-in for Unity's Renderer (engine stand-in): draws nothing; holds its own material.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material ownMaterial;

		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = new Material()); }
		}
	}
}

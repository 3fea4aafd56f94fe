// Stand-in for Unity's TextAsset (engine stand-in): Resources.Load<TextAsset>(path) reads <path>.txt.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string content;

		internal TextAsset(string content)
		{
			this.content = content;
		}

		public string text { get { return content; } }
	}
}

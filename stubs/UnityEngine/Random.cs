// Stand-in for Unity's Random (engine stand-in): System.Random with a settable seed (0 at start, for repeatable runs).
namespace UnityEngine
{
	public static class Random
	{
		static int currentSeed;
		static System.Random generator = new System.Random(0);

		public static int seed
		{
			get { return currentSeed; }
			set
			{
				currentSeed = value;
				generator = new System.Random(value);
			}
		}

		/// <summary>min inclusive, max exclusive.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}
	}
}

// Stand-in for Unity's AudioSource (engine stand-in): there is no audio device, so it plays nothing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool loop;

		public void Play() { }

		public void Stop() { }

		public void Pause() { }

		/// <summary>Silence: all zeros.</summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			System.Array.Clear(samples, 0, samples.Length);
		}
	}
}

// Stand-in for Unity's AudioSource (engine stand-in): there is no audio device, so it plays nothing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		/// <summary>True between Play (with a clip) and Stop.</summary>
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }

		public void Stop() { isPlaying = false; }

		public void Pause() { isPlaying = false; }

		/// <summary>Silence: all zeros.</summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			System.Array.Clear(samples, 0, samples.Length);
		}
	}
}

/*
 * Each frame, fills one 64-band spectrum from RefAudio's channel 0 and passes that same array to
 * every object added through AddObject, each reading its own band.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>Makes its objects pulse with the spectrum of RefAudio every frame.</summary>
	public class AudioAnimation : MonoBehaviour
	{
		public AudioSource RefAudio;

		readonly List<AudioAnimationObject> objects = new List<AudioAnimationObject>();
		/// <summary>
		/// GetSpectrumData needs a power-of-two length, and 64 is its smallest, so each object's
		/// m_spectrum must stay below 64.
		/// </summary>
		readonly float[] spectrum = new float[64];

		public void AddObject(AudioAnimationObject obj)
		{
			objects.Add(obj);
		}

		void Update()
		{
			if (RefAudio == null)
				return;
			RefAudio.GetSpectrumData(spectrum, 0, FFTWindow.Rectangular);
			foreach (AudioAnimationObject obj in objects)
				obj.Animate(spectrum);
		}
	}
}

using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>
	/// A transform that pulses with one band of the music: at full level (the band's value reaching m_spectrumCap)
	/// its scale is its resting scale times m_scaleFactor and it turns m_rotationScale degrees; m_scaleSmoothing
	/// is how many seconds it takes to follow the music.
	/// </summary>
	public class AudioAnimationObject
	{
		public int m_spectrum;
		public float m_spectrumCap = 1f;
		public Vector3 m_scaleFactor = Vector3.one;
		public float m_scaleSmoothing;
		public float m_rotationScale;

		readonly Transform target;
		readonly Vector3 restScale;
		readonly Vector3 restAngles;
		float level;

		public AudioAnimationObject(Transform target)
		{
			this.target = target;
			restScale = target.localScale;
			restAngles = target.localEulerAngles;
		}

		public void Animate(float[] spectrum)
		{
			float wanted = Mathf.Clamp01(spectrum[m_spectrum] / m_spectrumCap);
			level += (wanted - level) * Mathf.Clamp01(Time.deltaTime / (m_scaleSmoothing + Time.deltaTime));
			target.localScale = new Vector3(
				restScale.x * (1 + (m_scaleFactor.x - 1) * level),
				restScale.y * (1 + (m_scaleFactor.y - 1) * level),
				restScale.z * (1 + (m_scaleFactor.z - 1) * level));
			target.localEulerAngles = new Vector3(restAngles.x, restAngles.y, restAngles.z + m_rotationScale * level);
		}
	}
}

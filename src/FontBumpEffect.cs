using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>Makes a text swell and shrink back (once, or again and again when looping).</summary>
	public class FontBumpEffect : MonoBehaviour
	{
		public enum eBumpDirection { ALL }

		/// <summary>How much the text grows at the top of a bump (0.1: to 110%).</summary>
		public float m_bumpScale = 0.1f;
		/// <summary>Seconds of one bump.</summary>
		public float m_totalBumpTime = 0.5f;
		public eBumpDirection m_direction = eBumpDirection.ALL;
		public bool m_looping;

		float m_time;
		// The factor this effect has applied, taken out before the next one (effects on one text then add up).
		float m_appliedBump = 1f;

		void Update()
		{
			m_time += Time.deltaTime;
			if (m_time >= m_totalBumpTime)
			{
				if (!m_looping)
				{
					ApplyBump(1f);
					enabled = false;
					return;
				}
				m_time -= m_totalBumpTime;
			}
			ApplyBump(1f + m_bumpScale * (float)System.Math.Sin(System.Math.PI * m_time / m_totalBumpTime));
		}

		void ApplyBump(float bump)
		{
			transform.localScale = transform.localScale * (bump / m_appliedBump);
			m_appliedBump = bump;
		}
	}
}

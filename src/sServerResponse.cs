using UnityEngine;

namespace EldaDor
{
	/// <summary>
	/// What a server callback gets: the job it answers, the seconds the answer took and the finished request.
	/// </summary>
	public struct sServerResponse
	{
		public int m_jobId;
		public float m_responseTime;
		public WWW m_resuestedWWW;
	}
}

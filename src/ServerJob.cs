using UnityEngine;

namespace EldaDor
{
	/// <summary>
	/// One request to the score server. RemoveCallBack detaches the caller, so an answer that comes after the caller
	/// moved on (a newer board, a closed screen) reaches nobody.
	/// </summary>
	public class ServerJob
	{
		public int JobId;
		ServerResponseCallback m_callback;

		public ServerJob(int jobId, ServerResponseCallback callback)
		{
			JobId = jobId;
			m_callback = callback;
		}

		public void RemoveCallBack()
		{
			m_callback = null;
		}

		public void Complete(WWW www, float responseTime)
		{
			if (m_callback == null)
			{
				return;
			}
			sServerResponse response = new sServerResponse();
			response.m_jobId = JobId;
			response.m_responseTime = responseTime;
			response.m_resuestedWWW = www;
			ServerResponseCallback callback = m_callback;
			m_callback = null;
			callback(response);
		}
	}
}

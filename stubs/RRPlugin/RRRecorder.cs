// Stand-in for the maker's plugin kit: the gameplay video recorder (not supported on this device).
using System.Collections.Generic;
using UnityEngine;

namespace RRPlugin
{
	public class RRRecorder
	{
		public static event System.Action OnRecorderHideEvent;

		public bool Enabled { get { return false; } }

		public bool IsSupported()
		{
			return false;
		}

		public void SetMetadata(Dictionary<string, object> metadata)
		{
			EngineHost.Output("recorder: metadata: not supported");
		}

		public void ShowSharingModal()
		{
			EngineHost.Output("recorder: share: not supported");
		}

		public void StartRecording()
		{
			EngineHost.Output("recorder: start: not supported");
		}

		public void StopRecording()
		{
			EngineHost.Output("recorder: stop: not supported");
		}
	}
}

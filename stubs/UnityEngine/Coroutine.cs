// Stand-in for Unity's Coroutine (engine stand-in): an IEnumerator stepped once per frame.
using System;
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal bool done;
		readonly IEnumerator routine;
		int yieldFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		/// <summary>Whatever was yielded (the game yields only null): the next frame.</summary>
		internal bool Ready
		{
			get { return Time.frameCount > yieldFrame; }
		}

		/// <summary>Runs until the next yield.</summary>
		internal void Resume()
		{
			try { done = !routine.MoveNext(); }
			catch (Exception e)
			{
				EngineHost.LogException(e);
				done = true;
				return;
			}
			yieldFrame = Time.frameCount;
		}
	}
}

// Stand-in for Unity's Coroutine (engine stand-in): an IEnumerator stepped once per frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingFor;
		int yieldFrame;
		double resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		/// <summary>yield null (or anything else): next frame; WaitForSeconds: game time; Coroutine/WWW: when finished.</summary>
		internal bool Ready
		{
			get
			{
				if (waitingFor is WaitForSeconds)
					return Time.now + 1e-5 >= resumeAt;
				if (waitingFor is Coroutine)
					return ((Coroutine)waitingFor).done;
				if (waitingFor is WWW)
					return ((WWW)waitingFor).isDone;
				return Time.frameCount > yieldFrame;
			}
		}

		/// <summary>Runs until the next yield; a yielded IEnumerator runs nested.</summary>
		internal void Resume()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					EngineHost.LogException(e);
					done = true;
					return;
				}
				if (!more)
				{
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				if (top.Current is IEnumerator)
				{
					stack.Push((IEnumerator)top.Current);
					continue;
				}
				waitingFor = top.Current;
				yieldFrame = Time.frameCount;
				if (waitingFor is WaitForSeconds)
					resumeAt = Time.now + ((WaitForSeconds)waitingFor).seconds;
				return;
			}
		}
	}
}

// Stand-in for Unity's MonoBehaviour (engine stand-in): life cycle by method name, Invoke, coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs a script's life cycle by looking its methods up by name and argument count: Awake once,
	/// then OnEnable or OnDisable. Invoke calls and coroutines wait in EngineHost lists, and
	/// deactivating the script marks its coroutines done.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public void Invoke(string methodName, float time)
		{
			MethodInfo method = EngineHost.FindMethod(GetType(), methodName, 0, true);
			if (method == null)
			{
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			EngineHost.invokes.Add(new EngineHost.Invocation { target = this, method = method, due = Time.now + System.Math.Max(0f, time) });
		}

		public void CancelInvoke(string methodName)
		{
			EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method.Name == methodName);
		}

		/// <summary>Runs to the first yield now, then once per frame after Update.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			EngineHost.coroutines.Add(co);
			co.Resume();
			return co;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in EngineHost.coroutines)
				if (ReferenceEquals(co.owner, this))
					co.done = true;
		}

		// ---- life cycle (called by the engine) ----

		internal bool CanRun
		{
			get { return awoken && !destroyed && enabled && gameObject.activeInHierarchy; }
		}

		/// <summary>Calls the script's own method of that name if it has one taking these arguments.</summary>
		internal object Callback(string methodName, params object[] args)
		{
			MethodInfo method = EngineHost.FindMethod(GetType(), methodName, args.Length, true);
			return method == null ? null : EngineHost.Call(this, method, args);
		}

		internal void Activate()
		{
			if (destroyed || !gameObject.activeInHierarchy)
				return;
			if (!awoken)
			{
				awoken = true;
				Callback("Awake");
			}
			if (enabled && !destroyed && gameObject.activeInHierarchy)
				Callback("OnEnable");
		}

		internal void Deactivate()
		{
			if (awoken && enabled)
				Callback("OnDisable");
			StopAllCoroutines();
		}

		internal override void EnabledChanged()
		{
			if (!(owner is null) && owner.isLive && awoken && !destroyed && gameObject.activeInHierarchy)
				Callback(enabled ? "OnEnable" : "OnDisable");
		}
	}
}

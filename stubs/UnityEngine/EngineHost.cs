// Stand-in for the Unity player loop (engine stand-in): the host drives frames, scenes and input through this class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static string DataPath = ".";
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Action<string> Output = Console.WriteLine;
		public static bool NetworkOff;
		public static List<string> Joysticks = new List<string>();

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<WWW> requests = new List<WWW>();
		internal static string levelToLoad;

		internal class Invocation
		{
			public MonoBehaviour target;
			public MethodInfo method;
			public double due;
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Unloads every root not kept by DontDestroyOnLoad and builds the named scene now.</summary>
		public static void LoadScene(string name)
		{
			// Unlike Unity, which logs an error and keeps the current scene when asked for a scene
			// name it does not know, this stub unloads every root not kept by DontDestroyOnLoad
			// and sets loadedLevelName even when no builder is registered under that name.
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent is null && !go.keep)
					Kill(go);
			Application.loadedLevelName = name;
			Action build;
			if (scenes.TryGetValue(name, out build))
			{
				try { build(); }
				catch (Exception e) { LogException(e); }
			}
		}

		/// <summary>One frame of 1/60 s game time.</summary>
		public static void Step()
		{
			Time.Advance();
			Input.NextFrame();
			foreach (WWW www in requests.ToArray())
				www.Finish();
			requests.Clear();

			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started || !mb.CanRun)
					continue;
				mb.started = true;
				mb.Callback("Start");
			}
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.CanRun)
					mb.Callback("Update");

			foreach (Invocation call in invokes.Where(i => i.due <= Time.now + 1e-5).OrderBy(i => i.due).ToList())
				if (invokes.Remove(call) && !call.target.destroyed)
					Call(call.target, call.method, new object[0]);

			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && co.owner.destroyed)
					co.done = true;
				if (!co.done && co.Ready)
					co.Resume();
			}
			coroutines.RemoveAll(c => c.done);

			Object[] dying = toDestroy.ToArray();
			toDestroy.Clear();
			foreach (Object o in dying)
			{
				if (o is GameObject)
					Kill((GameObject)o);
				else if (o is Component)
					KillComponent((Component)o);
				else
					o.destroyed = true;
			}
			behaviours.RemoveAll(b => b.destroyed);
			invokes.RemoveAll(i => i.target.destroyed);

			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				LoadScene(level);
			}
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60f);
			for (int i = 0; i < frames; i++)
				Step();
		}

		/// <summary>Sends OnApplicationPause(paused) to every running behaviour.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.CanRun)
					mb.Callback("OnApplicationPause", paused);
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent is null)
					Kill(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			toDestroy.Clear();
			requests.Clear();
			levelToLoad = null;
			scenes.Clear();
			PlayerPrefs.ClearCache();
			Resources.ClearCache();
			Time.Reset();
			Input.Reset();
			TouchScreenKeyboard.Reset();
			Random.seed = 0;
			Application.loadedLevelName = "";
			NetworkOff = false;
			Joysticks.Clear();
		}

		public static IEnumerable<GameObject> Objects()
		{
			return objects.Where(o => !o.destroyed).ToList();
		}

		public static void PressKey(string key)
		{
			Input.pendingKeys.Add(key);
		}

		/// <summary>A touch that begins mid-screen, moves dx pixels in one frame, then ends.</summary>
		public static void Swipe(float dx)
		{
			Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
			Vector2 end = new Vector2(start.x + dx, start.y);
			Input.touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Began, position = start, tapCount = 1 } });
			Input.touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Moved, position = end, deltaPosition = new Vector2(dx, 0), tapCount = 1 } });
			Input.touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Ended, position = end, tapCount = 1 } });
		}

		/// <summary>Two quick taps at one screen point: the second touch counts two taps and lasts a few frames.</summary>
		public static void DoubleTap(Vector2 position)
		{
			Input.touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Ended, position = position, tapCount = 1 } });
			Input.touchFrames.Enqueue(new Touch[0]);
			Input.touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Began, position = position, tapCount = 2 } });
			for (int i = 0; i < 4; i++)
				Input.touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Stationary, position = position, tapCount = 2 } });
			Input.touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Ended, position = position, tapCount = 2 } });
		}

		// ---- internals shared by the engine classes ----

		/// <summary>Makes a built tree part of the scene: registers it, then Awake/OnEnable where active.</summary>
		internal static void Birth(GameObject root)
		{
			Register(root);
			if (root.activeInHierarchy)
				root.Propagate(true);
		}

		static void Register(GameObject go)
		{
			go.isLive = true;
			objects.Add(go);
			foreach (Component c in go.components)
				if (c is MonoBehaviour)
					behaviours.Add((MonoBehaviour)c);
			foreach (Transform child in go.transform.children)
				Register(child.gameObject);
		}

		/// <summary>Destroys a tree now: OnDisable, OnDestroy, detach.</summary>
		internal static void Kill(GameObject go)
		{
			if (go.destroyed)
				return;
			if (go.isLive && go.activeInHierarchy)
				go.Propagate(false);
			KillTree(go);
			Transform parent = go.transform.parent;
			if (!(parent is null))
				parent.children.Remove(go.transform);
			objects.RemoveAll(o => o.destroyed);
		}

		static void KillTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && go.isLive)
					mb.Callback("OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray())
				KillTree(child.gameObject);
		}

		internal static void KillComponent(Component c)
		{
			// Unity logs an error when asked to destroy a Transform; this stub returns without a
			// word, as it does for a component that is already destroyed.
			if (c.destroyed || c is Transform)
				return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken && c.gameObject.isLive)
			{
				if (mb.enabled && c.gameObject.activeInHierarchy)
					mb.Callback("OnDisable");
				mb.StopAllCoroutines();
				mb.Callback("OnDestroy");
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		/// <summary>The method Unity would call: declared by the most-derived script class, any access.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int argc, bool exact)
		{
			MethodInfo[] found;
			if (!methods.TryGetValue((type, name), out found))
			{
				found = new MethodInfo[0];
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.Where(m => m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1).ToArray();
					if (found.Length > 0)
						break;
				}
				methods[(type, name)] = found;
			}
			MethodInfo best = found.FirstOrDefault(m => m.GetParameters().Length == argc);
			return best != null || exact ? best : found.FirstOrDefault();
		}

		internal static object Call(object target, MethodInfo method, object[] args)
		{
			try { return method.Invoke(target, args); }
			catch (Exception e) { LogException(e); }
			return null;
		}

		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			// Unity's exception log also carries the stack trace; this stub prints only the
			// innermost exception's type name and its message.
			Output("log: exception: " + e.GetType().Name + ": " + e.Message);
		}
	}
}

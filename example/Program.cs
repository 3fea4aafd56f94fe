// The host program: does Unity's part and no more. It registers the scenes, runs frames at 60 per
// second of game time and reads the player's commands, one a line, from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using EldaDor;
using EldaDor.UI;
using RR_GameplayFramework;
using RRPlugin;

/// <summary>
/// Host stands in for the engine's player: Main reads commands, Command carries each one out and
/// then calls Run, and Run steps frames and prints every change of scene, popup or loading screen.
/// </summary>
public static class Host
{
	/// <summary>
	/// The last scene, popup and loading screen Run has reported; Run compares against them every
	/// frame so that each change is printed once, and Start clears them so a new session reports
	/// its first scene again.
	/// </summary>
	static string lastScene;
	static GameObject lastPopup;
	static LoadingScreenHandler lastLoading;

	/// <summary>
	/// Any unknown argument, or a flag given as the last argument with no value after it, prints
	/// the usage line and returns 2 before anything starts.
	/// </summary>
	public static int Main(string[] args)
	{
		string data = ".", device = "phone";
		bool lite = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "--lite") lite = true;
			else if (args[i] == "--device" && i + 1 < args.Length) device = args[++i];
			else { Console.Error.WriteLine("usage: Host [--data DIR] [--lite] [--device phone|firetv|googletv]"); return 2; }
		}
		Directory.CreateDirectory(data);
		Start(data, lite, device);
		string line;
		// Reads until standard input ends or until Command returns false for quit; the exit code
		// is 0 either way.
		while ((line = Console.ReadLine()) != null)
		{
			if (!Command(line.Trim()))
				break;
		}
		return 0;
	}

	/// <summary>Sets the engine up as the device would and opens the first scene.</summary>
	public static void Start(string data, bool lite, string device)
	{
		lastScene = null;
		lastPopup = null;
		lastLoading = null;
		EngineHost.DataPath = data;
		RREtcetera.Device = device;
		// Only --lite picks the Lite build type; without it the Full build type is used.
		SnowboardConst.APP_TYPE = lite ? eSnowboardAppBuildType.Lite : eSnowboardAppBuildType.Full;
		Register<GameStart>("start");
		Register<MainMenuHandler>(SnowboardConst.MAIN_MENU);
		Register<OptionMenuHandler>(SnowboardConst.OPTION_MENU);
		Register<LeaderBoardHandler>(SnowboardConst.LEADER_BOARD);
		Register<SkateShopHandler>(SnowboardConst.SKATE_SHOP);
		Register<TrackSelectionHandler>(SnowboardConst.LEVEL_SELECTION);
		Register<MultiPlayerUIHandler>(SnowboardConst.MULTI_PLAYER);
		Register<SessionResultHandler>(SnowboardConst.SESSION_RESULT);
		// The three seconds after loading give 180 frames, enough for Run to print the opening
		// scene before the first command is read.
		EngineHost.LoadScene("start");
		Run(3f);
	}

	/// <summary>
	/// Names of every registered scene; Run marks any other loaded scene as not in this project. It
	/// is never cleared, so calling Start again adds the same names, which the set ignores.
	/// </summary>
	static readonly HashSet<string> scenes = new HashSet<string>();

	static void Register<T>(string scene) where T : Component
	{
		scenes.Add(scene);
		// The factory builds a new GameObject named after the component type and adds one T to it,
		// every time the engine calls it for that scene.
		EngineHost.RegisterScene(scene, () => new GameObject(typeof(T).Name).AddComponent<T>());
	}

	/// <summary>Runs frames for the given game time and prints what changed.</summary>
	public static void Run(float seconds)
	{
		// Sixty frames per second of game time, rounded: 1 gives 60 frames, 0.01 gives 1, and 0
		// runs no frame at all.
		int frames = Mathf.RoundToInt(seconds * 60);
		for (int i = 0; i < frames; i++)
		{
			EngineHost.Step();
			if (Application.loadedLevelName != lastScene)
			{
				lastScene = Application.loadedLevelName;
				EngineHost.Output("scene: " + lastScene + (scenes.Contains(lastScene) ? "" : " (not in this project)"));
				if (RRWorldInfo.Instance != null)
					RRWorldInfo.Instance.OnLevelLoaded(lastScene);
			}
			// A closed popup sets lastPopup to null without printing, so a popup that opens again
			// later is printed again.
			GameObject popup = PopUpController.GetInstance() != null ? PopUpController.GetInstance().ActivePopup : null;
			if (popup != lastPopup)
			{
				lastPopup = popup;
				if (popup)
					EngineHost.Output("popup: " + Describe(popup));
			}
			// A loading screen shows its texts once, when its Start has picked the tip.
			LoadingScreenHandler loading = (LoadingScreenHandler)UnityEngine.Object.FindObjectOfType(typeof(LoadingScreenHandler));
			// The TIPS text is empty until the tip has been chosen, so this waits for it;
			// lastLoading keeps the same screen from being printed twice.
			if (loading && loading != lastLoading && Text(loading.gameObject, "TIPS") != "")
			{
				lastLoading = loading;
				foreach (GameObject go in EngineHost.Objects().Where(g => g.activeInHierarchy && IsUnder(g, loading.gameObject)))
					PrintText(go);
			}
		}
	}

	/// <summary>
	/// Prints title, text and the names of visible buttons, split by bars; a part that is missing
	/// or inactive comes out empty.
	/// </summary>
	static string Describe(GameObject popup)
	{
		return Text(popup, "TITLE") + " | " + Text(popup, "TEXT") + " | " +
			string.Join(" ", Controls(popup).Where(c => c is UIButton).Select(c => c.gameObject.name));
	}

	/// <summary>
	/// Returns an empty string when the child is missing, has no SpriteText or is inactive, so
	/// callers can test the result against an empty string.
	/// </summary>
	static string Text(GameObject root, string name)
	{
		GameObject go = Utils.FindChildByName(root, name);
		SpriteText text = go ? go.GetComponent<SpriteText>() : null;
		return text != null && go.activeInHierarchy ? text.text : "";
	}

	/// <summary>
	/// Scans every engine object on each call; a null root lets every active, visible control
	/// through, because IsUnder accepts anything then.
	/// </summary>
	static IEnumerable<EZControl> Controls(GameObject root)
	{
		return EngineHost.Objects().Where(go => go.activeInHierarchy && IsUnder(go, root))
			.Select(go => go.GetComponent<EZControl>()).Where(c => c != null && !c.IsHidden());
	}

	static bool IsUnder(GameObject go, GameObject root)
	{
		if (root == null)
			return true;
		// The loop starts at go itself, so root counts as being under itself.
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.gameObject == root)
				return true;
		return false;
	}

	/// <summary>Carries out one command; false ends the program.</summary>
	public static bool Command(string line)
	{
		// At most two parts, the command word and the rest, so "type ICE BLUE" keeps "ICE BLUE" as
		// the argument; a blank line runs no frames.
		string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		// Each command runs one second of frames afterwards unless its case changes this; screen,
		// net and unknown commands run none.
		float settle = 1f;
		switch (words[0])
		{
		case "tap":
			EZControl control = FindControl(arg);
			if (control == null)
				EngineHost.Output("no active control named " + arg);
			else
			{
				// An exception from the tap is printed as a log line, and the session goes on.
				try { control.Tap(); }
				catch (Exception e) { EngineHost.Output("log: exception: " + e.GetType().Name + ": " + e.Message); }
			}
			break;
		case "doubletap":
			EZControl target = FindControl(arg);
			if (target == null)
				EngineHost.Output("no active control named " + arg);
			else
			{
				// Uses the first UI camera to turn the control's world position into the screen
				// point the double tap is sent to.
				Vector3 point = UIManager.instance.uiCameras[0].camera.WorldToScreenPoint(target.transform.position);
				EngineHost.DoubleTap(new Vector2(point.x, point.y));
			}
			break;
		case "key":
			// ok and back map to the return and escape keys; every other name is passed on as it
			// is.
			string key = arg == "ok" ? "return" : arg == "back" ? "escape" : arg;
			EngineHost.PressKey(key);
			break;
		case "pad":
			// Any argument other than "on" leaves no joystick connected.
			EngineHost.Joysticks.Clear();
			if (arg == "on")
				EngineHost.Joysticks.Add("Gamepad");
			break;
		case "swipe":
			// "left" swipes by -400; any other argument swipes by 400.
			EngineHost.Swipe(arg == "left" ? -400 : 400);
			break;
		case "type":
		case "cancel":
			TouchScreenKeyboard box = TouchScreenKeyboard.Current;
			if (box == null)
				EngineHost.Output("no text box is open");
			else if (words[0] == "type")
			{
				// The text is set before done, so it is in place when the box is seen as finished.
				box.text = arg;
				box.done = true;
			}
			else
			{
				box.wasCanceled = true;
				box.done = true;
			}
			break;
		case "wait":
			// The argument becomes the settle time, so "wait 8" runs 480 frames.
			settle = float.Parse(arg, CultureInfo.InvariantCulture);
			break;
		case "screen":
			Screen();
			settle = 0;
			break;
		case "pause":
			EngineHost.Pause(arg == "on");
			break;
		case "net":
			// Only "off" turns the network off; any other argument turns it back on.
			EngineHost.NetworkOff = arg == "off";
			settle = 0;
			break;
		case "load":
			Application.LoadLevel(arg);
			break;
		case "finish":
			Finish(arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			break;
		case "cheat":
			SnowboardCheat.Run(arg);
			break;
		case "quit":
			// Returns before Run, so no frames follow quit.
			return false;
		default:
			EngineHost.Output("unknown command: " + words[0]);
			settle = 0;
			break;
		}
		Run(settle);
		return true;
	}

	/// <summary>A/B picks B under A; an open popup takes the taps.</summary>
	static EZControl FindControl(string path)
	{
		string[] parts = path.Split('/');
		return Controls(lastPopup).FirstOrDefault(c => c.gameObject.name == parts[parts.Length - 1] &&
			(parts.Length == 1 || Ancestors(c.gameObject).Any(a => a.name == parts[0])));
	}

	static IEnumerable<GameObject> Ancestors(GameObject go)
	{
		// Starts at the parent, so a control named like its own path head doesn't match itself.
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			yield return t.gameObject;
	}

	/// <summary>
	/// Lists every active object in order: toggles with their state, visible buttons in brackets,
	/// then any text, and the open popup last.
	/// </summary>
	static void Screen()
	{
		EngineHost.Output("scene: " + Application.loadedLevelName);
		foreach (GameObject go in EngineHost.Objects().Where(g => g.activeInHierarchy))
		{
			UIStateToggleBtn toggle = go.GetComponent<UIStateToggleBtn>();
			if (toggle != null)
				EngineHost.Output(go.name + " [" + toggle.StateName + "]");
			else if (go.GetComponent<UIButton>() != null && !go.GetComponent<UIButton>().IsHidden())
				EngineHost.Output("[" + go.name + "]");
			PrintText(go);
		}
		if (lastPopup)
			EngineHost.Output("popup: " + Describe(lastPopup));
	}

	static void PrintText(GameObject go)
	{
		SpriteText text = go.GetComponent<SpriteText>();
		if (text != null && !text.IsHidden() && !string.IsNullOrEmpty(text.text))
			EngineHost.Output(go.name + ": " + text.text);
	}

	/// <summary>Stands in for the course being played: ends the pending game with these results.</summary>
	static void Finish(string[] words)
	{
		// The first word is the score; the others are key=value pairs, split at the first '='
		// only, and words without '=' are dropped.
		Dictionary<string, string> values = words.Skip(1).Select(w => w.Split(new[] { '=' }, 2))
			.Where(kv => kv.Length == 2).ToDictionary(kv => kv[0], kv => kv[1]);
		string name = RRWorldInfo.Instance.GetMainPlayer().Name;
		SnowboardPlayerResults local = new SnowboardPlayerResults(name, false, long.Parse(words[0]), 0, 0, 0, 0, 0, 0, false);
		RRGameResults results = new RRGameResults();
		results.PlayerStateList = new List<RRPlayerResults> { local };
		results.gameMode = SnowboardConst.GAME_MODE;
		results.levelName = results.levelID = Application.loadedLevelName;
		// Only an opponent key makes the game multiplayer; the opponent's score is 0 unless
		// opponent_score is given.
		results.isMultiplayerGame = values.ContainsKey("opponent");
		if (results.isMultiplayerGame)
			results.PlayerStateList.Add(new SnowboardPlayerResults(values["opponent"], true,
				long.Parse(values.TryGetValue("opponent_score", out string s) ? s : "0"), 0, 0, 0, 0, 0, 0, true));
		foreach (KeyValuePair<string, string> kv in values)
		{
			// Each key is tried on the local player's results first, then on the game results; the
			// two opponent keys were used above and are not reported as unknown.
			if (!Set(local, kv.Key, kv.Value) && !Set(results, kv.Key, kv.Value) && kv.Key != "opponent" && kv.Key != "opponent_score")
				EngineHost.Output("unknown result: " + kv.Key);
		}
		RRWorldInfo.Instance.EndGame(results);
	}

	/// <summary>
	/// Finds a field, else a writable property, by name, case-insensitive and public or not;
	/// returns false when neither exists. Lists of strings split on commas, enums parse
	/// case-insensitive, anything else converts in the invariant culture, so "0.96" reads the same
	/// in every locale.
	/// </summary>
	static bool Set(object target, string name, string value)
	{
		const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase;
		FieldInfo field = target.GetType().GetField(name, flags);
		PropertyInfo prop = field == null ? target.GetType().GetProperty(name, flags) : null;
		Type type = field != null ? field.FieldType : prop != null && prop.CanWrite ? prop.PropertyType : null;
		if (type == null)
			return false;
		object converted = type == typeof(List<string>) ? value.Split(',').ToList()
			: type.IsEnum ? Enum.Parse(type, value, true)
			: Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		if (field != null) field.SetValue(target, converted);
		else prop.SetValue(target, converted);
		return true;
	}
}

using EldaDor.LegacyInput;
using EldaDor.UI;
using RR_GameplayFramework;
using UnityEngine;

namespace EldaDor
{
	/// <summary>
	/// The first scene's component: makes the main player with the saved profile, sets the profile's language,
	/// loads the game's content, makes the services the menus use (kept across scenes) and opens the main menu.
	/// </summary>
	public class GameStart : MonoBehaviour
	{
		/// <summary>The PlayerPrefs key of the profile, kept under SnowboardConst.encryptKey once chosen.</summary>
		const string PROFILE_PREFS_KEY = "PROFILE";

		void Start()
		{
			if (string.IsNullOrEmpty(PlayerPrefs.GetString(SnowboardConst.encryptKey)))
				PlayerPrefs.SetString(SnowboardConst.encryptKey, PROFILE_PREFS_KEY);
			SnowboardPlayerProfile profile = RRPlayerProfile.Load<SnowboardPlayerProfile>(PlayerPrefs.GetString(SnowboardConst.encryptKey));
			RRPlayer player = new RRPlayer();
			player.SavedProfile = profile;
			RRWorldInfo.Instance = null;
			RRWorldInfo.Instance.SetMainPlayer(player);
			Language.SwitchLanguage(profile.profileLanguage);

			SnowboardGameDatabase.Instance = null;
			SnowboardGameDatabase database = SnowboardGameDatabase.Instance;
			SnowboardMenuHelper.Instance = new SnowboardMenuHelper();

			// The input first: the popups bind its keys before any screen does.
			Keep<RRInput_Old>();
			Keep<PopUpController>();
			Keep<UISoundController>();
			SnowboardPluginHandler.GetInstance.Initialize();

			Application.LoadLevel(SnowboardConst.MAIN_MENU);
		}

		static void Keep<T>() where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.AddComponent<T>();
			DontDestroyOnLoad(go);
		}
	}
}

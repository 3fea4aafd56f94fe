/*
 * Runs the main menu screen. Start finds each child of the menu prefab by name, slides the logo
 * shapes and buttons into place with iTween, points each button at a handler method by name, and
 * builds a controller navigation graph between the buttons. Input stays locked for one second, and
 * then AnimComplete starts a chain of first-run popups (a device tip, name entry, a content update
 * notice), where each popup's close callback calls the next step. Button handlers log an analytics
 * event, play a sound, set static state in SnowboardConst and load another scene through a
 * coroutine. OnEnableImpl and OnDisableImpl bind and unbind input, popup, multiplayer and
 * achievement events and debug cheats as matched pairs.
 */
using UnityEngine;
using RR_BuildInfo;
using RR_GameplayFramework;
using EldaDor;
using EldaDor.LegacyInput;
using System.Collections.Generic;
using System;
using RRPlugin;


namespace EldaDor.UI
{
	public class MainMenuHandler : UIController 
	{
		/// <summary>
		/// Length in seconds of every button slide-in, and also the music bar's ANIM_TIMER.
		/// </summary>
		private float baseDelay = 0.35f;
		/// <summary>
		/// Every use multiplies this by 0, so each button's tween time works out to 0.35 + 0.1 * 0
		/// = 0.35 seconds.
		/// </summary>
		private float delayDt = 0.1f;

		/// <summary>
		/// Static and public, so it is shared by all instances and can be read outside this class.
		/// OnRRMore and OnOpenURL set it to true, and PopupClose clears it.
		/// </summary>
		public static bool m_isPopupShowing = false;

		GameObject m_uiMusicGO = null;
		AudioAnimation m_audioAnimation = null;
		/// <summary>
		/// Taken in Start with an 'as' cast, so it is null if the saved profile is not a
		/// SnowboardPlayerProfile. The popup flow and the experience handler dereference it without
		/// checking.
		/// </summary>
		SnowboardPlayerProfile currentProfile;
		/// <summary>
		/// Limits the name-entry prompt in CreateProfile to at most one check per instance of this
		/// menu.
		/// </summary>
		bool hasPropmted = false;
		/// <summary>
		/// Used only inside OnAchievementQueueComplete, which sets it back to 0 when it finishes.
		/// </summary>
		long expToAdd = 0;
		
		/// <summary>
		/// Holds the navigation item that was selected when a popup opened, so OnPopupDone can
		/// select it again.
		/// </summary>
		UIButtonNavigation m_lastNav = null;

		#region Unity Callback
		public override void Awake()
		{
			// Both assignments happen before base.Awake, so anything base.Awake does already sees
			// the UI game state and this prefab name.
			SnowboardConst.GAME_STATE = GameState.UI;
			
			prefabName = "MAIN_MENU_";
			base.Awake();
			SnowboardPluginHandler mPluginHandler = SnowboardPluginHandler.GetInstance;
		}

		public override void Start()
		{
			base.Start();
			// Start comes after Awake, so the base class has already set up prefabGO, which every
			// FindChildByName call below searches.
			currentProfile = RRWorldInfo.Instance.GetMainPlayer().SavedProfile as SnowboardPlayerProfile;
			// The AudioAnimation is added at runtime and uses the UI music clip. The three logo
			// shapes registered with it below scale to that audio.
			m_audioAnimation = gameObject.AddComponent<AudioAnimation>();
			m_audioAnimation.RefAudio = UISoundController.GetInstance().UIMusic;
			
			GameObject tempGO = null;
			UIButton tempButton = null;
			float temp = 0;
			float temp2 = 0;
			
			//SNOWBOARD_PANEL 
			tempGO = Utils.FindChildByName(prefabGO,"LOGO");
			// Each logo piece stores its resting coordinate, is moved 20 units away from it, and
			// then springs back to the stored value over 0.5 seconds. LOGO uses local space; the
			// SHAPE pieces use world position.
			temp = tempGO.transform.localPosition.y;
			tempGO.transform.localPosition = new Vector3(0, 20, tempGO.transform.localPosition.z);
			iTween.MoveTo(tempGO, iTween.Hash("y", temp, "islocal", true, "time", 0.5, "easeType", "spring"));
			
			tempGO = Utils.FindChildByName(prefabGO,"SHAPE_1");
			temp2 = tempGO.transform.position.x;
			tempGO.transform.position = new Vector3(tempGO.transform.position.x -20 , tempGO.transform.position.y, tempGO.transform.position.z);
			iTween.MoveTo(tempGO, iTween.Hash("x", temp2, "time", 0.5, "easeType", "spring"));
			
			// The AudioAnimationObject wraps the transform that was just moved, so the
			// audio-driven scaling works on the same object that the intro tween animates.
			AudioAnimationObject aaoLogo1 = new AudioAnimationObject(tempGO.transform);
			
			tempGO = Utils.FindChildByName(prefabGO,"SHAPE_2");
			temp = tempGO.transform.position.y;
			tempGO.transform.position = new Vector3(tempGO.transform.position.x, tempGO.transform.position.y - 20, tempGO.transform.position.z);
			iTween.MoveTo(tempGO, iTween.Hash("y", temp, "time", 0.5, "easeType", "spring"));

			AudioAnimationObject aaoLogo2 = new AudioAnimationObject(tempGO.transform);
			
			tempGO = Utils.FindChildByName(prefabGO,"SHAPE_3");
			temp = tempGO.transform.position.y;
			tempGO.transform.position = new Vector3(tempGO.transform.position.x, tempGO.transform.position.y - 20, tempGO.transform.position.z);
			iTween.MoveTo(tempGO, iTween.Hash("y", temp, "time", 0.5, "easeType", "spring"));

			AudioAnimationObject aaoLogo3 = new AudioAnimationObject(tempGO.transform);
			
			// The three shapes listen to spectrum entries 4, 0 and 8, each with its own cap, scale
			// factor and smoothing. Only the second shape also gets a rotation scale (15).
			aaoLogo1.m_spectrum = 4;
			aaoLogo1.m_spectrumCap = 0.045f;
			aaoLogo1.m_scaleFactor = Vector3.one * 0.9f;
			aaoLogo1.m_scaleSmoothing = 0.03f;
			m_audioAnimation.AddObject(aaoLogo1); 
			
			aaoLogo2.m_spectrum = 0;
			aaoLogo2.m_spectrumCap = 0.4f;
			aaoLogo2.m_scaleFactor = Vector3.one * 1.1f;
			aaoLogo2.m_scaleSmoothing = 0.01f;
			aaoLogo2.m_rotationScale = 15.0f;
			m_audioAnimation.AddObject(aaoLogo2);
			
			aaoLogo3.m_spectrum = 8;
			aaoLogo3.m_spectrumCap = 0.025f;
			aaoLogo3.m_scaleFactor = Vector3.one * 0.8f;
			aaoLogo3.m_scaleSmoothing = 0.05f;
			m_audioAnimation.AddObject(aaoLogo3);
			
			tempGO = Utils.FindChildByName(prefabGO, "BIGAIR");
			// UIButton gets this component and the handler name as a string. The string must match
			// a method of this class exactly, so renaming a handler means changing the string here
			// too.
			tempButton = tempGO.GetComponent<UIButton>();
			tempButton.scriptWithMethodToInvoke = this;
			tempButton.methodToInvoke = "OnBigAir";
			
			// Each menu button starts at local x = 20 and slides linearly back to its stored x in
			// baseDelay + delayDt * 0 = 0.35 seconds.
			temp = tempGO.transform.localPosition.x;
			tempGO.transform.localPosition = new Vector3(20, tempGO.transform.localPosition.y, tempGO.transform.localPosition.z);
			iTween.MoveTo(tempGO, iTween.Hash("x", temp, "islocal", true, "time", baseDelay + (delayDt * 0), "easeType", "linear"));
			
			GameObject BigAir = tempGO;
			
			tempGO = Utils.FindChildByName(prefabGO,"FREESTYLE");
			tempButton = tempGO.GetComponent<UIButton>();
			tempButton.scriptWithMethodToInvoke = this;
			tempButton.methodToInvoke = "OnFreestyle";
			
			temp = tempGO.transform.localPosition.x;
			tempGO.transform.localPosition = new Vector3(20, tempGO.transform.localPosition.y, tempGO.transform.localPosition.z);
			iTween.MoveTo(tempGO, iTween.Hash("x", temp, "islocal", true, "time", baseDelay + (delayDt * 0), "easeType", "linear"));	
				
			GameObject Freestyle = tempGO;
			
				
			tempGO = Utils.FindChildByName(prefabGO,"HALFPIPE");
			tempButton = tempGO.GetComponent<UIButton>();
			tempButton.scriptWithMethodToInvoke = this;
			tempButton.methodToInvoke = "OnHalfPipe";
			
			temp = tempGO.transform.localPosition.x;
			tempGO.transform.localPosition = new Vector3(20, tempGO.transform.localPosition.y, tempGO.transform.localPosition.z);
			iTween.MoveTo(tempGO, iTween.Hash("x", temp, "islocal", true, "time", baseDelay + (delayDt * 0), "easeType", "linear"));	
				
			GameObject Halfpipe = tempGO;
			
			tempGO = Utils.FindChildByName(prefabGO,"EXTRAS");
			tempButton = tempGO.GetComponent<UIButton>();
			tempButton.scriptWithMethodToInvoke = this;
			tempButton.methodToInvoke = "OnExtras";
			
			temp = tempGO.transform.localPosition.x;
			tempGO.transform.localPosition = new Vector3(20, tempGO.transform.localPosition.y, tempGO.transform.localPosition.z);
			iTween.MoveTo(tempGO, iTween.Hash("x", temp, "islocal", true, "time", baseDelay + (delayDt * 0), "easeType", "linear"));
			GameObject Extras = tempGO;
			
			tempGO = Utils.FindChildByName(prefabGO,"HIGH_SCORE");
			tempButton = tempGO.GetComponent<UIButton>();
			tempButton.scriptWithMethodToInvoke = this;
			tempButton.methodToInvoke = "OnLeaderBoard";
			
			temp = tempGO.transform.localPosition.x;
			tempGO.transform.localPosition = new Vector3(20, tempGO.transform.localPosition.y, tempGO.transform.localPosition.z);
			iTween.MoveTo(tempGO, iTween.Hash("x", temp, "islocal", true, "time", baseDelay + (delayDt * 0), "easeType", "linear"));
			GameObject LeaderHighscore = tempGO;
			
			
			tempGO = Utils.FindChildByName(prefabGO, "MULTIPLAYER");
			tempButton = tempGO.GetComponent<UIButton>();
			tempButton.scriptWithMethodToInvoke = this;
			tempButton.methodToInvoke = "OnMultiPlayer";
			
			// In Lite builds the MULTIPLAYER button is relabelled as an upgrade button.
			// OnMultiPlayer then sends the player to the UPGRADE_LITE scene instead of starting a
			// match.
			if(SnowboardConst.APP_TYPE == eSnowboardAppBuildType.Lite)
			{	
				UIButtonExtention tempButtonExtension = tempGO.GetComponent<UIButtonExtention>();
				tempButtonExtension.localizedText = "main_menu_btn_upgrade";
				tempButtonExtension.UpdateLocalizedText();
			}
			
			temp = tempGO.transform.localPosition.x;
			tempGO.transform.localPosition = new Vector3(20, tempGO.transform.localPosition.y, tempGO.transform.localPosition.z);
			iTween.MoveTo(tempGO, iTween.Hash("x", temp, "islocal", true, "time", baseDelay + (delayDt * 0), "easeType", "linear"));
			
			GameObject Multiplayer = tempGO;
			
			tempGO = Utils.FindChildByName(prefabGO, "SHOP");
			tempButton = tempGO.GetComponent<UIButton>();
			tempButton.scriptWithMethodToInvoke = this;
			tempButton.methodToInvoke = "OnShop";
			
			temp = tempGO.transform.localPosition.x;
			tempGO.transform.localPosition = new Vector3(20, tempGO.transform.localPosition.y, tempGO.transform.localPosition.z);
			iTween.MoveTo(tempGO, iTween.Hash("x", temp, "islocal", true, "time", baseDelay + (delayDt * 0), "easeType", "linear"));
			
			GameObject Shop = tempGO;
			
			tempGO = Utils.FindChildByName(prefabGO, "ACHIEVEMENTS");
			tempButton = tempGO.GetComponent<UIButton>();
			tempButton.scriptWithMethodToInvoke = this;
			tempButton.methodToInvoke = "OnAchievements";
			
			temp = tempGO.transform.localPosition.x;
			tempGO.transform.localPosition = new Vector3(20, tempGO.transform.localPosition.y, tempGO.transform.localPosition.z);
			iTween.MoveTo(tempGO, iTween.Hash("x", temp, "islocal", true, "time", baseDelay + (delayDt * 0), "easeType", "linear"));

			GameObject Achievement = tempGO;
			
			tempGO = Utils.FindChildByName(prefabGO,"OPTIONS");
			tempButton = tempGO.GetComponent<UIButton>();
			tempButton.scriptWithMethodToInvoke = this;
			tempButton.methodToInvoke = "OnOptionMenu";

			temp = tempGO.transform.localPosition.x;
			tempGO.transform.localPosition = new Vector3(20, tempGO.transform.localPosition.y, tempGO.transform.localPosition.z);
			iTween.MoveTo(tempGO, iTween.Hash("x", temp, "islocal", true, "time", baseDelay + (delayDt * 0), "easeType", "linear"));

			GameObject Option = tempGO;
			
			
			tempGO = Utils.FindChildByName(prefabGO, "RR_MORE");
			tempButton = tempGO.GetComponent<UIButton>();
			tempButton.scriptWithMethodToInvoke = this;
			tempButton.methodToInvoke = "OnRRMore";
			
			temp = tempGO.transform.localPosition.x;
			// RR_MORE starts at -20 instead of 20, so it slides in from the opposite side.
			tempGO.transform.localPosition = new Vector3(-20, tempGO.transform.localPosition.y, tempGO.transform.localPosition.z);
			iTween.MoveTo(tempGO, iTween.Hash("x", temp, "islocal", true, "time", baseDelay + (delayDt * 0), "easeType", "linear"));

			GameObject Rrmore = tempGO;
			
			// tempGO still refers to RR_MORE here, so on Google TV it is the button that gets
			// hidden.
			if(RREtcetera.IsGoogleTV())
			{
				tempGO.SetActive(false);
			}
			
			// The lock lasts until AnimComplete runs one second later, which is after the
			// 0.35-second button slides and the 0.5-second logo tweens. Invoke finds AnimComplete
			// by its name.
			UIManager.instance.LockInput();
			
			Invoke("AnimComplete", 1.0f);
			
			tempGO = Utils.FindChildByName(prefabGO, "AMAZON_MOBILE");
			tempButton = tempGO.GetComponent<UIButton>();
			tempButton.scriptWithMethodToInvoke = this;
			tempButton.methodToInvoke = "OnAmazonMobile";

			temp = tempGO.transform.localPosition.x;
			tempGO.transform.localPosition = new Vector3(-20, tempGO.transform.localPosition.y, tempGO.transform.localPosition.z);
			iTween.MoveTo(tempGO, iTween.Hash("x", temp, "islocal", true, "time", baseDelay + (delayDt * 0), "easeType", "linear"));

			GameObject AmazonMobile = tempGO;
			
			// AMAZON_MOBILE stays visible only in a Lite build that is on neither TV device and
			// has MobileAssociates active. Every other case deactivates it.
			if(SnowboardConst.APP_TYPE == eSnowboardAppBuildType.Lite)
			{
				if(RREtcetera.IsAmazonFireTV() || RREtcetera.IsGoogleTV())
				{
					AmazonMobile.SetActive(false);
				}
				
				if(!RRPlugins.GetInstance().MobileAssociates.IsActive)
				{
					AmazonMobile.SetActive(false);	
				}
			}
			else
			{
				AmazonMobile.SetActive(false);
			}
			
			tempGO = Utils.FindChildByName(prefabGO, "EXIT");
			tempButton = tempGO.GetComponent<UIButton>();
			tempButton.scriptWithMethodToInvoke = this;
			tempButton.methodToInvoke = "OnExitGame";

			temp = tempGO.transform.localPosition.x;
			tempGO.transform.localPosition = new Vector3(20, tempGO.transform.localPosition.y, tempGO.transform.localPosition.z);
			iTween.MoveTo(tempGO, iTween.Hash("x", temp, "islocal", true, "time", baseDelay + (delayDt * 0), "easeType", "linear"));
			
			GameObject Exit = tempGO;

			// The music bar starts inactive. It is shown only after MAIN_MENU_MUSIC_DELAY, and
			// only when the profile's music level is not OFF.
			m_uiMusicGO = prefabGO.transform.Find("UI_MUSIC").gameObject;
			m_uiMusicGO.SetActive(false);
			if(currentProfile.GetMusicLevel() != AudioLevel.OFF)
			{
				Invoke("ShowUIMusicBar", SnowboardConst.MAIN_MENU_MUSIC_DELAY);
			}

			// The flag is cleared before Login is called, so each time the flag is set only one
			// login is attempted.
			if(SnowboardConst.ASK_GC_AUTHENTICATION)
			{
				SnowboardConst.ASK_GC_AUTHENTICATION = false;
				RRPlugins.GetInstance().GameNetwork.Login();
			}

			// Creates the version check if none exists yet; otherwise the existing one is
			// refreshed. OnApplicationPause repeats this when the app resumes.
			if(VersionCheck.GetInstance() == null)
			{
				VersionCheck.CreateVersionCheck();
			}
			else
			{
				VersionCheck.GetInstance().UpdateVersionCheck();
			}
			
			// The callback string given to each nav entry is later passed to SendMessage in
			// OnItemSelect, so it must name a handler of this class. The five mode buttons form a
			// chain through the fourth and fifth arguments: Freestyle, Halfpipe, BigAir,
			// Multiplayer, Shop. Freestyle's fourth slot leads to Option, and Shop's fifth slot is
			// empty.
			AddNavButton(Freestyle, new GameObject[] {Rrmore}, null, new GameObject[] {Option}, new GameObject[] {Halfpipe}, "OnFreestyle", NavigationAction.HighLightItem); // Freestyle
			AddNavButton(Halfpipe, new GameObject[] {Rrmore}, null, new GameObject[] {Freestyle}, new GameObject[] {BigAir}, "OnHalfPipe", NavigationAction.HighLightItem); // Halfpipe
			AddNavButton(BigAir, new GameObject[] {Rrmore}, null, new GameObject[] {Halfpipe}, new GameObject[] {Multiplayer}, "OnBigAir", NavigationAction.HighLightItem); // BigAir
			AddNavButton(Multiplayer, new GameObject[] {Rrmore}, null, new GameObject[] {BigAir}, new GameObject[] {Shop}, "OnMultiPlayer", NavigationAction.HighLightItem); // Multiplayer
			AddNavButton(Shop, new GameObject[] {Rrmore}, null, new GameObject[] {Multiplayer}, null, "OnShop", NavigationAction.HighLightItem); // Shop
			
			// The second column forms a chain through the second and third arguments: Option,
			// Extras, LeaderHighscore, Achievement, Exit. Every item in it has Freestyle in its
			// fifth slot.
			AddNavButton(Option, new GameObject[] {Extras}, null, null, new GameObject[] {Freestyle}, "OnOptionMenu", NavigationAction.HighLightItem); // Option
			AddNavButton(Extras, new GameObject[] {LeaderHighscore}, new GameObject[] {Option}, null, new GameObject[] {Freestyle}, "OnExtras", NavigationAction.HighLightItem); // Extras
			AddNavButton(LeaderHighscore, new GameObject[] {Achievement}, new GameObject[] {Extras}, null, new GameObject[] {Freestyle}, "OnLeaderBoard", NavigationAction.HighLightItem); // Leaderboard
			AddNavButton(Achievement, new GameObject[] {Exit}, new GameObject[] {LeaderHighscore}, null, new GameObject[] {Freestyle}, "OnAchievements", NavigationAction.HighLightItem); // Achievement 
			AddNavButton(Exit, null, new GameObject[] {Achievement}, null, new GameObject[] {Freestyle}, "OnExitGame", NavigationAction.HighLightItem); // Exit	

			// Rrmore and AmazonMobile put several candidates in one slot. AmazonMobile may have
			// been deactivated above, and in Rrmore's fourth slot it is followed by Exit and
			// Achievement.
			AddNavButton(Rrmore, null, new GameObject[] {Shop, Multiplayer}, new GameObject[] {AmazonMobile, Exit, Achievement}, null, "OnRRMore", NavigationAction.HighLightItem); // More	
			AddNavButton(AmazonMobile, null, new GameObject[] {Shop}, new GameObject[] {Exit,Achievement}, new GameObject[] {Rrmore}, "OnAmazonMobile", NavigationAction.HighLightItem); // Amazon Mobile	
			
			EldaDor.SnowboardPluginHandler.GetInstance.Initialize();

			SnowboardUUIDTracker.Instance.SyncVerification();
		}

		/// <summary>
		/// Runs from the Invoke in Start. It unlocks input, then starts the first-run popups: the
		/// TV tip on a Fire TV device, otherwise the name prompt. If a controller is active it also
		/// selects a nav item, so the menu can be driven without touch.
		/// </summary>
		void AnimComplete()
		{
			UIManager.instance.ClearInputLock();
			
			Debug.Log("AnimComplete");
			
			if(RREtcetera.IsAmazonFireTV())
			{
				ShowAmazonFireTip();
			}
			else
			{
				CreateProfile();
			}
			
			Debug.Log("RRInput_Old.AnyActiveController(): " + RRInput_Old.AnyActiveController());
			if(RRInput_Old.AnyActiveController())
			{
				FindNextNav();
			}
		}

		/// <summary>
		/// Shows only in content builds whose profile has not yet recorded the update popup. The
		/// text comes from three localized parts plus a title, and closing the popup calls
		/// OnUpdatePopupClose.
		/// </summary>
		void ShowUpdatePopup()
		{
			if(!currentProfile.GetHasShownUpdatePopup() && RRBuildInfo.GetInfo().IsContentBuild)
			{
				string title1_localize_id = "update_start_popup_content1_intro";
				string textToShow = Language.Get(title1_localize_id);

				string title2_localize_id = "update_start_popup_content2_list";
				string textToShow2 = Language.Get(title2_localize_id);

				string title3_localize_id = "update_start_popup_content3_end";
				string textToShow3 = Language.Get(title3_localize_id);

				string pTitleId = "update_start_popup_content_title";
				PopUpController.GetInstance().ShowContentUpdatePopup(textToShow, textToShow2,textToShow3,Language.Get(pTitleId), this, "OnUpdatePopupClose");
			}
		}

		
		/// <summary>
		/// Sets the flag only when the popup closes, so the notice shows again if the menu is left
		/// before it is dismissed. It then requests achievements and restores controller focus.
		/// </summary>
		void OnUpdatePopupClose()
		{
			currentProfile.SetHasShownUpdatePopup(true);
			SnowboardAchievementController.instance.GetAchievement();
			
			if(RRInput_Old.AnyActiveController())
			{
				FindNextNav();
			}
		}

		/// <summary>
		/// Every path except one ends in ShowUpdatePopup. The name prompt appears only the first
		/// time this runs, while the profile has not recorded the prompt and its current name fails
		/// IsValidPlayerName. The flag is set before the prompt opens, so cancelling it still
		/// counts as shown.
		/// </summary>
		void CreateProfile()
		{
			if(!hasPropmted)
			{
				hasPropmted = true;
				if(!currentProfile.GetHasShownCreatePopfile())
				{
					if(!Utils.IsValidPlayerName(currentProfile.GetPlayerName()))
					{
						currentProfile.SetHasShownCreatePopfile(true);
						string title1_localize_id = "popup_create_profile_name_title";
						string title2_localize_id = "popup_create_profile_name";
						PopUpController.GetInstance().TakeUserName("", this, "OnConfirmNameChange", "OnCancelNameChange", false, false, title1_localize_id, title2_localize_id);
					}
					else
					{
						ShowUpdatePopup();
					}
				}
				else
				{
					ShowUpdatePopup();
				}
			}
			else
			{
				ShowUpdatePopup();
			}
		}
		
		/// <summary>
		/// The tip's close callback is CreateProfile, so the name prompt follows once the tip is
		/// dismissed. The flag is saved before the popup opens.
		/// </summary>
		void ShowAmazonFireTip()
		{
			if(RREtcetera.IsAmazonFireTV())
			{
				if(!currentProfile.GetHasShownFireTVTip())
				{
					currentProfile.SetHasShownFireTVTip(true);
					PopUpController.GetInstance().ShowInfoPopup(Language.Get("tip_firetv_calibration"), Language.Get(EN_LANG.TIPS_TITLE), this, "CreateProfile");
				}
			}
		}

		/// <summary>
		/// Cancelling name entry keeps the current name and moves on to the update notice.
		/// </summary>
		void OnCancelNameChange()
		{
			ShowUpdatePopup();
		}

		/// <summary>
		/// Called by name when the invalid-name warning closes. It reopens the same prompt with an
		/// empty field.
		/// </summary>
		void ReTryName()
		{
			string title1_localize_id = "popup_create_profile_name_title";
			string title2_localize_id = "popup_create_profile_name";
			PopUpController.GetInstance().TakeUserName("", this, "OnConfirmNameChange", "OnCancelNameChange", false, false, title1_localize_id, title2_localize_id);
		}

		/// <summary>
		/// The input is first passed through Utils.ValidateName and then uppercased, so a name
		/// typed as "ace" is checked and stored as "ACE". A failed check shows a warning whose
		/// callback is ReTryName.
		/// </summary>
		void OnConfirmNameChange(string textInput)
		{
			textInput = Utils.ValidateName(textInput).ToUpper();
			if(!Utils.IsValidPlayerName(textInput))
			{
				//Not valid, let the player try again
				PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get("popup_not_valid_text"), Language.Get(EN_LANG.WARNING_TEXT), this, "ReTryName");
			}
			else
			{
				// A name that passes the check but is empty reopens the prompt and returns early.
				// The profile is then neither renamed nor saved, and the update notice is not
				// shown.
				if(textInput.Length == 0)
				{
					//this shouldnt happen, now we need to retry
					string title1_localize_id = "popup_create_profile_name_title";
					string title2_localize_id = "popup_create_profile_name";
					PopUpController.GetInstance().TakeUserName(string.Empty, this, "OnConfirmNameChange", "OnCancelNameChange", false, false, title1_localize_id, title2_localize_id);
					return;
				}
				else
				{
					RRWorldInfo.Instance.GetMainPlayer().SetName(textInput); 
				}
				
				// ChangeNameText is a base-class member and receives the uppercased name.
				ChangeNameText(textInput);

				if(RRWorldInfo.Instance.GetMainPlayer().SavedProfile != null)
				{
					// The profile is saved with a key read from PlayerPrefs under
					// SnowboardConst.encryptKey. PlayerPrefs.Save then flushes the preferences to
					// storage right away.
					string KEY = PlayerPrefs.GetString(SnowboardConst.encryptKey);
					RRWorldInfo.Instance.GetMainPlayer().SavedProfile.Save(KEY);
					
					// Save to PlayerPref now...	
					PlayerPrefs.Save();
				}
				
				ShowUpdatePopup();
			}
		}

		/// <summary>
		/// Marks a popup as showing before opening the confirm dialog. Confirming calls OnOpenURL;
		/// cancelling calls PopupClose, which clears the mark.
		/// </summary>
		void OnRRMore()
		{
			Dictionary<string, string> eventTags = new Dictionary<string, string>();
			eventTags.Add("MainMenuButtonsClicked", "TellatixMore");
			RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.MainMenu_ButtonClicked.ToString(), eventTags);
			PlaySoundById(UISound.CONTINUE_SOUND, null);
			m_isPopupShowing = true;
			PopUpController.GetInstance().ShowSmallConfirmPopup(Language.Get(EN_LANG.OPEN_URL), Language.Get("popup_confirm_title"), this, "OnOpenURL", "PopupClose");
		}

		/// <summary>
		/// Uses the same confirm dialog as OnRRMore, but confirming calls GoToAmazon, and
		/// m_isPopupShowing is not set.
		/// </summary>
		void OnAmazonMobile()
		{
			PlaySoundById(UISound.CLICK_SOUND, null);
			PopUpController.GetInstance().ShowSmallConfirmPopup(Language.Get(EN_LANG.OPEN_URL), Language.Get("popup_confirm_title"), this, "GoToAmazon", "PopupClose");
		}
		
		void GoToAmazon()
		{
			RRPlugins.GetInstance().MobileAssociates.openLink("snowboard board and binding packages", "SportsAndOutdoors");
		}
		
		void PopupClose()
		{
			m_isPopupShowing = false;
		}

		/// <summary>
		/// With no network the player gets an error popup, whose close callback clears
		/// m_isPopupShowing; with a network the URL from SnowboardConst.RRPanelURL opens.
		/// </summary>
		void OnOpenURL()
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				m_isPopupShowing = true;
				PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_inapp_error_text"), Language.Get(EN_LANG.WARNING_TEXT), this, "PopupClose");
			}
			else
			{
				Application.OpenURL(SnowboardConst.RRPanelURL);
			}
		}
	    
		/// <summary>
		/// The mode is stored in the static SnowboardConst.GAME_MODE, which outlives this scene.
		/// The same CHARA_MOD scene is loaded for Freestyle, Halfpipe, BigAir and Multiplayer, and
		/// only this value tells them apart.
		/// </summary>
		void OnFreestyle() 
		{ 
			Dictionary<string, string> eventTags = new Dictionary<string, string>();
			eventTags.Add("MainMenuButtonsClicked", "Freestyle");
			RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.MainMenu_ButtonClicked.ToString(), eventTags);
			PlaySoundById(UISound.CONTINUE_SOUND, null);
			SnowboardConst.GAME_MODE = eSnowboardGameMode.Freestyle;
			StartCoroutine(LoadLevelByName(SnowboardConst.CHARA_MOD));
			
		}

		void OnHalfPipe() 
		{ 
			Dictionary<string, string> eventTags = new Dictionary<string, string>();
			eventTags.Add("MainMenuButtonsClicked", "Halfpipe");
			RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.MainMenu_ButtonClicked.ToString(), eventTags);
			PlaySoundById(UISound.CONTINUE_SOUND, null);
			SnowboardConst.GAME_MODE = eSnowboardGameMode.Halfpipe;
			StartCoroutine(LoadLevelByName(SnowboardConst.CHARA_MOD));
		}

		void OnBigAir()
		{ 
			Dictionary<string, string> eventTags = new Dictionary<string, string>();
			eventTags.Add("MainMenuButtonsClicked", "BigAir");
			RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.MainMenu_ButtonClicked.ToString(), eventTags);
			PlaySoundById(UISound.CONTINUE_SOUND, null);
			SnowboardConst.GAME_MODE = eSnowboardGameMode.BigAir;
			StartCoroutine(LoadLevelByName(SnowboardConst.CHARA_MOD));
		}

		void OnOptionMenu() 
		{ 
			Dictionary<string, string> eventTags = new Dictionary<string, string>();
			eventTags.Add("MainMenuButtonsClicked", "Options");
			RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.MainMenu_ButtonClicked.ToString(), eventTags);
			PlaySoundById(UISound.CONTINUE_SOUND, null);
			StartCoroutine(LoadLevelByName(SnowboardConst.OPTION_MENU));
		}

		void OnExtras()
		{
			Dictionary<string, string> eventTags = new Dictionary<string, string>();
			eventTags.Add("MainMenuButtonsClicked", "Extras");
			RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.MainMenu_ButtonClicked.ToString(), eventTags);
			PlaySoundById(UISound.CONTINUE_SOUND, null);
			StartCoroutine(LoadLevelByName(SnowboardConst.EXTRAS_MENU));
		}
		
		/// <summary>
		/// Lite builds record MAIN_MENU as NEXT_LEVEL and open the upgrade scene without logging
		/// analytics. Full builds log the click and start the multiplayer mode like the other
		/// modes.
		/// </summary>
		void OnMultiPlayer() 
		{ 
			PlaySoundById(UISound.CONTINUE_SOUND, null);
			if(SnowboardConst.APP_TYPE == eSnowboardAppBuildType.Lite)
			{
				SnowboardConst.NEXT_LEVEL = SnowboardConst.MAIN_MENU;
				StartCoroutine(LoadLevelByName(SnowboardConst.UPGRADE_LITE));
			}
			else
			{
				Dictionary<string, string> eventTags = new Dictionary<string, string>();
				eventTags.Add("MainMenuButtonsClicked", "Multiplayer");
				RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.MainMenu_ButtonClicked.ToString(), eventTags);
				SnowboardConst.GAME_MODE = eSnowboardGameMode.Multiplayer;
				StartCoroutine(LoadLevelByName(SnowboardConst.CHARA_MOD));
			}
		}

		void OnLeaderBoard() 
		{ 
			Dictionary<string, string> eventTags = new Dictionary<string, string>();
			eventTags.Add("MainMenuButtonsClicked", "Leaderboard");
			RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.MainMenu_ButtonClicked.ToString(), eventTags);
			PlaySoundById(UISound.CONTINUE_SOUND, null);
			// Stores the current scene's name and turns off the continue button, so the
			// leaderboard scene has that information when it loads.
			SnowboardMenuHelper.Instance.LeaderBoardHandlerHelper.KEY_LEADERBOARD_LOADER = Application.loadedLevelName;
			SnowboardMenuHelper.Instance.LeaderBoardHandlerHelper.LeaderboardHasContinueBtn = false;
			StartCoroutine(LoadLevelByName(SnowboardConst.LEADER_BOARD));
		} 
		
		void OnShop() 
		{ 
			PlaySoundById(UISound.CONTINUE_SOUND, null);
			StartCoroutine(LoadLevelByName(SnowboardConst.SKATE_SHOP));
		}
		
		void OnAchievements()
		{
			Dictionary<string, string> eventTags = new Dictionary<string, string>();
			eventTags.Add("MainMenuButtonsClicked", "Achievements");
			RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.MainMenu_ButtonClicked.ToString(), eventTags);
			PlaySoundById(UISound.CONTINUE_SOUND, null);
			StartCoroutine(LoadLevelByName(SnowboardConst.ACHIEVEMENT));
		}
		
		/// <summary>
		/// Does nothing while any popup is active, so repeated back presses cannot stack quit
		/// dialogs. Only a yes answer has a callback (OnExit).
		/// </summary>
		void OnExitGame()
		{
			if(!PopUpController.GetInstance().IsPopupActive())
			{
				PlaySoundById(UISound.CONTINUE_SOUND, null);
				// show exit yes/no popup
				// once exit is selected, call OnExit
				PopUpController.GetInstance().ShowLargeYesNoPopup(Language.Get(EN_LANG.QUIT_APP), Language.Get(EN_LANG.WARNING_TEXT), this, "OnExit", null, false, 0);
			}
		}
		
		/// <summary>
		/// Kills the current process directly instead of calling Application.Quit, so the app ends
		/// right after the popup is hidden.
		/// </summary>
		void OnExit()
		{
			PopUpController.GetInstance().HidePopup();
			System.Diagnostics.Process.GetCurrentProcess().Kill();			
		}
		
		/// <summary>
		/// Called through Invoke from Start. A new MusicBarController is added each time this runs.
		/// </summary>
		void ShowUIMusicBar()
		{
			m_uiMusicGO.SetActive(true);
		
			MusicBarController newMusicBarController = m_uiMusicGO.AddComponent<MusicBarController>();
			
			// BroadcastMessage calls Hide(false) on this object and its children.
			// DontRequireReceiver avoids an error when nothing handles it.
			newMusicBarController.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);

			// ANIM_TIMER reuses baseDelay (0.35 s), so the bar animates at the same speed as the
			// button slide-ins.
			newMusicBarController.ANIM_TIMER = baseDelay;
			newMusicBarController.HIDE_TIMER = SnowboardConst.MAIN_MENU_MUSIC_SHOW_TIME;
			newMusicBarController.UpdateMusicText(Language.Get("ui_music"));
			newMusicBarController.ShowText();
		}
		
		#endregion
		#region UI Controller
		/// <summary>
		/// Each binding and subscription here has a matching removal in OnDisableImpl.
		/// OnControllerBack handles both the cancel input and the device back key.
		/// </summary>
		protected override void OnEnableImpl()
		{
			RRInput_Old.Instance.BindNavigateEvent(OnChangeNavigation);
			RRInput_Old.Instance.BindOkEvent(OnItemSelect);
			RRInput_Old.Instance.BindUpdateEvent(OnXperiaUpdate);
			RRInput_Old.Instance.BindCancelEvent(OnControllerBack);
			
			RRInput_Old.Instance.BindDeviceBackEvent(OnControllerBack);
			
			PopUpController.onPopupOpen += OnPopupOpen;
			PopUpController.onPopupDone += OnPopupDone;
			
			RRMultiplayerInterface.mmReadyToLoadEvent += OnConnectedToOpponent;
			
			SnowboardAchievementController.OnAchievementQueueComplete += OnAchievementQueueComplete;
			// Cheats are registered under string names, and RemoveCheat uses the same strings, so
			// both lists must be kept in step.
			SnowboardCheat.AddCheat("Congrats", Congrats);
			SnowboardCheat.AddCheat("UnlockAllBoards", UnlockAllBoards);
			SnowboardCheat.AddCheat("UnlockAllCharacters", UnlockAllCharacters);
			SnowboardCheat.AddCheat("UnlockAllTracks", UnlockAllTracks);
			SnowboardCheat.AddCheat("UnlockAllOutfits", UnlockAllOutfits);
			SnowboardCheat.AddCheat("UnlimitedEXP", UnlimitedEXP);
			SnowboardCheat.AddCheat("StartKamcord", StartKamcord);
			SnowboardCheat.AddCheat("StopKamcord", StopKamcord);
			SnowboardCheat.AddCheat("ShowKamcord", ShowKamcord);
			
		}
		

		
		/// <summary>
		/// The reported value is widened to long and scaled by GetEXPReward for this profile before
		/// AddEXP. For example, 500 from the queue becomes whatever reward GetEXPReward returns for
		/// 500.
		/// </summary>
		private void OnAchievementQueueComplete(int aExpValue)
		{
			expToAdd = (long)aExpValue;
			expToAdd = SnowboardEXPGenerator.GetEXPReward( currentProfile, expToAdd );
			currentProfile.AddEXP( expToAdd );
			expToAdd = 0;
		}
		
		/// <summary>
		/// Each of the three recorder cheats acts only when the recorder reports IsSupported and
		/// Enabled; otherwise it does nothing.
		/// </summary>
		void StartKamcord()
		{
			if(RRPlugins.GetInstance().Recorder.IsSupported() && RRPlugins.GetInstance().Recorder.Enabled )
			{
				RRPlugins.GetInstance().Recorder.StartRecording();
			}
		}
		
		void StopKamcord()
		{
			if(RRPlugins.GetInstance().Recorder.IsSupported() && RRPlugins.GetInstance().Recorder.Enabled )
			{
				RRPlugins.GetInstance().Recorder.StopRecording();
			}
		}
		
		void ShowKamcord()
		{
			if(RRPlugins.GetInstance().Recorder.IsSupported() && RRPlugins.GetInstance().Recorder.Enabled )
			{
				RRPlugins.GetInstance().Recorder.ShowSharingModal();
			}
		}
		/// <summary>
		/// Input unbinding is skipped while RRWorldInfo.ApplicationQuitting is set. The popup,
		/// multiplayer and achievement unsubscriptions and the cheat removals always run.
		/// </summary>
		protected override void OnDisableImpl()
		{
			if(!RRWorldInfo.ApplicationQuitting)
			{
				RRInput_Old.Instance.UnbindNavigateEvent(OnChangeNavigation);
				RRInput_Old.Instance.UnbindOkEvent(OnItemSelect);
				RRInput_Old.Instance.UnbindUpdateEvent(OnXperiaUpdate);
				RRInput_Old.Instance.UnbindCancelEvent(OnControllerBack);
				RRInput_Old.Instance.UnbindDeviceBackEvent(OnControllerBack);
			}

			PopUpController.onPopupOpen -= OnPopupOpen;
			PopUpController.onPopupDone -= OnPopupDone;
			
			RRMultiplayerInterface.mmReadyToLoadEvent -= OnConnectedToOpponent;
			
			SnowboardAchievementController.OnAchievementQueueComplete -= OnAchievementQueueComplete;
			SnowboardCheat.RemoveCheat("Congrats");
			SnowboardCheat.RemoveCheat("UnlockAllBoards");
			SnowboardCheat.RemoveCheat("UnlockAllCharacters");
			SnowboardCheat.RemoveCheat("UnlockAllTracks");
			SnowboardCheat.RemoveCheat("UnlockAllOutfits");
			SnowboardCheat.RemoveCheat("UnlimitedEXP");
			SnowboardCheat.RemoveCheat("StartKamcord");
			SnowboardCheat.RemoveCheat("StopKamcord");
			SnowboardCheat.RemoveCheat("ShowKamcord");
		}

		/// <summary>
		/// Locks the menu once a match is ready to load, so no other button can start a scene
		/// change. Nothing here clears this lock; clearing happens elsewhere, for example in
		/// OnApplicationPause on resume.
		/// </summary>
		void OnConnectedToOpponent(string aString, eNetworkMode aNetworkMode)
		{
			UIManager.instance.LockInput();
		}

		/// <summary>
		/// When the bought product key matches the multiplayer licence, the MULTIPLAYER label
		/// changes back to "main_menu_btn_mm", undoing the Lite relabelling from Start.
		/// </summary>
		void purchaseSuccessfulEvent(string productId)
		{
			Debug.Log("Main menu-> purchaseSuccessfulEvent: "+productId);
			if(productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.LICENSE_FOR_MULTIPLAYER).ProductKey)
			{
				GameObject Multiplayer = Utils.FindChildByName(prefabGO, "MULTIPLAYER");
				UIButtonExtention tempButtonExtension = Multiplayer.GetComponent<UIButtonExtention>();
				tempButtonExtension.localizedText = "main_menu_btn_mm";
				tempButtonExtension.UpdateLocalizedText();
			}
		}

		/// <summary>
		/// Events already marked dirty are ignored; otherwise back goes to the same quit dialog as
		/// the EXIT button.
		/// </summary>
		void OnControllerBack(ref eInputEvent evt)
		{
			if(!evt.isDirty)
			{
				OnExitGame();
			}
		}

		/// <summary>
		/// SendMessage calls the method whose name is stored in currentNav.CallBack, for example
		/// "OnFreestyle" for the Freestyle entry set up in Start.
		/// </summary>
		void OnItemSelect(ref eInputEvent evt)
		{
			if(!evt.isDirty && CanUseCaurrentNav && CanBeActiveNav())
			{
				SendMessage(currentNav.CallBack);
			}
		}
		
		/// <summary>
		/// GetNavigationObject looks up the neighbour of the current item in the given direction.
		/// When one exists, the old item is unhighlighted before the new one is highlighted; when
		/// none exists, the selection stays where it is.
		/// </summary>
		void OnChangeNavigation(RRInput_Old.eInputNavigation direction, ref eInputEvent evt)
		{
			if(CanUseCaurrentNav && CanBeActiveNav())
			{
				UIButtonNavigation tempButtonNav = GetNavigationObject(currentNav.owner, direction);
				
				if(tempButtonNav != null)
				{
					SetUIControlState(currentNav.owner, false);
					currentNav = tempButtonNav;
					SetUIControlState(currentNav.owner, true);
				}
				else
				{
					Debug.Log("OnChangeNavigation -> " + direction + " no Nav!");
				}
			}
		}
		
		/// <summary>
		/// Unity calls this with pause set to false when the app resumes. That clears any input
		/// lock, including the one from OnConnectedToOpponent, and refreshes the version check.
		/// </summary>
		void OnApplicationPause(bool pause)
		{
			if(pause == false)
			{
				UIManager.instance.ClearInputLock();
				if(VersionCheck.GetInstance() == null)
				{
					VersionCheck.CreateVersionCheck();
				}
				else
				{
					VersionCheck.GetInstance().UpdateVersionCheck();
				}
				Debug.Log("OnApplicationPause() Not Implemented");
			}
		}
		
		/// <summary>
		/// Saves the selected item before deselecting it, so focus can be restored when the popup
		/// closes.
		/// </summary>
		void OnPopupOpen()
		{
			m_lastNav = currentNav;
			ItemDeselect();
		}
		
		/// <summary>
		/// Focus is restored only when a controller is active. The saved item comes back if there
		/// is one; otherwise FindNextNav picks an item.
		/// </summary>
		void OnPopupDone()
		{
			if(RRInput_Old.AnyActiveController())
			{
				if(m_lastNav != null)
				{
					SetNavBy(m_lastNav.owner);
				}
				else
				{
					FindNextNav();
				}
			}
		}
		#endregion
		#region cheat
		/// <summary>
		/// Looks up a MainMenuHandler in the scene and runs the load coroutine on it. NEXT_SCENE is
		/// set first so the congrats scene has the main menu as its next scene.
		/// </summary>
		void Congrats()
		{
			MainMenuHandler levelMenu = (MainMenuHandler)FindObjectOfType(typeof(MainMenuHandler));
			
			if(levelMenu != null)
			{
				SnowboardMenuHelper.Instance.CongratsHandlerHelper.NEXT_SCENE = SnowboardConst.MAIN_MENU;
				levelMenu.StartCoroutine(levelMenu.LoadLevelByName(SnowboardConst.CONGRATS));
			}
		}
		
		/// <summary>
		/// Adds a purchase for each level definition to the main player's saved profile.
		/// </summary>
		void UnlockAllTracks()
		{
			foreach(SnowboardLevelDefinition levelInfo in SnowboardGameDatabase.Instance.LevelDefinitions)
			{
				((SnowboardPlayerProfile)RRWorldInfo.Instance.GetMainPlayer().SavedProfile).AddNewLevelPurchase(levelInfo.ID);
			}
		}

		void UnlockAllBoards()
		{
			foreach(SnowboardBoardDefinition boardInfo in SnowboardGameDatabase.Instance.BoardDefinitions)
			{
				((SnowboardPlayerProfile)RRWorldInfo.Instance.GetMainPlayer().SavedProfile).AddNewBoardPurchase(boardInfo.ID);
			}
		}
		
		void UnlockAllCharacters()
		{
			foreach(SnowboardCharacterDefinition characterInfo in SnowboardGameDatabase.Instance.CharacterDefinitions)
			{
				((SnowboardPlayerProfile)RRWorldInfo.Instance.GetMainPlayer().SavedProfile).GetCharacterProgress(characterInfo.ID).isPurchased = true;
			}			
		}

		/// <summary>
		/// The four outfit flags are set once for each outfit the character defines, so a character
		/// with no outfits gets none of them.
		/// </summary>
		void UnlockAllOutfits()
		{
			foreach(SnowboardCharacterDefinition characterInfo in SnowboardGameDatabase.Instance.CharacterDefinitions)
			{
				foreach(SnowboardOutfitDefinition outfitInfo in characterInfo.Outfits)
				{
					((SnowboardPlayerProfile)RRWorldInfo.Instance.GetMainPlayer().SavedProfile).GetCharacterProgress(characterInfo.ID).isSecondOutfitPurchased = true; 
					((SnowboardPlayerProfile)RRWorldInfo.Instance.GetMainPlayer().SavedProfile).GetCharacterProgress(characterInfo.ID).isThirdOutfitPurchased = true;
					((SnowboardPlayerProfile)RRWorldInfo.Instance.GetMainPlayer().SavedProfile).GetCharacterProgress(characterInfo.ID).isFourthOutfitPurchased = true;
					((SnowboardPlayerProfile)RRWorldInfo.Instance.GetMainPlayer().SavedProfile).GetCharacterProgress(characterInfo.ID).isFifthOutfitPurchased = true;
				}
			}			
		}

		/// <summary>
		/// Writes the value straight into the profile field instead of going through AddEXP.
		/// </summary>
		void UnlimitedEXP()
		{
			((SnowboardPlayerProfile)RRWorldInfo.Instance.GetMainPlayer().SavedProfile).profileEXP = 999999;
		}

		/// <summary>
		/// Formats the amount with "N0" in the current language's culture, so 12500 shows as
		/// "12,500" in an English culture. The popup is given an empty callback name.
		/// </summary>
		protected override void UpdateProfileExpInfo(int exp)
		{
			PopUpController.GetInstance().ShowSmallInfoPopup(string.Format(Language.Get("popup_experience_points_text"), exp.ToString("N0",Language.GetCultureForCurrentLanguage())), Language.Get(EN_LANG.SUCCESSFUL_TEXT), this, string.Empty);
		}
		#endregion
	}
}

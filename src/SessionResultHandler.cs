/*
 * Runs the results screen shown after a snowboard session, for single-player and multiplayer
 * games. Start resets the network state, fills the profile, button, match-result, record and stat
 * panels from RRWorldInfo.previousGameResults, and then starts a chain of popups that pass control
 * on by callback name. The chain goes from session info to high score, objectives, track unlock,
 * achievements and the auto-submit or name-entry prompts, and ends in StartSimulation.
 * StartSimulation starts the career count-up and submits scores. Update animates the career and
 * EXP counters, and FinishCalculation settles the totals and grants the EXP. The expWasConsumed
 * flag on the local results makes a second pass over the same results skip every reward step.
 */
using System.Collections.Generic;

using RRPlugin;
using UnityEngine;
using EldaDor.LegacyInput;

namespace EldaDor.UI
{
	/// <summary>
	/// Inherits prefab loading, button navigation (AddNavButton, currentNav, FindNextNav) and popup
	/// plumbing from UIController. Several callbacks here are found by name through popups,
	/// UIButton.methodToInvoke or SendMessage, so renaming them breaks those links without a
	/// compile error.
	/// </summary>
	public class SessionResultHandler : UIController
	{

		/// <summary>
		/// Rescans PlayerStateList on every read and returns the first entry whose isRemote is
		/// false, cast with "as". It is null when no local entry exists or the entry is not a
		/// SnowboardPlayerResults. Many methods read it several times, and each read repeats the
		/// scan.
		/// </summary>
		public SnowboardPlayerResults LocalPlayerResults
		{
			get
			{
				foreach (RR_GameplayFramework.RRPlayerResults results in RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.PlayerStateList)
				{
					if (!results.isRemote)
						return results as SnowboardPlayerResults;
				}
				return null;
			}
		}
		/// <summary>
		/// Returns the first remote entry from PlayerStateList. When there is none, it logs an
		/// error and builds a new SnowboardPlayerResults from fixed arguments. Multiplayer score
		/// comparisons therefore get an object rather than null in that case, and each such read
		/// builds a fresh one.
		/// </summary>
		public SnowboardPlayerResults RemotePlayerResults
		{
			get
			{
				foreach (RR_GameplayFramework.RRPlayerResults results in RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.PlayerStateList)
				{
					if (results.isRemote)
						return results as SnowboardPlayerResults;
				}
				Debug.LogError("MISSING REMOTE PLAYER");
				return new SnowboardPlayerResults("GUEST77", true, 231, 101, 3, 2, 5, 5, 5, true);
			}
		}
		
		/// <summary>
		/// Assigned in Start from the main player's saved profile. All career points, EXP, high
		/// scores, counters and flags written by this screen go to this object.
		/// </summary>
		SnowboardPlayerProfile currentProfile;
		
		/// <summary>
		/// Panel roots found under prefabGO in Start. The Config methods search inside them, so
		/// these must be assigned before those methods run.
		/// </summary>
		GameObject profileGO;
		GameObject buttonsGO;
		GameObject mmResultGO;
		GameObject recordGO;
		GameObject statGO;
		
		int rollingSpeed = 10000;
		// simulation
		bool isSimulating = true;
		List<int> expValue = new List<int>();
		
		UIButton boardBtn;
		UIButton charBtn;
		UIButton exitBtn;
		UIButton lbBtn;
		
		bool m_userSharedFacebook = false;
		/// <summary>
		/// Makes the Twitter sharing reward in twitterPost happen at most once for this screen
		/// instance. The profile's HasTwitterPosted flag limits it across sessions.
		/// </summary>
		bool m_userSharedTwitter = false;
		
		/// <summary>
		/// The "EXP" label under the profile that shows the pending "+N" gain. ConfigProfile hides
		/// it, UpdateCashGain shows it, and the Update rolls count it down.
		/// </summary>
		SpriteText expTextExt;
		
		/// <summary>
		/// bonusObjectiveEXP is rebuilt by CalculateObjectiveEXPGain, and bonusAchievementEXP is
		/// set by OnAchievementUnlocked. bonusTotalEXP is their sum, refreshed in CurrentExpGain
		/// and FinishCalculation.
		/// </summary>
		long bonusTotalEXP;
		long bonusObjectiveEXP;
		long bonusAchievementEXP;
		
		GameObject continueBTN;
		GameObject scoreBTN;
		UIButton	buyPtsBTN;
		
		/// <summary>
		/// Held so that InActiveSocialBtns and ActiveSocialBtns can switch all three share buttons
		/// together.
		/// </summary>
		UIButton m_fbButton;
		UIButton m_twButton;
		UIButton m_emailButton;
		
		SpriteText rTitleText;
		SpriteText bestComboText;
		SpriteText longAirText;
		SpriteText longAirTextExt;
		SpriteText longGrabText;
		SpriteText longGrabTextExt;
		SpriteText longSlideText;
		SpriteText longSlideTextExt;
		SpriteText numTrickText;
		SpriteText trickBailedText;
		SpriteText trickLandedText;
		SpriteText sTitleText;
		/// <summary>
		/// ConfigRecord fills careerText and gainText first. InitSimulation, FinishCalculation and
		/// the career roll in Update rewrite them later.
		/// </summary>
		SpriteText careerText;
		SpriteText gainText;
		SpriteText totalText;
		
		/// <summary>
		/// Set true in OnSessionInfoDone or InitSimulation when the previous game was a private
		/// multiplayer match. Each level-gain computation then doubles its value. ConfigRecord runs
		/// before OnSessionInfoDone in Start, so the first gain text is written before this flag
		/// can be set.
		/// </summary>
		bool isPrivateMatchComplete;
		/// <summary>
		/// Level definition found from previousGameResults.levelName. High scores, local and online
		/// leaderboard posts, recording metadata and share texts all read it.
		/// </summary>
		SnowboardLevelDefinition lbLevel;
		/// <summary>
		/// After ConfigProfile this field points at the PTS label, because NAME is assigned first
		/// and then replaced. The Update rolls write the running EXP into it. The local variables
		/// named spText in other methods leave this field untouched.
		/// </summary>
		SpriteText spText;
		/// <summary>
		/// OnDontShowVideoAd logs a "Declined" analytics event only when this is true.
		/// </summary>
		bool offerState;
		
		/// <summary>
		/// Both assignments come before base.Awake, so the base class already sees the UI game
		/// state and the prefab name.
		/// </summary>
		public override void Awake()
		{
			SnowboardConst.GAME_STATE = GameState.UI;
			prefabName = "SESSION_RESULT_";
			
			base.Awake();
		}
		
		public override void Start()
		{
			base.Start();
			SnowboardPluginHandler.GetInstance.IAPPopupEnabled = true;
			
			RR_GameplayFramework.RRWorldInfo.Instance.ClearNetworkInterface();//it's important to clear and remove-remote-players before you [further] change RRWorldInfo.Instance.NetMode
			RR_GameplayFramework.RRWorldInfo.Instance.SetPendingGame(null);
			RR_GameplayFramework.RRWorldInfo.Instance.RemoveRemotePlayers();
			RR_GameplayFramework.RRWorldInfo.Instance.NetMode = RR_GameplayFramework.eNetworkMode.Server;
			
			// Cast with "as", and later code uses the result without a null check, so the main
			// player's saved profile must be a SnowboardPlayerProfile.
			currentProfile = RR_GameplayFramework.RRWorldInfo.Instance.GetMainPlayer().SavedProfile as SnowboardPlayerProfile;
			lbLevel = SnowboardGameDatabase.Instance.GetLevelDefinationBySceneName(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.levelName);
			
			// object recovery
			profileGO = Utils.FindChildByName(prefabGO, "PROFILE_INFO");
			buttonsGO = Utils.FindChildByName(prefabGO, "BUTTONS");
			mmResultGO = Utils.FindChildByName(prefabGO, "MM_RESULT");
			recordGO = Utils.FindChildByName(prefabGO, "RECORD");
			statGO = Utils.FindChildByName(prefabGO, "STAT");
			
			// ConfigProfile sets expTextExt and spText, and ConfigRecord sets careerText and
			// gainText. All of these must exist before the popup chain below starts, because its
			// steps write to them.
			ConfigProfile();
			ConfigButtons();
			ConfigMMResult();
			ConfigRecord();
			ConfigStat();
			
			// The session info popup appears at most once per profile and never on iPhone. The
			// flag is saved before the popup opens. On TV devices detected by RREtcetera the popup
			// is skipped. Every branch reaches OnSessionInfoDone, either directly or through the
			// popup callback named by string.
			if (Application.platform != RuntimePlatform.IPhonePlayer && !currentProfile.GetHasShownSessionInfo())
			{
				currentProfile.SetHasShownSessionInfo(true);
				
				if (!RREtcetera.IsGoogleTV())
					PopUpController.GetInstance().ShowLargeInfoPopup( Language.Get("popup_session_info_text_twitter"), Language.Get(EN_LANG.TIPS_TITLE), this, "OnSessionInfoDone");
				else
					OnSessionInfoDone();
			}
			else
				OnSessionInfoDone();
			
			// Runs after the result panels and the reward chain have read previousGameResults, and
			// after the network interface was cleared above.
			if(RR_GameplayFramework.RRWorldInfo.Instance.HasNetworkConnected)
				RR_GameplayFramework.RRWorldInfo.Instance.MultiplayerInterface.Disconnect();
			
			// Only Lite builds on non-TV hardware with valid mediation reach this block. Phone
			// layouts lock auto-update and close the banner. Other layouts show a banner on the
			// two iPad layouts and hide the black top bar and title text in all cases.
			if (!isTV && SnowboardConst.APP_TYPE == eSnowboardAppBuildType.Lite && RRMediation.RRMediationController.IsVaild())
			{
				if ((SnowboardConst.GAME_UI == UIType.UIIphone) || (SnowboardConst.GAME_UI == UIType.UIRetina))
				{
					RRMediation.RRMediationController.INSTANCE.LockAutoUpdate();
					RRMediation.RRMediationController.INSTANCE.CloseBannerAd();
				}
				else
				{
					if ((SnowboardConst.GAME_UI == UIType.UIIpad) || (SnowboardConst.GAME_UI == UIType.UIIpadRetina))
					{
						RRPlugins.GetInstance().MediationController.ShowBannerAd(true, true);
					}
					prefabGO.transform.FindChild("BG_LAYER/BLACK_TOP").gameObject.SetActive(false);
					prefabGO.transform.FindChild("BG_LAYER/TITLE_TEXT").gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Logs the "Accepted" reward-video event before anything else. It closes the banner before
		/// asking for the video, and shows nothing when mediation is not valid.
		/// </summary>
		private void OnShowVideoAd()
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Offer", "Accepted");
			RRPlugin.RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.RewardVideo.ToString(), dictionary);
			
			if (RRMediation.RRMediationController.IsVaild())
			{
				RRMediation.RRMediationController.INSTANCE.CloseBannerAd();
				RRMediation.RRMediationController.INSTANCE.ShowVideoAd();
			}
		}
		
		/// <summary>
		/// The full-screen ad is tried first. When ShowFullScreenAd returns false, the medium
		/// full-screen ad is requested instead.
		/// </summary>
		private void OnDontShowVideoAd()
		{
			if (offerState)
			{
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				dictionary.Add("Offer", "Declined");
				RRPlugin.RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.RewardVideo.ToString(), dictionary);
			}
			
			if (RRMediation.RRMediationController.IsVaild())
			{
				RRMediation.RRMediationController.INSTANCE.CloseBannerAd();
				
				bool successful = RRMediation.RRMediationController.INSTANCE.ShowFullScreenAd();
				
				if (successful == false)
				{
					RRMediation.RRMediationController.INSTANCE.ShowFullScreenMediumAd();
				}
			}
		}
		
		/// <summary>
		/// Clears any input lock held by UIManager, without unlocking input the way
		/// ClearVideoInputLock does.
		/// </summary>
		void UnlockInputInTime()
		{
			UIManager.instance.ClearInputLock();
		}
		
		/// <summary>
		/// Adds up the objective reward by position along the level's objective ladder. Position
		/// counting starts after the objectives that were unlocked before this session, and each
		/// new objective takes the next tier constant for the current game mode. For example, with
		/// 2 older objectives and 2 new ones, i starts at 2 and the loop adds tiers 3 and 4.
		/// Positions past 5, or game modes outside the three handled, add nothing.
		/// </summary>
		private void CalculateObjectiveEXPGain()
		{
			// Reset on every call, so repeated calls from CurrentExpGain and CheckObjective
			// replace the value instead of piling up. With no new objectives it stays 0 and
			// GetEXPReward is not applied.
			bonusObjectiveEXP = 0;
			if(LocalPlayerResults.UnlockedObjectiveCount > 0)
			{
				int i= 0;
				// Counts objectives the profile has unlocked on its current level that are not in
				// this session's unlockedObjectives list, meaning objectives earned in earlier
				// sessions.
				foreach (GameObject go in currentProfile.GetCurrentLevelDefinition().LevelAchievements)
				{
					RR_GameplayFramework.RRAchievement achievement = go.GetComponent<RR_GameplayFramework.RRAchievement>();
					if(achievement.IsUnlocked(currentProfile))
					{
						if(!LocalPlayerResults.unlockedObjectives.Contains(achievement.name))
							i++;
					}
				}
				// Runs UnlockedObjectiveCount times, since j goes from 1 to the count inclusive.
				// Each pass moves i to the next ladder position.
				for(int j = 1; j< LocalPlayerResults.UnlockedObjectiveCount+1; j++)
				{
					i++;
					switch(i)
					{
					case 1:{
						if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.Freestyle)
							bonusObjectiveEXP += SnowboardConst.FREESTYLE_OBJECTIVE_EXP_1;
						else if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.Halfpipe)
							bonusObjectiveEXP += SnowboardConst.HALFPIPE_OBJECTIVE_EXP_1;
						else if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.BigAir)
							bonusObjectiveEXP += SnowboardConst.BIGAIR_OBJECTIVE_EXP_1;
						}break;
					case 2:{
						if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.Freestyle)
							bonusObjectiveEXP += SnowboardConst.FREESTYLE_OBJECTIVE_EXP_2;
						else if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.Halfpipe)
							bonusObjectiveEXP += SnowboardConst.HALFPIPE_OBJECTIVE_EXP_2;
						else if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.BigAir)
							bonusObjectiveEXP += SnowboardConst.BIGAIR_OBJECTIVE_EXP_2;
						}break;
					case 3:{
						if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.Freestyle)
							bonusObjectiveEXP += SnowboardConst.FREESTYLE_OBJECTIVE_EXP_3;
						else if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.Halfpipe)
							bonusObjectiveEXP += SnowboardConst.HALFPIPE_OBJECTIVE_EXP_3;
						else if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.BigAir)
							bonusObjectiveEXP += SnowboardConst.BIGAIR_OBJECTIVE_EXP_3;
						}break;
					case 4:{
						if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.Freestyle)
							bonusObjectiveEXP += SnowboardConst.FREESTYLE_OBJECTIVE_EXP_4;
						else if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.Halfpipe)
							bonusObjectiveEXP += SnowboardConst.HALFPIPE_OBJECTIVE_EXP_4;
						else if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.BigAir)
							bonusObjectiveEXP += SnowboardConst.BIGAIR_OBJECTIVE_EXP_4;
						}break;
					case 5:{
						if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.Freestyle)
							bonusObjectiveEXP += SnowboardConst.FREESTYLE_OBJECTIVE_EXP_5;
						else if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.Halfpipe)
							bonusObjectiveEXP += SnowboardConst.HALFPIPE_OBJECTIVE_EXP_5;
						else if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode == eSnowboardGameMode.BigAir)
							bonusObjectiveEXP += SnowboardConst.BIGAIR_OBJECTIVE_EXP_5;
						}break;
					}
				}
				// The raw tier sum is passed through the profile's EXP reward adjustment once,
				// after all tiers are added.
				bonusObjectiveEXP = SnowboardEXPGenerator.GetEXPReward(currentProfile, bonusObjectiveEXP);
			}
		}

		/// <summary>
		/// Every binding and subscription here has a matching removal in OnDisableImpl. New
		/// handlers need to be added to both, or they stay attached after the screen is disabled.
		/// </summary>
		protected override void OnEnableImpl()
		{
			RRInput_Old.Instance.BindNavigateEvent(OnChangeNavigation);
			RRInput_Old.Instance.BindOkEvent(OnItemSelect);
			RRInput_Old.Instance.BindCancelEvent(OnControllerBack);
			RRInput_Old.Instance.BindDeviceBackEvent(OnControllerBack);
			
			// popup handling
			PopUpController.onPopupOpen += OnPopupOpen;
			PopUpController.onPopupDone += OnPopupDone;
			
			SnowboardAchievementController.OnAchievementQueueComplete += OnAchievementUnlocked;
			
			RRTwitter.OnLoginSucceededEvent += twitterLogin;
			RRTwitter.OnRequestDidFinishEvent += twitterPostSucceeded;
			RRTwitter.OnRequestDidFailEvent += twitterPostFailed;
			
			RRMail.OnEmailSharedSucceededEvent += mailPostSucceeded;
			RRMail.OnEmailSharedFailedEvent += mailPostFailed;
			RRRecorder.OnRecorderHideEvent += OnRecorderViewClosed;
		}
		
		/// <summary>
		/// Back and cancel act as the Exit button, but only when the event is not already handled,
		/// no popup is open and UIManager is not blocking input. During the count-up the first
		/// press therefore only finishes it.
		/// </summary>
		void OnControllerBack(ref eInputEvent evt)
		{
			if(!evt.isDirty && !isLocalPopupOpen && !UIManager.instance.blockInput)
				OnExit();
		}

		/// <summary>
		/// Raised by RRMail after OnMail's SharePost succeeds.
		/// </summary>
		void mailPostSucceeded()
		{
			PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get(EN_LANG.EMAIL_SENT), Language.Get(EN_LANG.SUCCESSFUL_TEXT), this);
		}

		/// <summary>
		/// The error text from the mail plugin is not shown. The user sees only the localized
		/// warning.
		/// </summary>
		void mailPostFailed(string error)
		{
			PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get(EN_LANG.EMAIL_WARNING), Language.Get(EN_LANG.WARNING_TEXT), this);
		}
		
		/// <summary>
		/// Fires when the Twitter login started in OnTwitter succeeds, and posts the same status
		/// text that the already-logged-in path posts.
		/// </summary>
		void twitterLogin(string username)
		{
			RRPlugin.RRPlugins.GetInstance().Twitter.PostStatusUpdate(GetSocialTwitterMSG());
		}
		
		/// <summary>
		/// A finished Twitter request goes to twitterPost, which decides whether a reward applies.
		/// </summary>
		void twitterPostSucceeded(object args)
		{
			twitterPost();
		}
		
		void twitterPostFailed(string error)
		{
			PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get(EN_LANG.TW_POST_FAILED), Language.Get(EN_LANG.FAILED_TEXT), this);
		}
		
		/// <summary>
		/// The reward needs all of these: not iPhone, not yet shared on this screen, a completed
		/// match, and no earlier post on this profile. The base 1000 passes through GetEXPReward,
		/// so the popup shows the adjusted amount. AddEXP runs before UpdateCashGain, so the later
		/// roll starts from the profile's EXP minus the gain.
		/// </summary>
		private void twitterPost()
		{
			RRDebug.Log("Successfully posted to Twitter");
			if (Application.platform != RuntimePlatform.IPhonePlayer && !m_userSharedTwitter && RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.isMatchComplete && !currentProfile.HasTwitterPosted)
			{
				long amount = 1000;
				
				m_userSharedTwitter = true;
				
				currentProfile.HasTwitterPosted = true;
				amount = SnowboardEXPGenerator.GetEXPReward(currentProfile, amount);
				currentProfile.AddEXP(amount);
				
				UpdateCashGain(amount);
				
				PopUpController.GetInstance().ShowLargeInfoPopup(string.Format(Language.Get("record_share_reward_earn"), amount), Language.Get("text_reward"));
			}
			else
				PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get(EN_LANG.TW_POST_DONE), Language.Get(EN_LANG.SUCCESSFUL_TEXT), this);
		}
		
		/// <summary>
		/// Handles SnowboardAchievementController.OnAchievementQueueComplete. The incoming value
		/// replaces any earlier achievement bonus rather than adding to it. The chain then
		/// continues at InitSimulation, the same step CheckAchievement reaches when no achievement
		/// was added.
		/// </summary>
		private void OnAchievementUnlocked(int aExpValue)
		{
			bonusAchievementEXP = aExpValue;
			bonusAchievementEXP = SnowboardEXPGenerator.GetEXPReward(currentProfile, bonusAchievementEXP);
			
			InitSimulation();
		}
		
		/// <summary>
		/// Input unbinding is skipped when ApplicationQuitting is set. The static event removals
		/// below run in both cases.
		/// </summary>
		protected override void OnDisableImpl()
		{
			if (!RR_GameplayFramework.RRWorldInfo.ApplicationQuitting)
			{
				RRInput_Old.Instance.UnbindNavigateEvent(OnChangeNavigation);
				RRInput_Old.Instance.UnbindOkEvent(OnItemSelect);
				RRInput_Old.Instance.UnbindCancelEvent(OnControllerBack);
				RRInput_Old.Instance.UnbindDeviceBackEvent(OnControllerBack);
			}
			
			// popup handling
			PopUpController.onPopupOpen -= OnPopupOpen;
			PopUpController.onPopupDone -= OnPopupDone;
			
			SnowboardAchievementController.OnAchievementQueueComplete -= OnAchievementUnlocked;
			
			RRTwitter.OnLoginSucceededEvent -= twitterLogin;
			RRTwitter.OnRequestDidFinishEvent -= twitterPostSucceeded;
			RRTwitter.OnRequestDidFailEvent -= twitterPostFailed;
			
			RRMail.OnEmailSharedSucceededEvent -= mailPostSucceeded;
			RRMail.OnEmailSharedFailedEvent -= mailPostFailed;
			RRRecorder.OnRecorderHideEvent -= OnRecorderViewClosed;
		}
		
		/// <summary>
		/// A cancelled video request releases the input lock and brings the banner back when
		/// mediation is implemented.
		/// </summary>
		private void MediationController_videoAdRequestCancelledEvent()
		{
		
			ClearVideoInputLock();
			if (RRPlugins.GetInstance().MediationController.IsImplemented())
			{
				RRPlugins.GetInstance().MediationController.ShowBannerAd(false, false);
			}
		}	
		
		/// <summary>
		/// A closed full-screen ad only releases the input lock and resumes the music.
		/// </summary>
		private void MediationController_fullscreenAdClosedEvent()
		{
			ClearVideoInputLock();
		}
		
		/// <summary>
		/// A failed video request is handled like a closed full-screen ad.
		/// </summary>
		private void MediationController_videoAdRequestFailedEevent()
		{
			ClearVideoInputLock();
		}
		
		/// <summary>
		/// Undoes the input lock and the paused UI music that surround a video or recorder view.
		/// OnKamcord is one of the places that pauses the music.
		/// </summary>
		private void ClearVideoInputLock()
		{
			UIManager.instance.UnlockInput(false);
			UIManager.instance.ClearInputLock();
			UISoundController.GetInstance().ResumeUIMusic();
		}
		
		/// <summary>
		/// Writes the name and the current profileEXP into their labels and clears and hides the
		/// EXP label. Calling it again at the end of an EXP roll is what snaps the PTS label to the
		/// final value. It also adds a looping FontBumpEffect to the EXP label with scale 0.1 and a
		/// 0.5 total bump time.
		/// </summary>
		private void ConfigProfile()
		{
			GameObject spriteTextGO = null;
			FontBumpEffect fontBump = null;
			
			spriteTextGO = Utils.FindChildByName(profileGO, "NAME");
			spText = spriteTextGO.GetComponent<SpriteText>();
			spText.Text = string.Format(Language.Get("profile_name_text"),currentProfile.GetPlayerName());
			
			spriteTextGO = Utils.FindChildByName(profileGO, "PTS");
			spText = spriteTextGO.GetComponent<SpriteText>();
			spText.Text = string.Format(Language.Get("profile_exp_text"),currentProfile.profileEXP.ToString("N0", Language.GetCultureForCurrentLanguage()));
			
			spriteTextGO = Utils.FindChildByName(profileGO, "EXP");
			expTextExt = spriteTextGO.GetComponent<SpriteText>();
			expTextExt.Text = "";
			expTextExt.SendMessage("Hide", true);
			
			fontBump = spriteTextGO.AddComponent<FontBumpEffect>();
			fontBump.m_looping = true;
			fontBump.m_direction = FontBumpEffect.eBumpDirection.ALL;
			fontBump.m_bumpScale = 0.1f;
			fontBump.m_totalBumpTime = 0.5f;
			
		}
		
		/// <summary>
		/// Uses a local spText, so the field that the EXP rolls write to still points at the PTS
		/// label.
		/// </summary>
		protected override void ChangeNameText(string nameText)
		{
			GameObject spriteTextGO = null;
			SpriteText spText = null;
			
			spriteTextGO = Utils.FindChildByName(profileGO, "NAME");
			spText = spriteTextGO.GetComponent<SpriteText>();
			spText.Text = string.Format(Language.Get("profile_name_text"),nameText);
		}
		
		/// <summary>
		/// The PTS label always shows the profile's stored profileEXP. The exp argument appears
		/// only in the popup text.
		/// </summary>
		protected override void UpdateProfileExpInfo(int exp)
		{
			GameObject spriteTextGO = null;
			SpriteText expText = null;
			
			spriteTextGO = Utils.FindChildByName(profileGO, "PTS");
			expText = spriteTextGO.GetComponent<SpriteText>();
			expText.Text = string.Format(Language.Get("profile_exp_text"),currentProfile.profileEXP.ToString("N0", Language.GetCultureForCurrentLanguage()));
			
			PopUpController.GetInstance().ShowSmallInfoPopup(string.Format(Language.Get("popup_experience_points_text"),exp.ToString("N0", Language.GetCultureForCurrentLanguage())),
			                                                Language.Get(EN_LANG.SUCCESSFUL_TEXT),
			                                                this, string.Empty);
		}
		
		/// <summary>
		/// Hooks each button to a handler by method name. The null locals that result for disabled
		/// buttons are passed to AddNavButton, so the controller navigation graph has no entry
		/// pointing at a hidden button. The callback string given to AddNavButton is what
		/// OnItemSelect later sends when a controller presses OK.
		/// </summary>
		private void ConfigButtons()
		{	
			GameObject go = null;
			UIButton uiButton = null;
			
			// continue
			go = Utils.FindChildByName(buttonsGO, "BTN_CONTINUE");
			uiButton = go.GetComponent<UIButton>();
			uiButton.scriptWithMethodToInvoke = this;
			uiButton.methodToInvoke = "OnContinue";
			uiButton.touchScaleFactor = SnowboardConst.BACK_CONTINUE_BUTTON_SCALE;
			GameObject continueBTN = go;
			
			// facebook
			go = Utils.FindChildByName(recordGO, "BTN_FB");
			uiButton = go.GetComponent<UIButton>();
			uiButton.scriptWithMethodToInvoke = this;
			uiButton.methodToInvoke = "OnFB";
			m_fbButton = uiButton;
			GameObject fbBTN = go;
			fbBTN = null; // For now we don't handle NAV on FB
			go.SetActive(false);
			if(!PluginDatabase.Instance.FacebookEnabled)
			{
				go.SetActive(false);
				fbBTN = null;
			}
			
			// email
			go = Utils.FindChildByName(recordGO, "BTN_MAIL");
			uiButton = go.GetComponent<UIButton>();
			uiButton.scriptWithMethodToInvoke = this;
			uiButton.methodToInvoke = "OnMail";
			m_emailButton = uiButton;
			GameObject emailBTN = go;
			if(!PluginDatabase.Instance.MailEnabled)
			{
				go.SetActive(false);
				emailBTN = null;
			}
			
			// The email button is also hidden and removed from navigation on both TV device
			// checks, even when mail is enabled.
			if(RREtcetera.IsAmazonFireTV() || RREtcetera.IsGoogleTV())
			{
				emailBTN = null;
				go.SetActive(false);
			}
			
			// twitter
			go = Utils.FindChildByName(recordGO, "BTN_TWITTER");
			uiButton = go.GetComponent<UIButton>();
			uiButton.scriptWithMethodToInvoke = this;
			uiButton.methodToInvoke = "OnTwitter";
			m_twButton = uiButton;
			GameObject twBTN = go;
			if(!PluginDatabase.Instance.TwitterEnabled)
			{
				go.SetActive(false);
				twBTN = null;
			}
			
			// Only the IsGoogleTV check hides Twitter. The other TV check leaves it in place.
			if(RREtcetera.IsGoogleTV())
			{
				twBTN = null;
				go.SetActive(false);
			}
			
			//Video
			go = Utils.FindChildByName(statGO, "BTN_SHARE_VIDEO");
			uiButton = go.GetComponent<UIButton>();
			uiButton.scriptWithMethodToInvoke = this;
			uiButton.methodToInvoke = "OnKamcord";
			GameObject shareBTN = go;
			
			Debug.Log("Instance.TotalKamcordRecordingTime="+ SnowboardMenuHelper.Instance.TotalKamcordRecordingTime);
			
			// The recording button is hidden unless the recorder is supported and enabled, the
			// profile's video recording toggle is on, and the session recorded more than the
			// minimum time.
			if( !RRPlugin.RRPlugins.GetInstance().Recorder.IsSupported() ||
				!RRPlugin.RRPlugins.GetInstance().Recorder.Enabled ||
				 currentProfile.GetVideoRecording() == ToggleValue.OFF ||
				 SnowboardMenuHelper.Instance.TotalKamcordRecordingTime <= SnowboardConst.MinimumKamcordInGameRecordingTimeForButtonToAppearInSessionResult)
			{
				uiButton.gameObject.SetActive(false);
			}
			go.SetActive(false);
			
			//Buy PTS
			go = Utils.FindChildByName(buttonsGO, "BTN_BUY_PTS");
			this.buyPtsBTN = go.GetComponent<UIButton>();
			this.buyPtsBTN.scriptWithMethodToInvoke = this;
			this.buyPtsBTN.methodToInvoke = "OnBuyPts";
			GameObject buyPtsBTN = go;
			
			// character
			go = Utils.FindChildByName(buttonsGO, "BTN_CHAR");
			charBtn = go.GetComponent<UIButton>();
			charBtn.scriptWithMethodToInvoke = this;
			charBtn.methodToInvoke = "OnCharacter";
			GameObject charBTN = go;
			
			// board
			go = Utils.FindChildByName(buttonsGO, "BTN_BOARD");
			boardBtn = go.GetComponent<UIButton>();
			boardBtn.scriptWithMethodToInvoke = this;
			boardBtn.methodToInvoke = "OnBoard";
			GameObject boardBTN = go;
			
			// exit
			go = Utils.FindChildByName(buttonsGO, "BTN_EXIT");
			exitBtn = go.GetComponent<UIButton>();
			exitBtn.scriptWithMethodToInvoke = this;
			exitBtn.methodToInvoke = "OnExit";
			GameObject exitBTN = go;
			
			// lb
			go = Utils.FindChildByName(buttonsGO, "BTN_LB");
			lbBtn = go.GetComponent<UIButton>();
			lbBtn.scriptWithMethodToInvoke = this;
			lbBtn.methodToInvoke = "OnLB";
			GameObject lbBTN = go;
			
			// Each AddNavButton call takes the button, four neighbour arrays, the callback name
			// and two navigation actions. A null array means no neighbour that way, and the lists
			// are ordered so that a later entry can be used when an earlier one is null.
			AddNavButton(continueBTN, new GameObject[]{buyPtsBTN}, null, new GameObject[]{emailBTN, fbBTN, twBTN, exitBTN}, null, "OnContinue", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
			AddNavButton(buyPtsBTN, null, new GameObject[]{continueBTN}, new GameObject[]{emailBTN, fbBTN, twBTN, exitBTN}, null, "OnBuyPts", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
			AddNavButton(emailBTN, new GameObject[]{shareBTN}, null, new GameObject[]{twBTN, fbBTN, exitBTN}, new GameObject[]{buyPtsBTN, continueBTN}, "OnMail", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
			AddNavButton(fbBTN, null, null, new GameObject[]{exitBTN}, new GameObject[]{emailBTN, buyPtsBTN, continueBTN}, "OnFB", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
			AddNavButton(twBTN, null, null, new GameObject[]{exitBTN}, new GameObject[]{fbBTN, emailBTN, buyPtsBTN, continueBTN}, "OnTwitter", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
			AddNavButton(exitBTN, null, new GameObject[]{charBTN}, null, new GameObject[]{twBTN, buyPtsBTN, continueBTN}, "OnExit", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
			AddNavButton(charBTN, new GameObject[]{exitBTN}, new GameObject[]{boardBTN}, null, new GameObject[]{twBTN, buyPtsBTN, continueBTN}, "OnCharacter", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
			AddNavButton(boardBTN, new GameObject[]{charBTN}, new GameObject[]{lbBTN}, null, new GameObject[]{twBTN, buyPtsBTN, continueBTN}, "OnBoard", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
			AddNavButton(lbBTN, new GameObject[]{boardBTN}, null, null, new GameObject[]{twBTN, continueBTN}, "OnLB", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
			AddNavButton(shareBTN, null, new GameObject[]{emailBTN}, null, null, "OnKamcord", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
		}
		
		/// <summary>
		/// Without network reachability only a warning appears. Otherwise the UI music is paused,
		/// and it resumes in OnRecorderViewClosed when the recorder view hides. Player name,
		/// session score and track name are attached as metadata before the sharing modal opens.
		/// </summary>
		private void OnKamcord()
		{
			PlaySoundById(UISound.CLICK_SOUND);
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_inapp_error_text"), Language.Get(EN_LANG.WARNING_TEXT));
			}
			else
			{
				UISoundController.GetInstance().PauseUIMusic(); // In case the video is shown, keep the UI music mute
				
				string playerName = currentProfile.GetPlayerName();
				long playerScore = LocalPlayerResults.score;
				string trackName = lbLevel.Name;
				
				Dictionary<string, object> recordingParams = new Dictionary<string, object>();
				recordingParams.Add("player", playerName);
				recordingParams.Add("score", playerScore);
				recordingParams.Add("level_name", trackName);
				RRPlugin.RRPlugins.GetInstance().Recorder.SetMetadata( recordingParams );
				
				RRPlugin.RRPlugins.GetInstance().Recorder.ShowSharingModal();
			}
		}
		
		/// <summary>
		/// The first press during the count-up finishes it. After that, a press plays a click and
		/// leaves for the shop scene through OnButtonExitMenu.
		/// </summary>
		private void OnBuyPts()
		{
			if(isSimulating)
			{
				OnButtonStopSimulation();
			}
			else
			{
				PlaySoundById(UISound.CLICK_SOUND);
				OnButtonExitMenu(SnowboardConst.SKATE_SHOP);
			}
		}
		
		private void ShowAd()
		{
		}
		
		/// <summary>
		/// The first press during the count-up only finishes it, and a second press leaves.
		/// OnCharacter, OnBoard, OnLB, OnContinue and OnBuyPts follow the same rule.
		/// </summary>
		private void OnExit()
		{
			if(isSimulating)
			{
				OnButtonStopSimulation();
			}
			else
			{
				OnButtonExitMenu(SnowboardConst.MAIN_MENU);
			}
		}
		
		/// <summary>
		/// Sets expWasConsumed on the results, so a later pass over the same results takes the
		/// consumed branches in OnSessionInfoDone and InitSimulation and grants nothing again.
		/// Outside multiplayer, when the profile can show the congrats screen, that scene loads
		/// first and NEXT_SCENE carries the real destination.
		/// </summary>
		private void OnButtonExitMenu(string nextScene)
		{
			PlaySoundById(UISound.CONTINUE_SOUND);
			LocalPlayerResults.expWasConsumed = true;
			
			if (SnowboardConst.GAME_MODE != eSnowboardGameMode.Multiplayer && currentProfile.CanShowCongratsScreen())
			{
				SnowboardMenuHelper.Instance.CongratsHandlerHelper.NEXT_SCENE = nextScene;
				StartCoroutine(LoadLevelByName(SnowboardConst.CONGRATS, true));
			}
			else
			{
				StartCoroutine(LoadLevelByName(nextScene, true));
			}
			
		}
		
		/// <summary>
		/// Second-press action: leaves for the character scene.
		/// </summary>
		private void OnCharacter()
		{
			if(isSimulating)
			{
				OnButtonStopSimulation();
			}
			else
			{
				OnButtonExitMenu(SnowboardConst.CHARA_MOD);
			}
		}
		
		/// <summary>
		/// Loads the same scene as OnCharacter. The only difference is the call to
		/// CharacterRoomHandler.ForceBoardState beforehand.
		/// </summary>
		private void OnBoard()
		{
			if(isSimulating)
			{
				OnButtonStopSimulation();
			}
			else
			{
				CharacterRoomHandler.ForceBoardState();
				OnButtonExitMenu(SnowboardConst.CHARA_MOD);
			}
		}
		
		/// <summary>
		/// Settles all totals and grants the EXP at once. FinishCalculation clears isSimulating as
		/// well, so the next button press leaves the screen.
		/// </summary>
		private void OnButtonStopSimulation()
		{
			PlaySoundById(UISound.LOCKED_SOUND);
			FinishCalculation();
			
			isSimulating = false;
			
		}
		
		/// <summary>
		/// Before leaving, stores the current scene name as the leaderboard's loader and turns off
		/// the leaderboard's continue button.
		/// </summary>
		private void OnLB()
		{
			if(isSimulating)
			{
				OnButtonStopSimulation();
			}
			else
			{
				SnowboardMenuHelper.Instance.LeaderBoardHandlerHelper.KEY_LEADERBOARD_LOADER = Application.loadedLevelName;
				SnowboardMenuHelper.Instance.LeaderBoardHandlerHelper.LeaderboardHasContinueBtn = false;
				
				OnButtonExitMenu(SnowboardConst.LEADER_BOARD);
			}
		}
		
		/// <summary>
		/// In multiplayer the multiplayer scene loads directly rather than through
		/// OnButtonExitMenu. That path does not set expWasConsumed and never takes the congrats
		/// detour.
		/// </summary>
		private void OnContinue()
		{
			if(isSimulating)
			{
				OnButtonStopSimulation();
			}
			else
			{
				PlaySoundById(UISound.CONTINUE_SOUND);
	
				if (SnowboardConst.GAME_MODE != eSnowboardGameMode.Multiplayer)
				{
					OnButtonExitMenu(SnowboardConst.LEVEL_SELECTION);
				}
				else
				{
					StartCoroutine(LoadLevelByName(SnowboardConst.MULTI_PLAYER, true));
				}
			}
		}
		
		private void OnFB()
		{
			PlaySoundById(UISound.CLICK_SOUND);
			
			Debug.LogError("Not Implemented");
		}
		
		/// <summary>
		/// Mail success and failure come back through the RRMail events subscribed in OnEnableImpl.
		/// The analytics event is logged before the share opens.
		/// </summary>
		private void OnMail()
		{
			PlaySoundById(UISound.CLICK_SOUND);
			
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_inapp_error_text"), Language.Get(EN_LANG.WARNING_TEXT));
			}
			else
			{
					Dictionary<string, string> dictionary = new Dictionary<string, string>();
					dictionary.Add("SessionResultShareScore", "Mail");
					RRPlugin.RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.SessionResult_ShareScore.ToString(), dictionary);
					
					if(SnowboardConst.GAME_MODE == eSnowboardGameMode.Multiplayer)
					{
						RRPlugin.RRPlugins.GetInstance().Mail.SharePost(SnowboardConst.APP_NAME, GetSocialMMMSG());
					}
					else
					{
						RRPlugin.RRPlugins.GetInstance().Mail.SharePost(SnowboardConst.APP_NAME, GetSocialRegularMSG());
					}
				
			}
		}
		
		/// <summary>
		/// When not logged in, only Login is called here. The post then happens in twitterLogin
		/// once the login-succeeded event fires.
		/// </summary>
		private void OnTwitter()
		{
			PlaySoundById(UISound.CLICK_SOUND);
			
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_inapp_error_text"), Language.Get(EN_LANG.WARNING_TEXT));
			}
			else
			{
					Dictionary<string, string> dictionary = new Dictionary<string, string>();
					dictionary.Add("SessionResultShareScore", "Twitter");
					RRPlugin.RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.SessionResult_ShareScore.ToString(), dictionary);
					
					if (!RRPlugin.RRPlugins.GetInstance().Twitter.IsLoggedIn())
					{
						RRPlugin.RRPlugins.GetInstance().Twitter.Login();
					}
					else
					{
						RRPlugin.RRPlugins.GetInstance().Twitter.PostStatusUpdate(GetSocialTwitterMSG());
					}
				
			}
		}
		
		/// <summary>
		/// Hides the whole match-result subtree, then in multiplayer un-hides only RESULT_TEXT. The
		/// text compares local and remote scores: with 500 against 500, neither strict comparison
		/// holds and the draw text is shown.
		/// </summary>
		private void ConfigMMResult()
		{
			GameObject go = null;
			
			SpriteText spText = null;
			
			mmResultGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
			go = Utils.FindChildByName(mmResultGO, "RESULT_TEXT");
			spText = go.GetComponent<SpriteText>();
			if(SnowboardConst.GAME_MODE == eSnowboardGameMode.Multiplayer)
			{
				if(LocalPlayerResults.score > RemotePlayerResults.score)
				{
					spText.Text = Language.Get("result_you_win_text");
				}
				else if(LocalPlayerResults.score < RemotePlayerResults.score)
				{
					spText.Text = Language.Get("result_you_lost_text");
				}
				else
				{
					spText.Text = Language.Get("result_you_draw_text");
				}
				
				spText.SendMessage("Hide", false);
			}
		}
		
		/// <summary>
		/// Air and grab times are rounded to one decimal before display and before choosing the
		/// suffix. For example, 3.46 becomes Round(34.6) = 35, then 3.5 seconds.
		/// </summary>
		private void ConfigStat()
		{
			GameObject go = null;
			
			go = Utils.FindChildByName(statGO, "TEXT_BEST_COMBO");
			bestComboText = go.GetComponent<SpriteText>();
			bestComboText.Text = LocalPlayerResults.bestCombo.ToString("N0", Language.GetCultureForCurrentLanguage());
			
			float longestAir = Mathf.Round(LocalPlayerResults.longestAir*10)/10f;
			float longestGrab = Mathf.Round(LocalPlayerResults.longestGrab*10)/10f;
			
			go = Utils.FindChildByName(statGO, "TEXT_LONG_AIR");
			longAirText = go.GetComponent<SpriteText>();
			longAirText.Text = longestAir.ToString("N1", Language.GetCultureForCurrentLanguage());
			
			go = Utils.FindChildByName(statGO, "TEXT_LONG_AIR_EXT");
			longAirTextExt = go.GetComponent<SpriteText>();
			longAirTextExt.Text = TimeSuffix(longestAir);
			
			go = Utils.FindChildByName(statGO, "TEXT_LONG_GRAB");
			longGrabText = go.GetComponent<SpriteText>();
			longGrabText.Text = longestGrab.ToString("N1", Language.GetCultureForCurrentLanguage());
			
			go = Utils.FindChildByName(statGO, "TEXT_LONG_GRAB_EXT");
			longGrabTextExt = go.GetComponent<SpriteText>();
			longGrabTextExt.Text = TimeSuffix(longestGrab);
			
			go = Utils.FindChildByName(statGO, "TEXT_LONG_SLIDE");
			longSlideText = go.GetComponent<SpriteText>();
			// Half of longestSlide is rounded to an integer and then formatted with one decimal,
			// so 14 shows as 7.0 with the plural meter suffix.
			longSlideText.Text = Mathf.RoundToInt(LocalPlayerResults.longestSlide/2).ToString("N1", Language.GetCultureForCurrentLanguage());
			
			go = Utils.FindChildByName(statGO, "TEXT_LONG_SLIDE_EXT");
			longSlideTextExt = go.GetComponent<SpriteText>();
			longSlideTextExt.Text = LengthSuffix(Mathf.RoundToInt(LocalPlayerResults.longestSlide/2));
			
			go = Utils.FindChildByName(statGO, "TEXT_NUM_TRICKS");
			numTrickText = go.GetComponent<SpriteText>();
			numTrickText.Text = LocalPlayerResults.numberOfTricks.ToString();
			
			go = Utils.FindChildByName(statGO, "TEXT_TRICKS_BAILED");
			trickBailedText = go.GetComponent<SpriteText>();
			trickBailedText.Text = LocalPlayerResults.tricksBailed.ToString();
			
			go = Utils.FindChildByName(statGO, "TEXT_TRICKS_LANDED");
			trickLandedText = go.GetComponent<SpriteText>();
			trickLandedText.Text = LocalPlayerResults.tricksLanded.ToString();
			
			GameObject statGroup = statGO.transform.Find("STAT_TEXT_GROUP").gameObject;
			GameObject mmGroup = statGO.transform.Find("MM_TEXT_GROUP").gameObject;
			SpriteText spText = null;
			
			// In multiplayer the stat group moves down and the opponent group shows the remote
			// name and score. An empty remote name falls back to the localized opponent label.
			// Outside multiplayer the opponent group is deactivated.
			if(SnowboardConst.GAME_MODE == eSnowboardGameMode.Multiplayer)
			{
				statGroup.transform.localPosition = new Vector3(0, -0.7f, 0);
				
				// opponent-name label
				spText = statGO.transform.Find("MM_TEXT_GROUP/TEXT_OPPONENT_NAME_LABEL").GetComponent<SpriteText>();
				spText.Text = RemotePlayerResults.name + ":";
				if (string.IsNullOrEmpty(RemotePlayerResults.name))
					spText.Text = Language.Get("ingame_opponent");
				
				Debug.Log("opponentName: " + RemotePlayerResults.name + " spText.Text: " + spText.Text);
				
				// result
				spText = statGO.transform.Find("MM_TEXT_GROUP/TEXT_OPPONENT_NAME").GetComponent<SpriteText>();
				spText.Text = string.Format(Language.Get("pts_text_generic"),RemotePlayerResults.score.ToString("N0", Language.GetCultureForCurrentLanguage()));
			}
			else
			{
				mmGroup.SetActive(false);
			}
		}
		
		/// <summary>
		/// Singular only for exactly 1, so 0 and 2 both take the plural text.
		/// </summary>
		private string LengthSuffix(int length)
		{
			if ( length == 1 )
			{
				return Language.Get("result_meter_text");
			}
			else
			{
				return Language.Get("result_meters_text");
			}
		}
		
		/// <summary>
		/// Compares the rounded float with 1 exactly, so 1.0 takes the singular text and 0.9 or 1.1
		/// take the plural.
		/// </summary>
		private string TimeSuffix(float timeLength)
		{
			if ( timeLength == 1 )
			{
				return Language.Get("result_second_text");
			}
			else
			{
				return Language.Get("result_seconds_text");
			}
		}
		
		/// <summary>
		/// Level gain rule, repeated in CurrentExpGain, InitSimulation and FinishCalculation, so
		/// change all four together. A completed track earns GetLevelGain of the score. An
		/// unfinished one earns nothing unless the player disconnected from a multiplayer game, in
		/// which case it earns GetLevelGainWithoutBase. Both values pass through GetEXPReward and
		/// are doubled for a completed private match.
		/// </summary>
		private void ConfigRecord()
		{
			GameObject go = null;

			long levelGain = 0;
			if (LocalPlayerResults.hasCompletedTrack)
			{
				levelGain = (RR_GameplayFramework.RRWorldInfo.Instance.ActiveGamePrefab as SnowboardGame).GetLevelGain(LocalPlayerResults.score);
				levelGain = SnowboardEXPGenerator.GetEXPReward(currentProfile, levelGain);
			}
			else
			{
                if (!LocalPlayerResults.hasDisconnectedFromMultiplayerGame)
                    levelGain = 0;
                else
                {
                    levelGain = (RR_GameplayFramework.RRWorldInfo.Instance.ActiveGamePrefab as SnowboardGame).GetLevelGainWithoutBase(LocalPlayerResults.score);
                    levelGain = SnowboardEXPGenerator.GetEXPReward(currentProfile, levelGain);
                }
			}
			
			if(isPrivateMatchComplete)
			{
				levelGain *= 2;
			}
			
			// Runs before OnSessionInfoDone adds this session's score, so the label first shows
			// the earlier career total, the same value the career roll later starts from.
			go = Utils.FindChildByName(recordGO, "TEXT_CAREER_TOTAL");
			careerText = go.GetComponent<SpriteText>();
			careerText.Text = currentProfile.GetCareerPoints().ToString("N0", Language.GetCultureForCurrentLanguage());
			
			go = Utils.FindChildByName(recordGO, "TEXT_GAIN");
			gainText = go.GetComponent<SpriteText>();
			// Only a positive gain gets a "+". Zero shows as "0" and a negative value keeps its
			// own minus sign.
			if(levelGain <= 0)
				gainText.Text = levelGain.ToString("N0", Language.GetCultureForCurrentLanguage());
			else
				gainText.Text = "+" + levelGain.ToString("N0", Language.GetCultureForCurrentLanguage());
			
			go = Utils.FindChildByName(recordGO, "TEXT_TOTAL_SCORE");
			totalText = go.GetComponent<SpriteText>();
			totalText.Text = LocalPlayerResults.score.ToString("N0", Language.GetCultureForCurrentLanguage());
		}
		
		/// <summary>
		/// Each read recalculates the objective bonus, refreshes bonusTotalEXP and adds the level
		/// gain. For example, a level gain of 300 doubled for a private match to 600, plus 50
		/// objective and 20 achievement EXP, returns 670.
		/// </summary>
		private long CurrentExpGain
		{
			get
			{
				CalculateObjectiveEXPGain();
				bonusTotalEXP = bonusObjectiveEXP + bonusAchievementEXP;
				long levelGain = 0;
				if (LocalPlayerResults.hasCompletedTrack)
				{
					levelGain = (RR_GameplayFramework.RRWorldInfo.Instance.ActiveGamePrefab as SnowboardGame).GetLevelGain(LocalPlayerResults.score);
					levelGain = SnowboardEXPGenerator.GetEXPReward(currentProfile, levelGain);
				}
				else
				{
					if (LocalPlayerResults.hasDisconnectedFromMultiplayerGame)
					{
						levelGain = (RR_GameplayFramework.RRWorldInfo.Instance.ActiveGamePrefab as SnowboardGame).GetLevelGainWithoutBase(LocalPlayerResults.score);
						levelGain = SnowboardEXPGenerator.GetEXPReward(currentProfile, levelGain);
					}
				}

				if(isPrivateMatchComplete)
				{
					levelGain *= 2;
				}
				
				return levelGain + bonusTotalEXP;
			}
		}
		
		/// <summary>
		/// With no stored score (0 or less) the session score is saved without a popup. A higher
		/// positive score is saved and announced, and the popup's callback continues at
		/// CheckObjective. Every other case goes straight to CheckObjective.
		/// </summary>
		private void CheckNewHighScore()
		{

			if( currentProfile.GetLevelProgress(lbLevel.ID).highScore <= 0 )
			{
				currentProfile.SetHighScoreForLevel(lbLevel.ID, LocalPlayerResults.score);
				CheckObjective();
			}
			else if( currentProfile.GetLevelProgress(lbLevel.ID).highScore < LocalPlayerResults.score && LocalPlayerResults.score > 0)
			{
				currentProfile.SetHighScoreForLevel(lbLevel.ID, LocalPlayerResults.score);
				PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get("session_high_score_popup"), Language.Get("congrats_title"), this, "CheckObjective", LocalPlayerResults.score);
			}
			else
				CheckObjective();
		}
		
		/// <summary>
		/// The objective bonus is recalculated here so the popup shows the current figure. Both
		/// popups continue to CheckTrackUnlock when closed. A count of 0 or less while
		/// HasUnlockedObjective is true goes straight on.
		/// </summary>
		private void CheckObjective()
		{
			CalculateObjectiveEXPGain();
			
			if(LocalPlayerResults.HasUnlockedObjective)
			{
				
				if(LocalPlayerResults.UnlockedObjectiveCount == 1)
				{
					PopUpController.GetInstance().ShowLargeInfoPopup(string.Format(Language.Get("session_objective_popup"),bonusObjectiveEXP.ToString("N0", Language.GetCultureForCurrentLanguage())), Language.Get("congrats_title"), this, "CheckTrackUnlock");
				}
				else if(LocalPlayerResults.UnlockedObjectiveCount > 1)
				{
					PopUpController.GetInstance().ShowLargeInfoPopup(string.Format(Language.Get("session_objectives_popup"),LocalPlayerResults.UnlockedObjectiveCount,bonusObjectiveEXP.ToString("N0", Language.GetCultureForCurrentLanguage())), Language.Get("congrats_title"), this, "CheckTrackUnlock");
				}
				else
				{
					CheckTrackUnlock();
				}
			}
			else
			{
				CheckTrackUnlock();
			}
		}
		
		/// <summary>
		/// GetAchievement works through the queued achievements, and its completion event reaches
		/// OnAchievementUnlocked, which calls InitSimulation. With nothing queued, InitSimulation
		/// is called directly, so both paths meet there.
		/// </summary>
		private void CheckAchievement()
		{
			if(SnowboardAchievementController.instance.wasAchievementAdded)
			{
				SnowboardAchievementController.instance.GetAchievement();
			}
			else
			{
				InitSimulation();
			}
		}
		
		/// <summary>
		/// SESSION_HAS_NEW_TRACK is set in OnSessionInfoDone. The popup text is always formatted
		/// with a count of 1, and closing it continues at CheckAchievement.
		/// </summary>
		private void CheckTrackUnlock()
		{
			if(SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.SESSION_HAS_NEW_TRACK)
			{
				PopUpController.GetInstance().ShowLargeInfoPopup(string.Format(Language.Get("session_new_track_popup"),1), Language.Get("congrats_title"), this, "CheckAchievement");
			}
			else
			{
				CheckAchievement();
			}
		}
		
		/// <summary>
		/// Counts achievements on the profile's current track that the profile has unlocked. Four
		/// or more meet the condition, so 3 returns false and 5 returns true.
		/// </summary>
		public bool NextLevelConditionsMet()
		{
			int goldenAchievementNum = 0;
			SnowboardLevelDefinition currentTrackLevel = SnowboardGameDatabase.Instance.GetLevelDefinition(currentProfile.GetCurrentTrack());
			
			foreach(GameObject go in currentTrackLevel.LevelAchievements)
			{
				RR_GameplayFramework.RRAchievement achievement =  go.GetComponent<RR_GameplayFramework.RRAchievement>();
				if(achievement.IsUnlocked(currentProfile))
				{
					goldenAchievementNum++;
				}
			}
			if(goldenAchievementNum >= 4)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Shows the singular popup for exactly one unlocked item and the counted popup otherwise.
		/// Both popups, and the no-item case, continue at InitSimulation.
		/// </summary>
		private void CheckNewItemUnlock()
		{
			if(LocalPlayerResults.HasUnlockedItem)
			{
				if(LocalPlayerResults.UnlockedItemCount == 1)
				{
					PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get("session_new_item_popup"), Language.Get("congrats_title"), this, "InitSimulation"); 
				}
				else
				{
					PopUpController.GetInstance().ShowLargeInfoPopup(string.Format(Language.Get("session_new_items_popup"),LocalPlayerResults.UnlockedItemCount), Language.Get("congrats_title"), this, "InitSimulation");
				}
			}
			else
			{
				InitSimulation();
			}
		}
		
		/// <summary>
		/// With expWasConsumed set, the results were already processed. The count-up is skipped,
		/// the final gain and career total are shown, and no EXP is added. Otherwise the
		/// auto-submit and name checks run first, and each of their paths ends in StartSimulation.
		/// </summary>
		private void InitSimulation()
		{
			if(LocalPlayerResults.expWasConsumed)
			{
				if (RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.isMultiplayerGame && RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.isPrivateMatch)
				{
					isPrivateMatchComplete = true;
				}
				isSimulating = false;
				gainText.SendMessage("Hide", false);
				
				long levelGain = 0;
				if (LocalPlayerResults.hasCompletedTrack)
				{
					levelGain = (RR_GameplayFramework.RRWorldInfo.Instance.ActiveGamePrefab as SnowboardGame).GetLevelGain(LocalPlayerResults.score);
					levelGain = SnowboardEXPGenerator.GetEXPReward(currentProfile, levelGain);
				}
				else
				{
					if (!LocalPlayerResults.hasDisconnectedFromMultiplayerGame)
						levelGain = 0;
					else
					{
						levelGain = (RR_GameplayFramework.RRWorldInfo.Instance.ActiveGamePrefab as SnowboardGame).GetLevelGainWithoutBase(LocalPlayerResults.score);
						levelGain = SnowboardEXPGenerator.GetEXPReward(currentProfile, levelGain);
					}
				}
				
				if(isPrivateMatchComplete)
				{
					levelGain *= 2;
				}
				
				if(levelGain > 0)
					gainText.Text = "+" + levelGain.ToString("N0", Language.GetCultureForCurrentLanguage());
				else
					gainText.Text = levelGain.ToString("N0", Language.GetCultureForCurrentLanguage());
				
				careerText.Text = currentProfile.GetCareerPoints().ToString("N0", Language.GetCultureForCurrentLanguage());
				
				if(RRInput_Old.AnyActiveController())
					FindNextNav();
			}
			else
			{
				ToggleValue autoSubmit = currentProfile.GetAutoSubmitScore();
				if(autoSubmit == ToggleValue.OFF)
				{
					// The auto-submit question is asked once per profile. After that, with
					// auto-submit off, the count-up starts without a prompt.
					if(!currentProfile.GetHasShownAutoSubmitPopup())
					{
						PopUpController.GetInstance().ShowSmallYesNoPopup(Language.Get(EN_LANG.AUTO_SUBMIT), Language.Get(EN_LANG.LB_TITLE), this, "OnAutoSubmitYes", "OnAutoSubmitNo");
					}
					else
					{
						StartSimulation();	
					}
				}
				else // shows an "Invalid Name" popup that then opens the keyboard
				{
					// Auto-submit is on but the stored name fails validation, so a warning appears
					// first and OnInvalidNameClose then opens the name entry.
					if(!Utils.IsValidPlayerName(currentProfile.GetPlayerName()))
					{
						PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get("popup_not_valid_text"), Language.Get(EN_LANG.WARNING_TEXT), this, "OnInvalidNameClose");
					}
					else
					{
						StartSimulation();
					}
				}
			}
		}
		
		/// <summary>
		/// Opens the name entry, which reports back through OnKeyboardDone or OnKeyboardCancel.
		/// </summary>
		void OnInvalidNameClose()
		{
			PopUpController.GetInstance().TakeUserName(string.Empty, this, "OnKeyboardDone", "OnKeyboardCancel", false, false, "popup_title_profile_name", "popup_new_profile_text", true);
		}
		
		
		/// <summary>
		/// Accepting turns auto-submit on and records that the question was asked. An invalid
		/// current name must be replaced through the keyboard before the count-up starts.
		/// </summary>
		void OnAutoSubmitYes()
		{
			currentProfile.SetAutoSubmitScore(ToggleValue.ON);
			currentProfile.SetHasShownAutoSubmitPopup(true);
			
			if(!Utils.IsValidPlayerName(currentProfile.GetPlayerName()))
			{
				TakeInput(currentProfile.GetPlayerName());
			}
			else
			{
				StartSimulation();
			}
		}
		
		/// <summary>
		/// Declining leaves auto-submit as it was and only records that the question was asked.
		/// </summary>
		void OnAutoSubmitNo()
		{
			currentProfile.SetHasShownAutoSubmitPopup(true);
			
			StartSimulation();
		}
		
		/// <summary>
		/// Main reward step, run once for unconsumed results. The career total is cached before
		/// this session's score is added, so the roll can count from the old total to the new one.
		/// It also logs a time-ran-out event, sets the private match flag, and counts completed
		/// sessions by mode. It checks whether the next track unlocks and then starts the popup
		/// chain at CheckNewHighScore.
		/// </summary>
		void OnSessionInfoDone()
		{
			if(!LocalPlayerResults.expWasConsumed)
			{
				cachedCareerTotal = currentProfile.GetCareerPoints();
				currentProfile.AddCareerPoints(LocalPlayerResults.score);
				
				if (RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.didTimeRunOut)
				{
					string name = SnowboardConst.GetLocalyticNameForScene(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.levelName);
					
					Dictionary<string, string> dictionary = new Dictionary<string, string>();
					dictionary.Add("GameTimeRunOut", name);
					RRPlugin.RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Game_TimeRunOut.ToString(), dictionary);
				}
				
				if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.isMultiplayerGame && RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.isPrivateMatch)
				{
					isPrivateMatchComplete = true;
				}
				
				if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.isMatchComplete)
				{
					if(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.isMultiplayerGame)
						currentProfile.CompletedMultiplayerSessions++;
					switch(RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode)
					{
					case eSnowboardGameMode.BigAir:				currentProfile.CompletedBigairSessions++;		break;
					case eSnowboardGameMode.Freestyle:			currentProfile.CompletedFreestyleSessions++;	break;
					case eSnowboardGameMode.Halfpipe:			currentProfile.CompletedHalfpipeSessions++;		break;
					default: Debug.Log("No case for this enum state."); break;
					}
				}
				
				// check if next level is unlocked and not checked
				SnowboardLevelDefinition nextLevelDefinition = SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(currentProfile.GetCurrentLevelDefinition().Order + 1, currentProfile.GetCurrentLevelDefinition().Type, true);
							
				// The conditions are evaluated left to right, so NextLevelConditionsMet runs only
				// when a next level exists, unlocks by progress or purchase, is not yet purchased,
				// and has not been checked from this level before.
				if(nextLevelDefinition != null
				   && nextLevelDefinition.UnlockType == SnowboardLevelDefinition.eUnlockType.progress_or_purchased
				   && !(RR_GameplayFramework.RRWorldInfo.Instance.GetMainPlayer().SavedProfile as SnowboardPlayerProfile).LevelIsPurchased(nextLevelDefinition.ID)
				   && !currentProfile.GetLevelProgress(currentProfile.GetCurrentLevelDefinition().ID).hasCheckedNextLevelConditions
				   && NextLevelConditionsMet())
				{
					// Lite builds announce the new track only when it is available in Lite. In
					// both Lite cases the current level is marked as checked, so the check is not
					// repeated.
					if (SnowboardConst.APP_TYPE == eSnowboardAppBuildType.Lite)
					{
						if (nextLevelDefinition.IsAvailableInLiteVersion)
						{
							SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.SESSION_HAS_NEW_TRACK = true;
							currentProfile.SetLevelProgressConditionsMet(currentProfile.GetCurrentLevelDefinition().ID, true);
							
							SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.NEW_UNLOCKED_TRACK = SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(currentProfile.GetCurrentLevelDefinition().Order + 1, RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode, false).ID;
						}
						else
						{
							currentProfile.SetLevelProgressConditionsMet(currentProfile.GetCurrentLevelDefinition().ID, true);
						}
					}
					else
					{
						// Full builds record the unlocked track and mark the level as checked in
						// every case, but multiplayer games clear the flag so CheckTrackUnlock
						// shows no popup.
						if (RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.isMultiplayerGame)
							SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.SESSION_HAS_NEW_TRACK = false;
						else
							SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.SESSION_HAS_NEW_TRACK = true;
						
						currentProfile.SetLevelProgressConditionsMet(currentProfile.GetCurrentLevelDefinition().ID, true);
						SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.NEW_UNLOCKED_TRACK = SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(currentProfile.GetCurrentLevelDefinition().Order + 1, RR_GameplayFramework.RRWorldInfo.Instance.previousGameResults.gameMode, false).ID;
					}
				}
				
				foreach (GameObject go in SnowboardGameDatabase.Instance.AchievementDefinitions)
				{
					RR_GameplayFramework.RRAchievement achievement =  go.GetComponent<RR_GameplayFramework.RRAchievement>();
					achievement.IsUnlocked(currentProfile);
				}
				
				CheckNewHighScore();
			}
			else
			{
				InitSimulation();
			}
			
			// Saves in both branches, right after the chain has been started. Steps that happen
			// later, such as the EXP added in FinishCalculation, are not part of this save.
			SaveLocalProfiles();
		}
		
		/// <summary>
		/// Opens the same name-entry popup as OnInvalidNameClose, starting from an empty string.
		/// </summary>
		void TakeInput(string nameStr)
		{
			PopUpController.GetInstance().TakeUserName(string.Empty, this, "OnKeyboardDone", "OnKeyboardCancel", false, false, "popup_title_profile_name", "popup_new_profile_text", true);
		}
		
		/// <summary>
		/// The name is cleaned by Utils.ValidateName and uppercased before checking. A valid but
		/// empty result reopens the entry. A valid non-empty name is set on the main player, the
		/// profile panel is refreshed and the count-up starts. An invalid name shows the warning,
		/// whose callback reopens the entry, so the loop runs until a valid name or a cancel.
		/// </summary>
		void OnKeyboardDone(string str)
		{
			str = Utils.ValidateName(str).ToUpper();
			
			if(Utils.IsValidPlayerName(str))
			{
				if(str.Length == 0)
				{
					PopUpController.GetInstance().TakeUserName(string.Empty, this, "OnKeyboardDone", "OnKeyboardCancel", false, false, "popup_title_profile_name", "popup_new_profile_text", true);
				} 
				else
				{
					RR_GameplayFramework.RRWorldInfo.Instance.GetMainPlayer().SetName(str);
					ConfigProfile();
					StartSimulation();
				}
			}
			else
			{
				PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get("popup_not_valid_text"), Language.Get(EN_LANG.WARNING_TEXT), this, "OnInvalidNameClose");
			}
		}
		
		/// <summary>
		/// Cancelling turns auto-submit off, so StartSimulation saves only the local leaderboard
		/// entries.
		/// </summary>
		void OnKeyboardCancel()
		{
			currentProfile.SetAutoSubmitScore(ToggleValue.OFF);
			StartSimulation();
		}
		
		/// <summary>
		/// Starts the career roll and saves the local leaderboard entries. With auto-submit on, it
		/// also posts the track score to the server and reports score, best combo and career total
		/// to the game network. The career total already includes this session's score, which
		/// OnSessionInfoDone added.
		/// </summary>
		void StartSimulation()
		{
			if(RRInput_Old.AnyActiveController())
				FindNextNav();
			
			Debug.Log("StartSimulation");
			
			RollCareerTotal();
			SubmitLocalScore();
			
			
			
			string leaderBoardComboId = string.Empty;
			string leaderBoardCareerId = string.Empty;
			leaderBoardComboId = "LEADERBOARD_COMBO_ID";
			leaderBoardCareerId = "LEADERBOARD_CAREER_ID";
			
			ToggleValue autoSubmit = currentProfile.GetAutoSubmitScore();
			if(autoSubmit == ToggleValue.ON)
			{
				string postData = SCORE.FormattedPostDataForTrack(currentProfile.GetPlayerName(), lbLevel.LocalizationKey, LocalPlayerResults.score, LocalPlayerResults.bestCombo, currentProfile.GetCareerPoints(), SnowboardGameDatabase.Instance.GetCharacterDefinition(currentProfile.GetCurrentCharacterID()).LeaderboardLocalizationKey);
				ServerManager.INSTANCE.UpdateLeaderBoard(postData, null);
				
				RRPlugins.GetInstance().GameNetwork.ReportLeaderboardScore(LocalPlayerResults.score, currentProfile.GetCurrentLevelDefinition().LeaderboardGCId); // score
				RRPlugins.GetInstance().GameNetwork.ReportLeaderboardScore(LocalPlayerResults.bestCombo, leaderBoardComboId); // combo
				RRPlugins.GetInstance().GameNetwork.ReportLeaderboardScore(currentProfile.GetCareerPoints(), leaderBoardCareerId); // career
			}
			
			ShowAd();
		}
		
		/// <summary>
		/// Career total from before this session, set in OnSessionInfoDone. It is where the roll
		/// starts and, with the session score added, where it stops.
		/// </summary>
		long cachedCareerTotal;
		
		float m_increment;
		float m_timeLeft;
		float m_currentValue;
		bool m_isCalculating;
		
		bool m_didOffset = false;
		
		/// <summary>
		/// m_timeLeft grows by Time.deltaTime in Update, and the roll stops at whichever comes
		/// first: the rolling time or the target total.
		/// </summary>
		void RollCareerTotal()
		{
			m_timeLeft = 0f;
			m_isCalculating = true;
			m_currentValue = cachedCareerTotal;
			// The step is the score spread over the frame budget. With 10,000 cached, a 2,000 score
			// and a rolling time of 2, the step is about 16.7 per frame, so the count from 10,000
			// reaches 12,000 in 120 frames.
			m_increment = ((float)LocalPlayerResults.score) / (SnowboardConst.SESSION_TIME_ROLLING_TIME * 60);
		}
		
		/// <summary>
		/// State for the EXP roll that RollEXPTotal starts and the m_isCalculatingEXP block in
		/// Update drives.
		/// </summary>
		float m_incrementEXP;
		float m_timeLeftEXP;
		float m_currentValueEXP;
		float m_currentAddValueEXP;
		bool m_isCalculatingEXP;
		
		/// <summary>
		/// Starts from profileEXP minus the pending gain and counts the shown "+N" down from the
		/// full gain. It reads m_cashGainAmount, so UpdateCashGain must run first.
		/// </summary>
		void RollEXPTotal()
		{
			m_timeLeftEXP = 0f;
			m_isCalculatingEXP = true;
			m_currentValueEXP = currentProfile.profileEXP - m_cashGainAmount.Data;
			m_currentAddValueEXP = m_cashGainAmount.Data;
			
			m_incrementEXP = ((float)m_cashGainAmount.Data) / (SnowboardConst.SESSION_TIME_ROLLING_TIME * 60);
		}
		
		/// <summary>
		/// Saves score, best combo and career total to the local leaderboard under the current
		/// player name and character key. This runs whether or not auto-submit is on.
		/// </summary>
		void SubmitLocalScore()
		{
			SnowboardLocalLeaderboard.SaveLocalScore(currentProfile.GetPlayerName(), lbLevel.ID, LocalPlayerResults.score, SnowboardGameDatabase.Instance.GetCharacterDefinition(currentProfile.GetCurrentCharacterID()).LeaderboardLocalizationKey);
			SnowboardLocalLeaderboard.SaveLocalCombo(currentProfile.GetPlayerName(), LocalPlayerResults.bestCombo, SnowboardGameDatabase.Instance.GetCharacterDefinition(currentProfile.GetCurrentCharacterID()).LeaderboardLocalizationKey);
			SnowboardLocalLeaderboard.SaveLocalCareerScore(currentProfile.GetPlayerName(), currentProfile.GetCareerPoints());
		}
		
		/// <summary>
		/// Data is an int, so UpdateCashGain narrows the long amount to int when storing it.
		/// </summary>
		SecuredInt m_cashGainAmount = default(SecuredInt); // note: don't fill in data until after ready to POP, since tween takes a few seconds and UI calcs as you go
		
		/// <summary>
		/// State for the EXP roll that HideCashGain starts. It is separate from the m_*EXP roll
		/// fields above.
		/// </summary>
		float amountToRoll;
		float incrementEXP;
		float currentEXP;
		bool isCalculatingEXP;
		
		/// <summary>
		/// Runs three independent animations. The first EXP roll steps a fixed amount each frame,
		/// gain / (rolling time × 60). With a gain of 600 and a rolling time of 2 that is 5 per
		/// frame, or 120 frames. At 60 frames per second that takes 2 seconds; at 30 it takes 4.
		/// </summary>
		public void Update()
		{
			if(isCalculatingEXP)
			{
				incrementEXP = ((float)m_cashGainAmount.Data) / (SnowboardConst.SESSION_TIME_ROLLING_TIME * 60);
				amountToRoll -= incrementEXP;
				currentEXP += incrementEXP;
				expTextExt.Text = "+" + string.Format(Language.Get("profile_exp_text"),amountToRoll.ToString("N0", Language.GetCultureForCurrentLanguage()));
				// profileEXP already holds the gain by the time this roll runs, so subtracting it
				// and adding currentEXP shows the total climbing from the pre-gain value.
				spText.Text = string.Format(Language.Get("profile_exp_text"),(currentProfile.profileEXP - m_cashGainAmount.Data + currentEXP).ToString("N0", Language.GetCultureForCurrentLanguage()));
				
				// On reaching zero the roll resets its state, hides the "+N" label, and lets
				// ConfigProfile write the exact final EXP.
				if(amountToRoll <= 0)
				{
					amountToRoll = 0;
					currentEXP = 0;
					incrementEXP = 0;
					isCalculatingEXP = false;
					expTextExt.SendMessage("Hide", true);
					ConfigProfile();
				}
			}
			
			if(m_isCalculating)
			{
				// The career roll ends on its time budget or on reaching cachedCareerTotal plus
				// the score. At frame rates below 60 the time budget runs out first, and
				// FinishCalculation jumps the label to the final value. The flag is cleared before
				// FinishCalculation, so this path calls it once.
				if(m_timeLeft >= SnowboardConst.SESSION_TIME_ROLLING_TIME || m_currentValue >= (cachedCareerTotal + LocalPlayerResults.score))
				{
					m_isCalculating = false;
					FinishCalculation();
					
				}
				else
				{
					m_currentValue += m_increment;
					careerText.Text = ((int)m_currentValue).ToString("N0", Language.GetCultureForCurrentLanguage());
				}
				m_timeLeft += Time.deltaTime;
			}
			if(m_isCalculatingEXP)
			{
				// The stop test compares against profileEXP plus the gain, while the roll started
				// from profileEXP minus the gain, so in practice the time budget ends it.
				if(m_timeLeftEXP >= SnowboardConst.SESSION_TIME_ROLLING_TIME || m_currentValueEXP >= currentProfile.profileEXP + m_cashGainAmount.Data)
				{
					m_isCalculatingEXP = false;
					expTextExt.SendMessage("Hide", true);
					ConfigProfile();
				}
				else
				{
					m_currentValueEXP += m_incrementEXP;
					m_currentAddValueEXP -= m_incrementEXP;
					// The "+" prefix is dropped once the remaining amount is zero or below.
					if(m_currentAddValueEXP > 0)
					{
						expTextExt.Text = "+" + string.Format(Language.Get("profile_exp_text"),m_currentAddValueEXP.ToString("N0", Language.GetCultureForCurrentLanguage()));
					}
					else
					{
						expTextExt.Text = string.Format(Language.Get("profile_exp_text"),m_currentAddValueEXP.ToString("N0", Language.GetCultureForCurrentLanguage()));
					}
					spText.Text = string.Format(Language.Get("profile_exp_text"),m_currentValueEXP.ToString("N0", Language.GetCultureForCurrentLanguage()));
				}
				m_timeLeftEXP += Time.deltaTime;
			}
		}
		
		/// <summary>
		/// Settles the screen: shows the final level gain, sets and shows the cash gain, adds the
		/// EXP to the profile and writes the final career total. Its callers are gated: Update
		/// clears m_isCalculating before calling, and the button path needs isSimulating, which
		/// this method clears.
		/// </summary>
		void FinishCalculation()
		{
			bonusTotalEXP = bonusObjectiveEXP + bonusAchievementEXP;
			// add bonus
			gainText.SendMessage("Hide", false);
			long levelGain = 0;
			if (LocalPlayerResults.hasCompletedTrack)
			{
				levelGain = (RR_GameplayFramework.RRWorldInfo.Instance.ActiveGamePrefab as SnowboardGame).GetLevelGain(LocalPlayerResults.score);
				levelGain = SnowboardEXPGenerator.GetEXPReward(currentProfile, levelGain);
			}
			else
			{
				if (!LocalPlayerResults.hasDisconnectedFromMultiplayerGame)
                    levelGain = 0;
                else
                {
                    levelGain = (RR_GameplayFramework.RRWorldInfo.Instance.ActiveGamePrefab as SnowboardGame).GetLevelGainWithoutBase(LocalPlayerResults.score);
                    levelGain = SnowboardEXPGenerator.GetEXPReward(currentProfile, levelGain);
                }
			}
			
			if(isPrivateMatchComplete)
				levelGain *= 2;
			
			if(levelGain > 0)
				gainText.Text = "+" + levelGain.ToString("N0", Language.GetCultureForCurrentLanguage());
			else
				gainText.Text = levelGain.ToString("N0", Language.GetCultureForCurrentLanguage());
			// CurrentExpGain is evaluated separately for each of these two calls. Each evaluation
			// recalculates the objective bonus, and with unchanged state both return the same
			// amount.
			UpdateCashGain(this.CurrentExpGain);
			currentProfile.AddEXP(this.CurrentExpGain);
			careerText.Text = currentProfile.GetCareerPoints().ToString("N0", Language.GetCultureForCurrentLanguage());
			CancelInvoke("RollCareerTotal");
			m_isCalculating = false;
			isSimulating = false;
		}
		
		/// <summary>
		/// A positive amount shows "+N" and schedules HideCashGain in 3 seconds, cancelling any
		/// pending schedule so only the latest one fires. Zero or less starts the roll at once, and
		/// with amountToRoll at 0 that roll ends on the first frame.
		/// </summary>
		void UpdateCashGain(long amount)
		{
			m_cashGainAmount.Data = (int)amount;
			
			Debug.Log(amount);
			
			if (amount > 0)
			{
				expTextExt.Hide(false);
				expTextExt.Text = "+" + string.Format(Language.Get("profile_exp_text"), m_cashGainAmount.Data.ToString("N0", Language.GetCultureForCurrentLanguage()));
				
				CancelInvoke("HideCashGain");
				Invoke("HideCashGain", 3f);
			}
			else
			{
				HideCashGain();
			}
		}
		
		/// <summary>
		/// Does not hide the label directly. It starts the EXP roll in Update, which hides the
		/// label when the roll reaches zero.
		/// </summary>
		void HideCashGain()
		{
			isCalculatingEXP = true;
			amountToRoll = m_cashGainAmount.Data;
		}
		
		/// <summary>
		/// Text for the mail share outside multiplayer, filled with player name, formatted score
		/// and track name.
		/// </summary>
		private string GetSocialRegularMSG()
		{
			return string.Format(Language.Get("result_regular_message_share"),
			   	currentProfile.GetPlayerName(),
			   	LocalPlayerResults.score.ToString("N0", Language.GetCultureForCurrentLanguage()),
			   	lbLevel.Name);
		}
		
		/// <summary>
		/// In multiplayer, picks the win, draw or loss template from the score comparison and fills
		/// in both names and the store link. Otherwise it uses the score template with the track
		/// name.
		/// </summary>
		private string GetSocialTwitterMSG()
		{
			if(SnowboardConst.GAME_MODE == eSnowboardGameMode.Multiplayer)
			{
				if(LocalPlayerResults.score > RemotePlayerResults.score)
				{
					return string.Format(Language.Get("social_share_mm_win"), currentProfile.GetPlayerName(), RemotePlayerResults.name, SnowboardConst.AppStoreURL);
				}
				else if(LocalPlayerResults.score == RemotePlayerResults.score)
				{
					return string.Format(Language.Get("social_share_mm_draw"), currentProfile.GetPlayerName(), RemotePlayerResults.name, SnowboardConst.AppStoreURL);
				}
				else
				{
					return string.Format(Language.Get("social_share_mm_lost"), currentProfile.GetPlayerName(), RemotePlayerResults.name, SnowboardConst.AppStoreURL);
				}
				
			}
			else
			{
		
				return string.Format(Language.Get("result_tw_message_share"),
				   	currentProfile.GetPlayerName(),
				   	LocalPlayerResults.score.ToString("N0", Language.GetCultureForCurrentLanguage()),
				   	lbLevel.Name);
			}
		}
		
		/// <summary>
		/// Win and loss share one template that takes a won or lost word and the track name. A draw
		/// uses the Twitter draw template with the store link instead.
		/// </summary>
		private string GetSocialMMMSG()
		{
			string playerName = currentProfile.GetPlayerName();
			string winOrLostStr;
			string trackName = lbLevel.Name;
			
			if(LocalPlayerResults.score > RemotePlayerResults.score)
			{
				winOrLostStr = Language.Get("mm_text_won");
				return string.Format(Language.Get("result_mm_message_share"),
				   	playerName, winOrLostStr, RemotePlayerResults.name, trackName);
			}
			else if(LocalPlayerResults.score == RemotePlayerResults.score)
			{
				return string.Format(Language.Get("social_share_mm_draw"), currentProfile.GetPlayerName(), RemotePlayerResults.name, SnowboardConst.AppStoreURL);
			}
			else
			{
				winOrLostStr = Language.Get("mm_text_lost");
				return string.Format(Language.Get("result_mm_message_share"),
				   	playerName, winOrLostStr, RemotePlayerResults.name, trackName);
			}
		}
		
		void InActiveSocialBtns()
		{
			m_fbButton.controlIsEnabled = false;
			m_twButton.controlIsEnabled = false;
			m_emailButton.controlIsEnabled = false;
		}
		
		void ActiveSocialBtns()
		{
			m_fbButton.controlIsEnabled = true;
			m_twButton.controlIsEnabled = true;
			m_emailButton.controlIsEnabled = true;
		}

		/// <summary>
		/// Set by the popup open and done events. OnControllerBack checks it so back does nothing
		/// while a popup is up. m_lastNav keeps the focused button to restore afterwards.
		/// </summary>
		bool isLocalPopupOpen = false;
		UIButtonNavigation m_lastNav;

		/// <summary>
		/// Remembers the focused navigation entry and deselects it, so the popup takes controller
		/// focus.
		/// </summary>
		void OnPopupOpen()
		{
			isLocalPopupOpen = true;
			m_lastNav = currentNav;
			ItemDeselect();
		}
		/// <summary>
		/// Focus returns to the remembered button only if it still exists and is active. Otherwise
		/// it moves to the next available one. Nothing changes when no controller is active.
		/// </summary>
		void OnPopupDone()
		{
			isLocalPopupOpen = false;

			// since we use a callback to close a callback, open/done will always be used together, so no Continue strip worries
			if (RRInput_Old.AnyActiveController())
			{
				if (m_lastNav != null && m_lastNav.owner != null && m_lastNav.owner.activeInHierarchy)
					SetNavBy(m_lastNav.owner);
				else
					FindNextNav();
			}
		}

		#region active input

		/// <summary>
		/// The base gamepad-open handling is skipped while UIManager blocks input.
		/// </summary>
		protected override void OnGamePadOpen()
		{
			if (!UIManager.instance.blockInput)
				base.OnGamePadOpen();
		}

		/// <summary>
		/// Non-toggle buttons get the base close handling. A toggle gets it only when its callback
		/// contains "switchto" and its name differs from the current language.
		/// </summary>
		protected override void OnGamePadClose()
		{
			if (!UIManager.instance.blockInput && CanUseCaurrentNav)
			{
				UIStateToggleBtn toggleBtn = currentNav.owner.GetComponent<UIStateToggleBtn>();
				if (toggleBtn == null)
				{
					base.OnGamePadClose();
					return;
				}
				
				if (currentNav.CallBack.ToLower().Contains("switchto") && toggleBtn.name != Language.CurrentLanguage().ToString())
					base.OnGamePadClose();
			}
		}

		/// <summary>
		/// Marks the event as handled before sending the focused entry's callback name, such as
		/// "OnExit", with SendMessage, so later listeners skip it.
		/// </summary>
		void OnItemSelect(ref eInputEvent evt)
		{
			if (UIManager.instance.blockInput || evt.isDirty || !CanUseCaurrentNav || !CanBeActiveNav())
				return;

			evt.isDirty = true;
			SendMessage(currentNav.CallBack);
		}

		// during a 'modal' popup, we need to intercept all navigation events before regular hierarchy processing
		void OnChangeNavigation(RRInput_Old.eInputNavigation direction, ref eInputEvent evt)
		{
			// Nothing happens while input is blocked, when no navigation entry can be active, or
			// when the navigation list is empty.
			if (UIManager.instance.blockInput || !CanUseCaurrentNav || !CanBeActiveNav() || navButtonList.Count <= 0)
				return;

			UIButtonNavigation targetNav = GetNavigationObject(currentNav.owner, direction);
			
			if (targetNav != null)
			{
				// The old focus is cleared by control type. A language toggle is switched off
				// unless it is the current language, a slider's knob goes back to NORMAL, and any
				// other control is unhighlighted.
				UIStateToggleBtn toggleBtnPrev = currentNav.owner.GetComponent<UIStateToggleBtn>();
				UISlider sliderPrev = currentNav.owner.GetComponent<UISlider>();
				
				if (toggleBtnPrev)
				{
					Debug.Log(currentNav.CallBack);
					if (currentNav.CallBack.ToLower().Contains("switchto") && toggleBtnPrev.name != Language.CurrentLanguage().ToString())
					{
						toggleBtnPrev.SetToggleState("OFF");
					}
				}
				else if(sliderPrev)
				{
					// A slider's knob is found as a child named after the slider followed by " -
					// Knob".
					GameObject knob = currentNav.owner.transform.Find(currentNav.owner.name + " - Knob").gameObject;
					knob.GetComponent<UIScrollKnob>().SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
				else
				{
					SetUIControlState(currentNav.owner, false);
				}
				
				currentNav = targetNav;
				
				UIStateToggleBtn toggleBtn = currentNav.owner.GetComponent<UIStateToggleBtn>();
				UISlider slider = currentNav.owner.GetComponent<UISlider>();
				
				// The new focus is highlighted by control type. A language toggle turns on, and
				// the toggle for the current language stays on. A toggle with another callback,
				// reached from a toggle, is selected at once through OnItemSelect. A slider's knob
				// goes to OVER, and any other control is highlighted.
				if (toggleBtn)
				{
					Debug.Log(currentNav.CallBack);
					if (currentNav.CallBack.ToLower().Contains("switchto"))
					{
						toggleBtn.SetToggleState("ON");
						if(toggleBtnPrev != null && toggleBtnPrev.name == Language.CurrentLanguage().ToString())
						{
							toggleBtnPrev.SetToggleState("ON");
						}
					}
					else if (toggleBtnPrev)
					{
						OnItemSelect(ref evt);
					}
				}
				else if(slider)
				{
					GameObject knob = currentNav.owner.transform.Find(currentNav.owner.name + " - Knob").gameObject;
					knob.GetComponent<UIScrollKnob>().SetControlState(UIButton.CONTROL_STATE.OVER);
				}
				else
				{
					SetUIControlState(currentNav.owner, true);
				}
			}
			else
			{
				// With no neighbour in that direction, focus stays put and only a log line is
				// printed.
				print("OnChangeNavigation -> " + direction.ToString() + " no Nav!" + currentNav.owner.name);
			}
		}

		#endregion active input

		/// <summary>
		/// Subscribed to the recorder's hide event in OnEnableImpl, and resumes the UI music that
		/// OnKamcord paused.
		/// </summary>
		void OnRecorderViewClosed()
		{
			Debug.Log("OnRecorderViewClosed");
			UISoundController.GetInstance().ResumeUIMusic(); // In case the video is shown, keep the UI music mute
		}
		
	}
}

/*
 * Runs the multiplayer lobby menu. The player picks online or local play, chooses to host or join,
 * and sets the game mode, course and public or private availability; Continue then builds a
 * pending game and asks the multiplayer interface to host or matchmake. Start finds the prefab
 * panels, wires touch and controller buttons, then restores the last connection type, which runs
 * SyncSessionType and the other Sync methods that push the selection fields into texts and panel
 * visibility. After Continue, a countdown popup ticks through Invoke while a 20-second
 * TryAgainPopup timer waits, and OnMMReadyToLoad cancels both once a match is ready. Handlers are
 * bound by method-name strings, so renaming one silently breaks its button.
 */
using RR_GameplayFramework;
using EldaDor.LegacyInput;
using System;
using System.Collections.Generic;
using UnityEngine;
using EldaDor.UI;

namespace EldaDor.UI
{
	/// <summary>
	/// Uses members it does not declare (prefabGO, AddNavButton, currentNav, navButtonList,
	/// LoadLevelByName, PlaySoundById), which come from UIController.
	/// </summary>
	public class MultiPlayerUIHandler : UIController
	{

		/// <summary>
		/// Which panel is live, host or join. It starts as none, and OnInfo logs an error until
		/// SyncSessionType sets it. CurrentGameMode also reads it, so it must be set before any
		/// Sync call that shows the mode label.
		/// </summary>
		private eMMState m_currentState = eMMState.none;
		/// <summary>
		/// Integer position that CurrentGameMode maps to a mode. The arrow handlers step and wrap
		/// it, and SyncSessionType coerces it when switching between host and join.
		/// </summary>
		private int m_gameModeIndex = (int)eSnowboardGameMode.Any;
		/// <summary>
		/// Level ID behind CurrentLevelDefinition. It stays empty until Start sets the first
		/// Freestyle course, so no course lookup may run before that.
		/// </summary>
		private string m_currentTrack = string.Empty;

		/// <summary>
		/// Main player's saved profile, cast in Start. It supplies the name and EXP, the one-time
		/// tip flags and the course-unlock check.
		/// </summary>
		private SnowboardPlayerProfile currentProfile;

		private GameObject m_lockIcon;

		private GameObject m_connectGO;
		private GameObject m_buttonsGO;
		private GameObject m_settingsPanelGO;
		
		private GameObject m_hostGO;
		private GameObject m_joinGO;
		private GameObject m_joinPrvate;
		
		private GameObject m_profileGO;
		private GameObject m_listGO;

        private GameObject m_onlineJoin;
        private GameObject m_availGO;
		
		/// <summary>
		/// 0 means online and 1 means local, matching the cases in SetConnectionType.
		/// </summary>
		private int m_connectionType = 0;
		private SpriteText m_typeText;
		private SpriteText m_coureName;
		private SpriteText m_playerCountInfo;
		private SpriteText m_availType;
		private SpriteText m_minText;
        private SpriteText m_nameText;
        private SpriteText m_availText;
        private GameObject m_joinGameModeLeftArrow;
        private GameObject m_joinGameModeRightArrow;
        private GameObject m_joinGameModeLabel;
        private SpriteText m_joinGameModeText;
        private SpriteText m_hostGameModeText;

        private UIButton m_infoBtn;
		private UIStateToggleBtn m_hostBtn;
		private UIStateToggleBtn m_joinBtn;
        private UIStateToggleBtn m_joinBtnTemp;

		/// <summary>
		/// Set by SyncTrack from the selected course. OnContinue only honours it while hosting,
		/// because joins pick their own random course.
		/// </summary>
		private bool m_isLocked = false;

		/// <summary>
		/// Seconds shown in the waiting popup. It is set to 20 before each attempt, and
		/// OnPopupTextUpdate counts it down.
		/// </summary>
		private int m_countDown = 0;
        
		/// <summary>
		/// Resting positions of the two panels. Start records them before any slide, and
		/// MultiplayerSlideIn tweens back to them.
		/// </summary>
		private Vector3 m_connectGOdefaultPos = Vector3.zero;
		private Vector3 m_settingsPanelGOdefaultPos = Vector3.zero;
		/// <summary>
		/// Horizontal start offset in local units for the slide-in, and the tween length in
		/// seconds.
		/// </summary>
		private float xOffSet = 20f;
		private float simulationTime = 0.35f;

        /// <summary>
        /// When true, Continue and retry go to CrapyWorkAround, which only shows the waiting popup
        /// and builds no game. ForceClose also skips the disconnect while it is set.
        /// </summary>
        private bool m_useAmazonCrapySettings = false; //DE19361 - [Android][NVIDIA][Online] Only "Player 0" shows after attempting to join Online game using Facebook ID or Screen Name

		private SpriteText expSubTextExt;
		private SpriteText expText;

		/// <summary>
		/// Remembers that the join side had "all available" chosen. Returning from host to join can
		/// then restore Any, which hosting does not allow.
		/// </summary>
		private bool AllAvailableSelected	= true;

		private int MAX_TIME_COUNT			= 5;

		/// <summary>
		/// Each read goes through the SnowboardMenuHelper singleton. The connection modes, host
		/// name and last connection and session types set here live on that helper rather than in
		/// this class.
		/// </summary>
		private MultiplayerUIHandlerHelper CachedHelper
		{
			get
			{return SnowboardMenuHelper.Instance.MultiplayerUIHandlerHelper;}
		}

		/// <summary>
		/// Maps m_gameModeIndex to a mode: 0 is Freestyle, 1 BigAir, 2 Halfpipe. Index 3 gives Any
		/// only for a public join; hosting or a private join turns it into Freestyle. For example,
		/// index 3 while hosting reports Freestyle, so the host label never shows "all available".
		/// </summary>
		private eSnowboardGameMode CurrentGameMode
		{
			get
			{
				switch(m_gameModeIndex)
				{
					case 0: return eSnowboardGameMode.Freestyle;
					case 1: return eSnowboardGameMode.BigAir;
					case 2: return eSnowboardGameMode.Halfpipe;
					case 3:
                        // A private join targets a named friend's game, so the mode shown and sent
                        // is fixed to Freestyle.
                        if(this.CachedHelper.GUEST_CONNECTION_MODE == eConnectionMode.Private)
                        {
                            return eSnowboardGameMode.Freestyle;
                        }
                    {
                            if(m_currentState == eMMState.host)
                            {
                                return eSnowboardGameMode.Freestyle;
                            }
                            
                            return eSnowboardGameMode.Any;
                    }
                    // Side effect inside a getter: an out-of-range index is logged and rewritten
                    // to Freestyle, so the next read succeeds quietly.
                    default: Debug.LogWarning("INVALID GAME MODE INDEX!"); m_gameModeIndex = (int)eSnowboardGameMode.Freestyle; return eSnowboardGameMode.Freestyle;
				}
			}
		}
		
		/// <summary>
		/// Localized label for CurrentGameMode, falling back to the Freestyle text for any unlisted
		/// mode. SyncGameMode writes it into both panels.
		/// </summary>
		private string CurrentGameModeText
		{
			get
			{
				switch(CurrentGameMode)
				{
					case eSnowboardGameMode.Freestyle:   return Language.Get("main_menu_btn_freestyle");
					case eSnowboardGameMode.BigAir:   return Language.Get("main_menu_btn_bigair");
					case eSnowboardGameMode.Halfpipe:   return Language.Get("main_menu_btn_halfpipe");
					case eSnowboardGameMode.Any: return Language.Get("mm_allavailable_text");
					default    :  return Language.Get("main_menu_btn_freestyle");
				}
			}
		}

		/// <summary>
		/// Prefab name and loading delay are assigned before base.Awake runs, so anything the base
		/// reads from them already sees these values. Afterwards both connection modes are reset to
		/// Public, and the network interface, pending game and remote players are cleared. NetMode
		/// is set to Client, which OnBack and onDisconnected later switch back to Server.
		/// </summary>
		public override void Awake()
		{
			SnowboardConst.GAME_STATE = GameState.UI;
			prefabName = "MM_";
			loadingDelay = 0.3f;
			base.Awake();

			this.CachedHelper.HOST_CONNECTION_MODE = eConnectionMode.Public;

			this.CachedHelper.GUEST_CONNECTION_MODE = eConnectionMode.Public;


			RR_GameplayFramework.RRWorldInfo.Instance.ClearNetworkInterface();

            RR_GameplayFramework.RRWorldInfo.Instance.SetPendingGame(null);
        	RR_GameplayFramework.RRWorldInfo.Instance.RemoveRemotePlayers();
			RR_GameplayFramework.RRWorldInfo.Instance.NetMode = RR_GameplayFramework.eNetworkMode.Client;
		}

		public override void Start()
		{
			base.Start();

			// Installs a fresh SmartFox interface in place of the one Awake cleared. Every
			// HasNetworkInterface check later on this screen depends on this call.
			RR_GameplayFramework.RRWorldInfo.Instance.SetNetworkInterface(new RR_GameplayFramework.RRSmartfoxInterface("203.0.113.10", 9933, "Snowboarding_v2"));

			// A direct cast, so a saved profile of another type throws InvalidCastException here
			// and Start stops.
			currentProfile = (SnowboardPlayerProfile)RR_GameplayFramework.RRWorldInfo.Instance.GetMainPlayer().SavedProfile;

			// When the track-selection helper exists, its new-track flag is cleared and the
			// profile's current track becomes the newly unlocked one.
			if(SnowboardMenuHelper.Instance != null && SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper != null)
			{
				SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.SESSION_HAS_NEW_TRACK = false;
				currentProfile.SetCurrentTrack( SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.NEW_UNLOCKED_TRACK );	
			}

			// FindChild returns null for a missing child, and then .gameObject throws. These panel
			// lookups must succeed before the Config methods run, because those methods search
			// inside these panels.
			m_connectGO = prefabGO.transform.FindChild("UIConnectionPanel").gameObject;
			m_buttonsGO = prefabGO.transform.FindChild("BUTTONS").gameObject;
			m_profileGO = prefabGO.transform.FindChild("PROFILE_INFO").gameObject;
			
			m_settingsPanelGO = prefabGO.transform.FindChild("UIGameSettingsPanel").gameObject;
			m_hostGO = m_settingsPanelGO.transform.FindChild("HOSTMODE").gameObject;
			m_joinGO = m_settingsPanelGO.transform.FindChild("JOINMODE").gameObject;
	        
            m_availGO = m_hostGO.transform.Find("AVAILABILITY").gameObject;

			// Order matters. ConfigProfile needs m_profileGO and currentProfile, ConfigButtons
			// needs every panel, and ConfigMisc caches the texts that SetConnectionType and the
			// Sync methods write to.
			ConfigProfile();
			ConfigButtons();
			ConfigMisc();
			
			// The track is given a valid ID, the first Freestyle course in order, before
			// SetConnectionType, so CurrentLevelDefinition never looks up an empty ID.
			m_gameModeIndex = (int)eSnowboardGameMode.Any;
			m_currentTrack = SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(0, eSnowboardGameMode.Freestyle, false).ID;			
			// A stored value of 0 lands in join and 1 in host. Any other value leaves
			// m_currentState as none with neither panel synced.
			SetConnectionType((int)this.CachedHelper.LAST_CONNECTION_TYPE);
			// Starts the player-count refresh, which keeps rescheduling itself every 2 seconds.
			UpdatePlayerInfo();

			// Read after the Config calls but before MultiplayerSlideIn shifts the panels, so they
			// hold the laid-out positions.
			m_connectGOdefaultPos = m_connectGO.transform.localPosition;
			m_settingsPanelGOdefaultPos = m_settingsPanelGO.transform.localPosition;
			
			// Coming back from CHARA_MOD or SESSION_RESULT, the slide waits loadingDelay (0.3 s);
			// any other scene slides immediately.
			String prevScene = SnowboardMenuHelper.Instance.KEY_PREV_SCENE;
			if (prevScene == SnowboardConst.CHARA_MOD || prevScene == SnowboardConst.SESSION_RESULT) 
			{
				Invoke( "MultiplayerSlideIn" , loadingDelay );
			} else 
			{
				MultiplayerSlideIn();
			}
			
			SyncHostMode();


			// With a controller active, FindNextNav runs after 0.3 s, once the panels have started
			// to move.
			if(RRInput_Old.AnyActiveController())
			{
				Invoke("FindNextNav", 0.3f);
			}
			
			RRQualitySettings.ResetQualityBias();
		}
		
		/// <summary>
		/// Moves the connection panel to x = -20 and the settings panel to x = +20, then tweens
		/// each linearly over 0.35 s back to the x recorded in Start. The y and z are kept, and
		/// positions are local.
		/// </summary>
		private void MultiplayerSlideIn()
		{
			m_connectGO.transform.localPosition = new Vector3(-xOffSet , m_connectGO.transform.localPosition.y , m_connectGO.transform.localPosition.z);
			iTween.MoveTo( m_connectGO, iTween.Hash( "x" , m_connectGOdefaultPos.x , "islocal" , true , "time" , simulationTime , "easeType" , "linear" ));
			
			m_settingsPanelGO.transform.localPosition = new Vector3( xOffSet , m_settingsPanelGO.transform.localPosition.y , m_settingsPanelGO.transform.localPosition.z);
			iTween.MoveTo( m_settingsPanelGO, iTween.Hash( "x" , m_settingsPanelGOdefaultPos.x , "islocal" , true , "time" , simulationTime , "easeType" , "linear" ));
		}
		
		/// <summary>
		/// Fills the profile header. The NAME text uses the player name, and PTS shows EXP
		/// formatted "N0" in the current language's culture, so 12345 becomes "12,345" under an
		/// English culture. The EXP sub-text is hidden by sending Hide(true).
		/// </summary>
		private void ConfigProfile()
		{
			GameObject tempGO = null;
			SpriteText tempSpriteText = null;

			tempGO = Utils.FindChildByName( m_profileGO , "NAME" );
			tempSpriteText = tempGO.GetComponent<SpriteText>();
			tempSpriteText.Text = string.Format(Language.Get("profile_name_text"), currentProfile.GetPlayerName());

			tempGO = Utils.FindChildByName( m_profileGO , "PTS" );
			expText = tempGO.GetComponent<SpriteText>();
			expText.Text = string.Format(Language.Get("profile_exp_text"), currentProfile.profileEXP.ToString("N0",Language.GetCultureForCurrentLanguage()));

			tempGO = Utils.FindChildByName( m_profileGO , "EXP" );
			expSubTextExt = tempGO.GetComponent<SpriteText>();
			
			expSubTextExt.SendMessage("Hide" , true);
		}

		/// <summary>
		/// Re-finds the NAME child on every call instead of caching it, then applies the same
		/// localized format as ConfigProfile.
		/// </summary>
		protected override void ChangeNameText(string nameText)
		{
			GameObject tempGO = null;
			SpriteText tempSpriteText = null;
			
			tempGO = Utils.FindChildByName( m_profileGO , "NAME" );
			tempSpriteText = tempGO.GetComponent<SpriteText>();
			tempSpriteText.Text = string.Format(Language.Get("profile_name_text"), nameText);
		}

		/// <summary>
		/// The label is rebuilt from the profile's total EXP, not from exp; exp only fills the
		/// popup. For example, a gain of 500 shows "500" in the popup while the label shows the
		/// profile's new total.
		/// </summary>
		protected override void UpdateProfileExpInfo(int exp)
		{
			GameObject tempGO = null;

			tempGO = Utils.FindChildByName( m_profileGO , "PTS" );
			expText = tempGO.GetComponent<SpriteText>();
			expText.Text = string.Format(Language.Get("profile_exp_text"), currentProfile.profileEXP.ToString("N0",Language.GetCultureForCurrentLanguage()));

			PopUpController.GetInstance().ShowSmallInfoPopup(string.Format(Language.Get("popup_experience_points_text"), exp.ToString("N0",Language.GetCultureForCurrentLanguage())), Language.Get(EN_LANG.SUCCESSFUL_TEXT), this);
		}
		
		/// <summary>
		/// Every button gets this script and a method-name string, so each string must match a
		/// private method below. Arrow buttons get a 2x touch scale for larger hit areas, and back
		/// and continue use the shared constant scale.
		/// </summary>
		private void ConfigButtons()
		{
			GameObject btnGO = null;
			UIButton btnControl = null;
			
			//--------------------------------------------
			//-------Setting panels buttons --------------
			//--------------------------------------------
			
			btnGO = Utils.FindChildByName( m_settingsPanelGO , "INFO_BTN" );
			m_infoBtn = btnGO.GetComponent<UIButton>();
			m_infoBtn.scriptWithMethodToInvoke = this;
			m_infoBtn.methodToInvoke = "OnInfo";
			m_infoBtn.touchScaleFactor = new Vector3(2.0f,2.0f,1.0f);
			
			GameObject infoBtn = btnGO;
			
			//---
			
			btnGO = Utils.FindChildByName( m_buttonsGO , "BTN_BACK" );
			btnControl = btnGO.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnBack";
			btnControl.touchScaleFactor = SnowboardConst.BACK_CONTINUE_BUTTON_SCALE;
			
			GameObject backBtn = btnGO;
			
			btnGO= Utils.FindChildByName( m_buttonsGO , "BTN_CONTINUE" );
			btnControl = btnGO.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnContinue";
			btnControl.touchScaleFactor = SnowboardConst.BACK_CONTINUE_BUTTON_SCALE;
			
			GameObject continueBtn = btnGO;
			
			//--- bottom buttons 
			
			btnGO = Utils.FindChildByName( m_buttonsGO , "BTN_BUY_PTS" );
			btnControl = btnGO.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnBuyPts";
			
			GameObject buyPtsBtn = btnGO;

			
			//--- Host buttons
			
			btnGO = Utils.FindChildByName( m_hostGO , "BTN_LEFT_ARROW" );
			btnControl = btnGO.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnCourseLeft";
			btnControl.touchScaleFactor = new Vector3(2.0f,2.0f,1.0f);
			
			GameObject leftCourseArrow = btnGO;
			
			btnGO = Utils.FindChildByName( m_hostGO , "BTN_RIGHT_ARROW" );
			btnControl = btnGO.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnCourseRight";
			btnControl.touchScaleFactor = new Vector3(2.0f,2.0f,1.0f);
			
			GameObject rightCourseArrow = btnGO;
			
			btnGO = Utils.FindChildByName( m_hostGO , "BTN_GAMEMODE_ARROW_LEFT" );
			btnControl = btnGO.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnGameModeLeft";
			btnControl.touchScaleFactor = new Vector3(2.0f,2.0f,1.0f);
			
			GameObject leftModeArrow = btnGO;
			
			btnGO = Utils.FindChildByName( m_hostGO , "BTN_GAMEMODE_ARROW_RIGHT" );
			btnControl = btnGO.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnGameModeRight";
			btnControl.touchScaleFactor = new Vector3(2.0f,2.0f,1.0f);
			
			GameObject rightModeArrow = btnGO;
			
			btnGO = Utils.FindChildByName( m_hostGO , "BTN_AVAIL_LEFT" );
			btnControl = btnGO.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnPrevHostConnectMode";
			
			GameObject leftAvailBtn = btnGO;
			
			btnGO = Utils.FindChildByName( m_hostGO , "BTN_AVAIL_RIGHT" );
			btnControl = btnGO.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnNextHostConnectMode";
			
			GameObject rightAvailBtn = btnGO;
			
            // The availability tab cycles the host mode just like the right arrow. With only
            // Public and Private, either direction simply flips.
            btnGO = Utils.FindChildByName(m_hostGO, "BTN_AVAIL_TAB");
            btnControl = btnGO.GetComponent<UIButton>();
            btnControl.scriptWithMethodToInvoke = this;
            btnControl.methodToInvoke = "OnNextHostConnectMode";
			
			//--- Connection Panel
			
			btnGO = Utils.FindChildByName( m_connectGO , "TOGGLE_HOST" );
			// Host and join use UIStateToggleBtn so SyncSessionType can set their ON and OFF
			// states. m_joinBtnTemp is the reference those calls actually use.
			m_hostBtn = btnGO.GetComponent<UIStateToggleBtn>();
			m_hostBtn.scriptWithMethodToInvoke = this;
			m_hostBtn.methodToInvoke = "OnHost";
			
			GameObject toggleHostBtn = btnGO;
			
			btnGO = Utils.FindChildByName( m_connectGO , "TOGGLE_JOIN" );
			m_joinBtn = btnGO.GetComponent<UIStateToggleBtn>();
            m_joinBtn.scriptWithMethodToInvoke = this;
			m_joinBtn.methodToInvoke = "OnJoin";
			m_joinBtnTemp = m_joinBtn;
			
			GameObject toggleJoinBtn = btnGO;
			
			// These three connection-type tabs are wired to the toggle handlers but then
			// deactivated, so they are hidden when this screen starts.
			btnGO = Utils.FindChildByName( m_connectGO , "BTN_CONNECT_TAB_L" );
			btnControl = btnGO.GetComponent<UIButton>();
            btnControl.scriptWithMethodToInvoke = this;
            btnControl.methodToInvoke = "OnToggleConnectPrev";
			btnGO.SetActive(false);
			
			btnGO = Utils.FindChildByName( m_connectGO , "BTN_CONNECT_TAB_R" );
			btnControl = btnGO.GetComponent<UIButton>();
            btnControl.scriptWithMethodToInvoke = this;
            btnControl.methodToInvoke = "OnToggleConnectNext";
			btnGO.SetActive(false);
			
			btnGO = Utils.FindChildByName( m_connectGO , "BTN_CONNECT_TAB" );
			btnControl = btnGO.GetComponent<UIButton>();
            btnControl.scriptWithMethodToInvoke = this;
            btnControl.methodToInvoke = "OnToggleConnectNext";
			btnGO.SetActive(false);
			
			btnGO = Utils.FindChildByName( prefabGO , "UIConnectTypeTitle" );
			
			//--- Public / Private Panel
			
			btnGO = Utils.FindChildByName( m_joinGO , "BTN_MODE_LEFT" );
			btnControl = btnGO.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnPrevConnectMode";
			
			GameObject leftModeBtn = btnGO;
			
			btnGO = Utils.FindChildByName( m_joinGO , "BTN_MODE_RIGHT" );
			btnControl = btnGO.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnNextConnectMode";
			
			GameObject rightModeBtn = btnGO;

            // The join-mode arrows are kept in fields because SyncJoinMode hides them in private
            // mode.
            m_joinGameModeLeftArrow = Utils.FindChildByName(m_joinGO, "BTN_GAMEMODE_LEFT");
			btnControl = m_joinGameModeLeftArrow.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnGameModeLeft";
			
			GameObject leftModeArrow2 = m_joinGameModeLeftArrow;
			
            m_joinGameModeRightArrow = Utils.FindChildByName(m_joinGO, "BTN_GAMEMODE_RIGHT");
			btnControl = m_joinGameModeRightArrow.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnGameModeRight";
			
			GameObject rightModeArrow2 = m_joinGameModeRightArrow;

			btnGO = Utils.FindChildByName( m_joinGO , "BTN_MODE_TAB" );
			btnControl = btnGO.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnNextConnectMode";

			// The name button lives under PRIVATE_MODE, which SyncJoinMode shows only for private
			// joins.
			btnGO = m_joinGO.transform.FindChild( "PRIVATE_MODE/BTN_NAME" ).gameObject;
			btnControl = btnGO.GetComponent<UIButton>();
			btnControl.scriptWithMethodToInvoke = this;
			btnControl.methodToInvoke = "OnHostName";
			
			GameObject nameBtn = btnGO;
			
			
			//--- nav buttons

			AddNavButton( continueBtn , new GameObject[]{ buyPtsBtn , backBtn } , null , new GameObject[]{nameBtn , rightAvailBtn , rightModeArrow2 , rightModeArrow , toggleJoinBtn} , null , "OnContinue" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( backBtn , null , new GameObject[]{ buyPtsBtn , continueBtn } , new GameObject[]{toggleJoinBtn} , null , "OnBack" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( buyPtsBtn , new GameObject[]{backBtn} , new GameObject[]{continueBtn} , new GameObject[]{nameBtn , rightAvailBtn , rightModeArrow, rightModeArrow2 , toggleJoinBtn} , null , "OnBuyPts" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			
			// The Host and Join toggles are navigation targets too. OnChangeNavigation selects a
			// toggle as soon as focus lands on it, so moving onto one switches panels.
			AddNavButton( toggleHostBtn , null , new GameObject[]{leftCourseArrow} , null , new GameObject[]{toggleJoinBtn} , "OnHost" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( toggleJoinBtn , null , new GameObject[]{leftModeArrow2 , nameBtn , buyPtsBtn , continueBtn} , new GameObject[]{toggleHostBtn} , new GameObject[]{backBtn} , "OnJoin" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( leftCourseArrow , new GameObject[]{toggleHostBtn} , new GameObject[]{rightCourseArrow} , null , new GameObject[]{leftModeArrow} , "OnCourseLeft" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( rightCourseArrow , new GameObject[]{leftCourseArrow} , null , new GameObject[]{infoBtn} , new GameObject[]{rightModeArrow} , "OnCourseRight" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( leftModeArrow , new GameObject[]{toggleHostBtn} , new GameObject[]{rightModeArrow} , new GameObject[]{leftCourseArrow} , new GameObject[]{leftAvailBtn , buyPtsBtn, continueBtn} , "OnGameModeLeft" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( rightModeArrow , new GameObject[]{leftModeArrow} , null , new GameObject[]{rightCourseArrow} , new GameObject[]{rightAvailBtn, buyPtsBtn, continueBtn} , "OnGameModeRight" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( leftAvailBtn , new GameObject[]{toggleHostBtn} , new GameObject[]{rightAvailBtn} , new GameObject[]{leftModeArrow} , new GameObject[]{buyPtsBtn, continueBtn} , "OnPrevHostConnectMode" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( rightAvailBtn , new GameObject[]{leftAvailBtn} , null , new GameObject[]{rightModeArrow , infoBtn} , new GameObject[]{buyPtsBtn, continueBtn} , "OnNextHostConnectMode" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( infoBtn , null , null , null , new GameObject[]{rightCourseArrow , rightModeBtn} , "OnInfo" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			
			AddNavButton( leftModeArrow2 , new GameObject[]{toggleJoinBtn} , new GameObject[]{rightModeArrow2} , new GameObject[]{leftModeBtn } , new GameObject[]{nameBtn , buyPtsBtn, continueBtn} , "OnGameModeLeft" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( rightModeArrow2 , new GameObject[]{leftModeArrow2} , null , new GameObject[]{rightModeBtn } , new GameObject[]{nameBtn , buyPtsBtn, continueBtn} , "OnGameModeRight" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( leftModeBtn , new GameObject[]{toggleJoinBtn} , new GameObject[]{rightModeBtn} , null , new GameObject[]{nameBtn , leftModeArrow2 , buyPtsBtn, continueBtn} , "OnPrevConnectMode" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( rightModeBtn , new GameObject[]{leftModeBtn} , null , new GameObject[]{infoBtn} , new GameObject[]{nameBtn , rightModeArrow2 , buyPtsBtn, continueBtn} , "OnNextConnectMode" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
			AddNavButton( nameBtn , new GameObject[]{toggleJoinBtn} , null , new GameObject[]{leftModeBtn} , new GameObject[]{buyPtsBtn, continueBtn} , "OnHostName" , NavigationAction.HighLightItem , NavigationAction.HighLightItem);
		}
		
		/// <summary>
		/// Caches the text and object references that the Sync methods update. Each path must exist
		/// in the prefab, or Find returns null and the chained GetComponent or gameObject call
		/// throws. The player-count text starts blank until UpdatePlayerInfo fills it.
		/// </summary>
		private void ConfigMisc()
		{
			m_typeText = m_connectGO.transform.FindChild("UIConnectType").GetComponent<SpriteText>();
			m_coureName = m_hostGO.transform.Find("LOCATION_NAME_TEXT").GetComponent<SpriteText>();
			m_playerCountInfo = m_joinGO.transform.FindChild("UIUserCount").GetComponent<SpriteText>();
			m_lockIcon = m_hostGO.transform.FindChild("LOCKPAD").gameObject;
			
			m_availText = m_hostGO.transform.Find("AVAILABILITY/AVAIL_TEXT").GetComponent<SpriteText>();
			m_nameText = m_joinGO.transform.Find("PRIVATE_MODE/UINameText").GetComponent<SpriteText>();

            m_hostGameModeText =  m_hostGO.transform.FindChild("GAMEMODE_TEXT").GetComponent<SpriteText>();
            m_joinGameModeText = m_joinGO.transform.FindChild("ONLINE_JOIN/UIGameModeType").GetComponent<SpriteText>();
            m_joinGameModeLabel = m_joinGO.transform.FindChild("ONLINE_JOIN/UIGameMode").gameObject;

            m_joinPrvate = m_joinGO.transform.FindChild("PRIVATE_MODE").gameObject;
			
			m_listGO = m_hostGO.transform.Find("LEVEL_LIST").gameObject;
	
			m_onlineJoin = m_joinGO.transform.FindChild("ONLINE_JOIN").gameObject;
			m_availType = m_onlineJoin.transform.Find("UIModeType").GetComponent<SpriteText>();

			m_playerCountInfo.Text = string.Empty;

		}
		
		/// <summary>
		/// Leaves for the shop scene through the base LoadLevelByName coroutine.
		/// </summary>
		private void OnBuyPts()
		{
            PlaySoundById(UISound.CLICK_SOUND);
            StartCoroutine(LoadLevelByName(SnowboardConst.SKATE_SHOP, true));
		}
		
		/// <summary>
		/// Starts the scene change first, then clears the pending game and remote players and sets
		/// NetMode to Server, undoing the Client setting made in Awake.
		/// </summary>
		private void OnBack()
		{
            PlaySoundById(UISound.BACK_SOUND);
            StartCoroutine(LoadLevelByName(SnowboardConst.CHARA_MOD, true));
            RR_GameplayFramework.RRWorldInfo.Instance.SetPendingGame(null);
            RR_GameplayFramework.RRWorldInfo.Instance.RemoveRemotePlayers();
            RR_GameplayFramework.RRWorldInfo.Instance.NetMode = RR_GameplayFramework.eNetworkMode.Server;
		}
		
		/// <summary>
		/// Chooses the help popup by panel, and for joins by guest mode. Calling it while the state
		/// is still none only logs an error.
		/// </summary>
		private void OnInfo()
		{
			switch (m_currentState)
			{
				case eMMState.host:	
					PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get("mm_popup_info_hostmode_content"), Language.Get("mm_popup_info_hostmode_title"), this, null , -1);
					break;
				case eMMState.join:	
                    if (this.CachedHelper.GUEST_CONNECTION_MODE == eConnectionMode.Private)
                    {
                        PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get("mm_popup_info_join_private_content"), Language.Get("mm_popup_info_join_private_title"), this, null, -1);
                    }
                    else if (this.CachedHelper.GUEST_CONNECTION_MODE == eConnectionMode.Public)
                    {
                        PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get("mm_popup_info_join_public_content"), Language.Get("mm_popup_info_join_public_title"), this, null, -1);
                    }
                    else
                    {
                        Debug.LogError("INVALID GUEST_CONNECTION_MODE" + this.CachedHelper.GUEST_CONNECTION_MODE);
                    }
					
					break;
				default: 
					Debug.LogError("INVALID CURRENT STATE" + m_currentState);
					break;
			}
		}
		
		/// <summary>
		/// Three outcomes. A locked course blocks only when hosting. A private join is blocked
		/// until HOST_NAME passes IsValidName. Otherwise the connect runs after 0.2 s, and the
		/// chosen track is first saved to the profile, which the host branch reads back through
		/// GetCurrentLevelDefinition.
		/// </summary>
		private void OnContinue()
		{
			if(m_isLocked && m_currentState == eMMState.host)
			{
				PlaySoundById(UISound.LOCKED_SOUND);
				PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get(EN_LANG.LOCKED_INFO), Language.Get(EN_LANG.LOCK_TEXT), this);
			}
            else if (m_currentState == eMMState.join && this.CachedHelper.GUEST_CONNECTION_MODE == eConnectionMode.Private && !this.IsValidName(this.CachedHelper.HOST_NAME))
            {
                PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get("popup_mm_private_missingname_text"), Language.Get("popup_important_title"), this, null, -1);
            }
			else
			{
                PlaySoundById(UISound.CONTINUE_SOUND);

                if (m_useAmazonCrapySettings) //DE19361 - [Android][NVIDIA][Online] Only "Player 0" shows after attempting to join Online game using Facebook ID or Screen Name
				{
                    Invoke("CrapyWorkAround", 0.2f);
				}
				else
				{
					currentProfile.SetCurrentTrack( m_currentTrack );
					Invoke("StartDelayedConnect", 0.2f);
				}
			}	
		}
		
		
		/// <summary>
		/// With no internet, only an error popup appears: no countdown and no timeout. Otherwise it
		/// records the session type, builds the room name and pending game, and calls host or
		/// matchmake. The countdown and 20-second timeout start even if no network interface
		/// exists.
		/// </summary>
		private void StartDelayedConnect()
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				PopUpController.GetInstance().ShowInfoPopup(Language.Get("popup_connection_error_text") , Language.Get("mm_connection") , null, string.Empty, false);
			}
			else
			{
				this.CachedHelper.LAST_SESSION_TYPE = m_currentState;

                if (RR_GameplayFramework.RRWorldInfo.Instance.HasNetworkInterface)
				{
					//parse the current state to send the proper room
					string roomName = string.Empty;
					int roomMode = (int)eSnowboardGameMode.Freestyle;

					// The host room is named after the selected course's scene and carries the
					// selected mode. The game prefab comes from the profile's current level, which
					// OnContinue has just set.
					if(m_currentState == eMMState.host)
					{
						roomName = CurrentLevelDefinition.SceneName;
						roomMode = (int)CurrentGameMode;

						RRWorldInfo.Instance.MultiplayerInterface.isWaitingMode = false;
						RRGameStartInfo gameStartInfo = new RRGameStartInfo();
						gameStartInfo.GameModePrefab = currentProfile.GetCurrentLevelDefinition().GameModePrefab;
						gameStartInfo.GameOverScene = SnowboardConst.SESSION_RESULT;
						gameStartInfo.GameQuitScene = Application.loadedLevelName;
						gameStartInfo.IsMultiplayer = true;
						RRWorldInfo.Instance.SetPendingGame(gameStartInfo);
					}
					else
					{
						// A public join with Any still needs a concrete mode to choose a course
						// scene, so one is drawn here. The matchmaking call below still sends Any
						// as the mode.
						if (CurrentGameMode == eSnowboardGameMode.Any)
						{
							// The int overload of Random.Range excludes its upper bound, so pick is
							// 0, 1 or 2 and the default case is never reached.
							int pick = UnityEngine.Random.Range(0,3);
							
							switch (pick)
							{
								case 0: 
									roomMode = (int)eSnowboardGameMode.BigAir;
									break;
								case 1: 
									roomMode = (int)eSnowboardGameMode.Halfpipe;
									break;
								case 2: 
									roomMode = (int)eSnowboardGameMode.Freestyle;
									break;
								default: 
									roomMode = (int)eSnowboardGameMode.Freestyle;
									break;
							}
						}
						else 
						{
							roomMode = (int)CurrentGameMode;
						}

						// Collects every level whose Type, as an int, equals roomMode. Joins
						// therefore ignore m_currentTrack and the lock check, because the room
						// course is random within the mode.
						List<SnowboardLevelDefinition> list = new List<SnowboardLevelDefinition>();

						foreach (SnowboardLevelDefinition def in SnowboardGameDatabase.Instance.LevelDefinitions)
						{
							if ((int)def.Type == roomMode)
							{
								list.Add(def);
							}
						}

						// This needs at least one level definition whose Type equals roomMode. An
						// empty list has no valid index for list[levelIndex].
						int levelIndex = UnityEngine.Random.Range(0, list.Count);

						roomName = list[levelIndex].SceneName;

						RRWorldInfo.Instance.MultiplayerInterface.isWaitingMode = false;
						RRGameStartInfo gameStartInfo = new RRGameStartInfo();
						gameStartInfo.GameModePrefab = list[levelIndex].GameModePrefab;
						gameStartInfo.GameOverScene = SnowboardConst.SESSION_RESULT;
						gameStartInfo.GameQuitScene = Application.loadedLevelName;
						gameStartInfo.IsMultiplayer = true;
						RRWorldInfo.Instance.SetPendingGame(gameStartInfo);
					}
					
					// The loading screen gets the plain scene name before any suffix. Only the
					// room name sent to the server gains "_LOWRES", so a room "Peak" becomes
					// "Peak_LOWRES" on low-res settings.
					LoadingScreenHandler.LevelToLoad = roomName;
					
					if (RR_GameplayFramework.RRQualitySettings.UseLowResScene)
					{
						roomName += "_LOWRES";
					}

					// Hosts send the real mode and their own privacy flag. Joins send the guest
					// privacy flag and HOST_NAME, which is empty after a public-mode sync. With
					// Any, the mode sent stays Any, so matchmaking is not narrowed to the mode
					// drawn above.
					if (m_currentState == eMMState.host)
					{
						RR_GameplayFramework.RRWorldInfo.Instance.MultiplayerInterface.HostGame(roomName, roomMode, this.CachedHelper.HOST_CONNECTION_MODE == eConnectionMode.Private);
					}
					else if (CurrentGameMode == eSnowboardGameMode.Any)
					{
						RR_GameplayFramework.RRWorldInfo.Instance.MultiplayerInterface.MatchmakeJoinGame(roomName, (int)eSnowboardGameMode.Any, this.CachedHelper.GUEST_CONNECTION_MODE == eConnectionMode.Private, this.CachedHelper.HOST_NAME);
					}
					else
					{
						RR_GameplayFramework.RRWorldInfo.Instance.MultiplayerInterface.MatchmakeJoinGame(roomName, roomMode, this.CachedHelper.GUEST_CONNECTION_MODE == eConnectionMode.Private, this.CachedHelper.HOST_NAME);
					}
				}
				
				String data;
				
				//wait x seconds before actually connecting
				m_countDown = 20;
				Invoke("OnPopupTextUpdate",0.00f);
				
				data =Language.Get("popup_connecting_wait_text") + "\n\n" + m_countDown.ToString("00");
				
				PopUpController.GetInstance().ShowInfoPopup(data , Language.Get("text_please_wait") , null, null, true );
				Invoke("TryAgainPopup", 20.00f);
			}
		}
		
		
		/// <summary>
		/// Same countdown popup and 20-second timeout as StartDelayedConnect, but no room, pending
		/// game or host or join call. The timeout still leads to the retry prompt.
		/// </summary>
		private void CrapyWorkAround()
		{
			String data;
				
			//wait x seconds before actually connecting
			m_countDown = 20;
			Invoke("OnPopupTextUpdate",0.00f);
			
			data =Language.Get("popup_connecting_wait_text") + "\n\n" + m_countDown.ToString("00");
			
			PopUpController.GetInstance().ShowInfoPopup(data , Language.Get("text_please_wait") , null, null, true );
			Invoke("TryAgainPopup", 20.00f);
		}
		
		
		/// <summary>
		/// Shows the current count, schedules itself again, then decrements. Tracing from 20: it
		/// shows 20, 19 and so on down to 0. After 0 the count drops to -1 and the CancelInvoke
		/// removes the call just scheduled, giving 21 updates in all. At timeScale 1 the spacing is
		/// one second.
		/// </summary>
		private void OnPopupTextUpdate()
		{
			String data;	
			
			data = Language.Get("popup_connecting_wait_text") + "\n\n" + m_countDown.ToString("00");

			PopUpController.GetInstance().UpdateInfoText(data);

			
			Invoke("OnPopupTextUpdate",1.00f * Time.timeScale);
			--m_countDown;
			
			if(m_countDown < 0)
			{
				CancelInvoke("OnPopupTextUpdate");
			}
		}
		
		
		/// <summary>
		/// Flips between 0 and 1, so with only two types the previous and next handlers do the same
		/// thing.
		/// </summary>
		private void OnToggleConnectPrev()
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			m_connectionType = m_connectionType == 0 ? 1 : 0;
			SetConnectionType(m_connectionType);
		}
		
		private void OnToggleConnectNext()
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			m_connectionType = m_connectionType == 0 ? 1 : 0;
			SetConnectionType(m_connectionType);
		}
		
		/// <summary>
		/// Any value that is not Private becomes Private, and Private becomes Public. SyncJoinMode
		/// then swaps the join widgets to match.
		/// </summary>
		private void OnPrevConnectMode()
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			this.CachedHelper.GUEST_CONNECTION_MODE = (this.CachedHelper.GUEST_CONNECTION_MODE == eConnectionMode.Private) ? eConnectionMode.Public : eConnectionMode.Private;
			SyncJoinMode();
		}
		
		private void OnNextConnectMode()
		{
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			this.CachedHelper.GUEST_CONNECTION_MODE = (this.CachedHelper.GUEST_CONNECTION_MODE == eConnectionMode.Private) ? eConnectionMode.Public : eConnectionMode.Private;			
			SyncJoinMode();
		}
		
		/// <summary>
		/// Same flip for the host's availability. Only the label changes; the value is read when
		/// HostGame is called.
		/// </summary>
		private void OnPrevHostConnectMode()
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			this.CachedHelper.HOST_CONNECTION_MODE = (this.CachedHelper.HOST_CONNECTION_MODE == eConnectionMode.Private) ? eConnectionMode.Public : eConnectionMode.Private;
			SyncHostMode();
		}
		
		private void OnNextHostConnectMode()
		{
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			this.CachedHelper.HOST_CONNECTION_MODE = (this.CachedHelper.HOST_CONNECTION_MODE == eConnectionMode.Private) ? eConnectionMode.Public : eConnectionMode.Private;
			SyncHostMode();
		}
		
		/// <summary>
		/// Both toggles route through SyncSessionType, which also sets the toggle art, panel
		/// visibility and mode coercion.
		/// </summary>
		private void OnHost()
		{
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			SyncSessionType(eMMState.host);
		}
		
		private void OnJoin()
		{
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			SyncSessionType(eMMState.join);
		}
		
		/// <summary>
		/// Steps back through the current mode's courses by Order, looks up the ID at the new
		/// position and lets SyncTrack refresh the name, lock and preview.
		/// </summary>
		private void OnCourseLeft()
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int ind = CurrentLevelDefinition.Order;
            int levelCount = SnowboardGameDatabase.Instance.GetModeLevelCount(CurrentGameMode);
			// Adding levelCount before the modulo keeps the result non-negative. For example, Order 0
			// with 4 courses wraps to 3. Order must be the course's position within the current
			// mode, and a mode with zero courses would divide by zero.
			ind = (ind - 1 + levelCount) % levelCount;
            m_currentTrack = SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(ind, CurrentGameMode, false).ID;
			SyncTrack();
		}
		
		/// <summary>
		/// Wraps forward, so Order 3 of 4 courses becomes 0. The same rules apply as in
		/// OnCourseLeft: Order must be a position within the current mode, and a mode with no
		/// courses divides by zero.
		/// </summary>
		private void OnCourseRight()
		{
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int ind = CurrentLevelDefinition.Order;
            int levelCount = SnowboardGameDatabase.Instance.GetModeLevelCount(CurrentGameMode);
			ind = (ind + 1) % levelCount;
            m_currentTrack = SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(ind, CurrentGameMode, false).ID;
			SyncTrack();
		}
		
		/// <summary>
		/// Dropping below 0 wraps to Halfpipe when hosting or joining privately, and to Any for a
		/// public join, so Any is reachable only there. Any concrete mode resets the track to that
		/// mode's first course, and AllAvailableSelected records whether Any is now chosen.
		/// </summary>
		private void OnGameModeLeft()
		{
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			if((--m_gameModeIndex) < 0)
			{
				if(m_currentState == eMMState.host || this.CachedHelper.GUEST_CONNECTION_MODE == eConnectionMode.Private)
				{
                    m_gameModeIndex = (int)eSnowboardGameMode.Halfpipe;
				}
				else
				{
				m_gameModeIndex = (int)eSnowboardGameMode.Any;
				}
			}
			
			SyncGameMode();
			if(m_gameModeIndex!= (int)eSnowboardGameMode.Any)
			{
				AllAvailableSelected = false;
                m_currentTrack = SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(0, CurrentGameMode, false).ID;
				SyncTrack();
			}			
			 if(m_gameModeIndex==(int)eSnowboardGameMode.Any)
			{
				AllAvailableSelected = true;
			}
		}
		
		/// <summary>
		/// The increment sits inside each condition, so it happens exactly once whichever branch
		/// runs. Host and private join cycle Freestyle to Halfpipe and back; a public join also
		/// passes through Any before wrapping to Freestyle.
		/// </summary>
		private void OnGameModeRight()
		{
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			
			if(m_currentState == eMMState.host || this.CachedHelper.GUEST_CONNECTION_MODE == eConnectionMode.Private)
			{
                if ((++m_gameModeIndex) > (int)eSnowboardGameMode.Halfpipe)
				{
					m_gameModeIndex = (int)eSnowboardGameMode.Freestyle;
				}
			}
			else if((++m_gameModeIndex) > (int)eSnowboardGameMode.Any)
			{
				m_gameModeIndex = (int)eSnowboardGameMode.Freestyle;
			}

			SyncGameMode();

            if (m_gameModeIndex != (int)eSnowboardGameMode.Any)
			{
				AllAvailableSelected = false;
                m_currentTrack = SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(0, CurrentGameMode, false).ID;
				SyncTrack();
			}
			if(m_gameModeIndex == (int)eSnowboardGameMode.Any)
			{
				AllAvailableSelected = true;
			}
		}
		
		/// <summary>
		/// Opens the name-entry popup prefilled with the current HOST_NAME. The entered text
		/// arrives in OnConfirmSaveProfile by method name.
		/// </summary>
		private void OnHostName()
		{
            PlaySoundById(UISound.CLICK_SOUND);
            PopUpController.GetInstance().TakeUserName(this.CachedHelper.HOST_NAME, this, "OnConfirmSaveProfile", null, false, false, "mm_text_friend_name_title", "mm_text_friend_name_desc");
		}

        /// <summary>
        /// The name is cleaned by Utils.ValidateName and uppercased before checking. A rejected
        /// name reopens the same popup with the old HOST_NAME, so only a valid name is ever stored
        /// in the label and the helper.
        /// </summary>
        private void OnConfirmSaveProfile(string name)
        {
            name = Utils.ValidateName(name).ToUpper();
            
            if (this.IsValidName(name))
			{
                m_nameText.Text = name.ToUpper();
                this.CachedHelper.HOST_NAME = name.ToUpper();
            }
            else
            {
                PopUpController.GetInstance().TakeUserName(this.CachedHelper.HOST_NAME, this, "OnConfirmSaveProfile", null, false, false, "mm_text_friend_name_title", "mm_text_friend_name_desc");
            }
        }

        /// <summary>
        /// False when the host-name check fails, the name is empty, or Utils.IsValidPlayerName
        /// rejects the trimmed uppercase form. OnContinue and OnConfirmSaveProfile both rely on it.
        /// </summary>
        private bool IsValidName(string name)
        {
            if (!this.IsValidHostName(name) || name.Equals(string.Empty) || !Utils.IsValidPlayerName(name.Trim().ToUpper()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rejects non-ASCII text and the placeholder label in several languages, plus the current
        /// localized placeholder. This stops the text SyncJoinMode shows when no name is set from
        /// being accepted as a name. The comparisons are exact and case-sensitive, which works
        /// because callers uppercase first.
        /// </summary>
        private bool IsValidHostName(string name)
        {
            if(!Utils.ContainsOnlyASCIICharacter(name))
            {
                return false;
            }
            string[] hostNames = { "FRIEND NAME", "NOM D'AMI", "FREUND-NAME", "NOMBRE DEL AMIGO", "NOME AMICO", "NOME DO AMIGO" };
            foreach (string hostName in hostNames)
            {
                if (name.Equals(hostName))
                {
                    return false;
                }
            }

            if(name.Equals(Language.Get("mm_text_friend_name_title")))
            {
                return false;
            }
            return true;
        }
		
		/// <summary>
		/// The same label goes into both panels, so switching panels never shows a stale mode.
		/// </summary>
		private void SyncGameMode()
		{
			m_hostGameModeText.Text = CurrentGameModeText;
            m_joinGameModeText.Text = CurrentGameModeText;
		}
		
		/// <summary>
		/// MM_MODE is written before SyncSessionType because the host branch reads it to decide
		/// whether the availability row shows. Online opens on join and local on host. An index
		/// other than 0 or 1 is stored but changes nothing else.
		/// </summary>
		private void SetConnectionType( int index)
		{
			m_connectionType = index;
			
			switch(index)
			{
			case 0:
				m_typeText.Text = Language.Get("mm_online_text_label");
				m_joinBtnTemp = m_joinBtn;
				m_joinBtn.gameObject.SetActive(true);
				SnowboardConst.MM_MODE = eMMType.Online;
				SyncSessionType( eMMState.join );
				break;
			case 1:
				m_typeText.Text	= Language.Get("mm_local_text_label");
				m_joinBtnTemp = m_joinBtn;
				m_joinBtn.gameObject.SetActive(true);
				SnowboardConst.MM_MODE = eMMType.Local;
				SyncSessionType( eMMState.host );
				break;
			}
		}
		
		private void SyncSessionType( eMMState type )
		{
			switch(type)
			{
				case eMMState.host:

                    // The host tip appears once per profile; the flag is set before the popup
                    // opens.
                    if (!currentProfile.HasShownHostModeTip)
                    {
                        currentProfile.HasShownHostModeTip = true;
                        PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get("popup_mm_tips_info_text"), Language.Get(EN_LANG.TIPS_TITLE), this);
                    }

                    // Hosting cannot use Any, so it becomes Freestyle. AllAvailableSelected is
                    // left unchanged so a later join can restore Any.
                    if (m_gameModeIndex == (int)eSnowboardGameMode.Any)
                    {
                        m_gameModeIndex = (int)eSnowboardGameMode.Freestyle;
                    }

                    m_hostBtn.SetToggleState("ON");
					m_joinBtnTemp.SetToggleState("OFF");

					m_hostBtn.gameObject.SendMessage("SetHover" ,SendMessageOptions.DontRequireReceiver);
					m_joinBtnTemp.gameObject.SendMessage("SetNormal" ,SendMessageOptions.DontRequireReceiver);
					
					m_joinGO.SetActive(false);
					m_hostGO.SetActive(true);

					// The state is set before SyncGameMode because CurrentGameMode reads it, and
					// index 3 reads as Freestyle for a host.
					m_currentState = eMMState.host;
					
					SyncGameMode();
					
					// The public or private availability row is only meaningful online, so local
					// hosting hides it.
					if(SnowboardConst.MM_MODE == eMMType.Online)
					{
						m_availGO.SetActive(true);
					}
					else
					{
						m_availGO.SetActive(false);
					}


                    // Entering host mode always resets the course to the first one of the current
                    // mode.
                    if (m_gameModeIndex != (int)eSnowboardGameMode.Any)
					{
                        m_currentTrack = SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(0, CurrentGameMode, false).ID;
                        SyncTrack();
					}

					
					break;
				case eMMState.join:
						
					// Restores Any if the player had it selected before switching to host.
					if(AllAvailableSelected)
					{
						m_gameModeIndex = (int)eSnowboardGameMode.Any;
					}
					
				    m_hostBtn.SetToggleState("OFF");
					m_joinBtnTemp.SetToggleState("ON");
					
					m_joinBtnTemp.gameObject.SendMessage("SetHover" ,SendMessageOptions.DontRequireReceiver);
					m_hostBtn.gameObject.SendMessage("SetNormal" ,SendMessageOptions.DontRequireReceiver);
					
					// Set before SyncJoinMode and SyncGameMode so the mode label reflects join
					// rules.
					m_currentState = eMMState.join;

					m_joinGO.SetActive(true);
					m_hostGO.SetActive(false);
					
					SyncJoinMode();
					SyncGameMode();
					
					break;
			}
		}

		/// <summary>
		/// Looked up by ID on every access, so a changed m_currentTrack takes effect immediately.
		/// </summary>
		private SnowboardLevelDefinition CurrentLevelDefinition
		{
            get { return SnowboardGameDatabase.Instance.GetLevelDefinition(m_currentTrack); }
		}
		
		/// <summary>
		/// Writes the course name and lock state, then shows the lock icon only for locked courses
		/// (Hide false shows it). Every preview under LEVEL_LIST is hidden, then the child named
		/// exactly like the level ID is shown; a missing child makes FindChild return null and
		/// throws.
		/// </summary>
		private void SyncTrack()
		{
			m_coureName.Text = CurrentLevelDefinition.MultiplayerName;
			m_isLocked = !CurrentLevelDefinition.IsUnlocked( currentProfile );

            //check if is unlocked
			if(m_isLocked)
			{
				m_lockIcon.SendMessage("Hide" , false , SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				m_lockIcon.SendMessage("Hide" , true , SendMessageOptions.DontRequireReceiver);
			}

			m_listGO.BroadcastMessage("Hide" , true , SendMessageOptions.DontRequireReceiver);
			GameObject target = m_listGO.transform.FindChild(CurrentLevelDefinition.ID).gameObject;
			target.SendMessage("Hide" , false , SendMessageOptions.DontRequireReceiver);
		}
		
		private void SyncJoinMode()
		{
            // The join tip appears once per profile and is marked shown before display.
            if (!currentProfile.HasShownJoinTip)
            {
                currentProfile.HasShownJoinTip = true;
                PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get("popup_mm_join_earntwiceexp_text"), Language.Get(EN_LANG.TIPS_TITLE), this);
            }

            // A private join hides the player count and mode pickers, because its mode is fixed to
            // Freestyle, and shows the friend-name row.
            if (this.CachedHelper.GUEST_CONNECTION_MODE == eConnectionMode.Private)
			{
                m_playerCountInfo.Hide(true);
                m_joinPrvate.SetActive(true);
                m_availType.Text = Language.Get("mm_private");
                m_joinPrvate.BroadcastMessage("SetNormal", SendMessageOptions.DontRequireReceiver);
                m_joinGameModeLeftArrow.SetActive(false);
                m_joinGameModeRightArrow.SetActive(false);
                m_joinGameModeText.gameObject.SetActive(false);
                m_joinGameModeLabel.SetActive(false);

                // A stored name that fails the player-name check, or is empty, is replaced by the
                // localized placeholder, and HOST_NAME is cleared. OnContinue then blocks until a
                // real name is entered.
                if (Utils.IsValidPlayerName(this.CachedHelper.HOST_NAME.ToUpper()) && this.CachedHelper.HOST_NAME != string.Empty)
                {
                    this.m_nameText.Text = this.CachedHelper.HOST_NAME.ToUpper();
                }
                else
                {
                    this.m_nameText.Text = Language.Get("mm_text_friend_name_title");
                    this.CachedHelper.HOST_NAME = string.Empty;
                }
			}
			else
			{
                m_playerCountInfo.Hide(false);
                m_availType.Text = Language.Get("mm_public");
                m_joinPrvate.SetActive(false);
                m_joinGameModeLeftArrow.SetActive(true);
                m_joinGameModeRightArrow.SetActive(true);
                m_joinGameModeText.gameObject.SetActive(true);
                m_joinGameModeLabel.SetActive(true);
			}
		}
		
		/// <summary>
		/// Only updates the availability label; the value itself is read when HostGame is called.
		/// </summary>
		private void SyncHostMode()
		{
            if (this.CachedHelper.HOST_CONNECTION_MODE == eConnectionMode.Private)
			{
                m_availText.Text = Language.Get("mm_host_private");
			}
			else
			{
                m_availText.Text = Language.Get("mm_host_public");
			}
			
		}
		
		/// <summary>
		/// Shows the online count only for a public join with a network interface, using singular
		/// text for exactly one user. It hides the count in every other state but keeps
		/// rescheduling itself every 2 s.
		/// </summary>
		private void UpdatePlayerInfo()
		{
			if(m_currentState == eMMState.join && this.CachedHelper.GUEST_CONNECTION_MODE == eConnectionMode.Public)
			{
                if (RR_GameplayFramework.RRWorldInfo.Instance.HasNetworkInterface)
				{
                    if (RR_GameplayFramework.RRWorldInfo.Instance.MultiplayerInterface.UserCount() > 0)
					{
						m_playerCountInfo.Hide(false);

						if(RR_GameplayFramework.RRWorldInfo.Instance.MultiplayerInterface.UserCount() == 1)
						{
							m_playerCountInfo.Text = string.Format( Language.Get("mm_player_online_single") , RR_GameplayFramework.RRWorldInfo.Instance.MultiplayerInterface.UserCount() );	
						}
						else
						{
						m_playerCountInfo.Text = string.Format( Language.Get("mm_player_online") , RR_GameplayFramework.RRWorldInfo.Instance.MultiplayerInterface.UserCount() );
						}
					}
					else
					{
						m_playerCountInfo.Hide(true);
					}
				}
			}
			else
			{
				m_playerCountInfo.Hide(true);
			}
			
			Invoke("UpdatePlayerInfo" , 2.0f );
		}
		
		/// <summary>
		/// Fires 20 s after a connect attempt unless OnMMReadyToLoad cancels it. It logs a timeout
		/// event with the panel and its privacy mode, closes the waiting popup and stops the
		/// countdown. It then asks the user to retry through InitiateDelayedConnection or give up
		/// through ForceClose.
		/// </summary>
		private void TryAgainPopup()
		{
            System.Collections.Generic.Dictionary<string, string> analyticsParams = new System.Collections.Generic.Dictionary<string, string>();
            analyticsParams.Add("ConnectionMode", m_currentState.ToString());

            if (m_currentState == eMMState.host)
            {
                analyticsParams.Add("ConnectionType", this.CachedHelper.HOST_CONNECTION_MODE.ToString());
            }
            else if (m_currentState == eMMState.join)
            {
                analyticsParams.Add("ConnectionType", this.CachedHelper.GUEST_CONNECTION_MODE.ToString());
            }
            RRPlugin.RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Multiplayer_WaitTimeout.ToString(), analyticsParams);

			PopUpController.GetInstance().HidePopup();
			
			CancelInvoke("OnPopupTextUpdate");
			
			//connection error
			PopUpController.GetInstance().ShowLargeYesNoPopup(Language.Get("popup_unable_to_connect_text") , Language.Get("mm_connection") , this , "InitiateDelayedConnection" , "ForceClose" , false , 0);		
		}
		
		/// <summary>
		/// Disconnects only in the normal path and only if an interface exists; the workaround path
		/// never connected.
		/// </summary>
		private void ForceClose()
		{
			//DE19361 - [Android][NVIDIA][Online] Only "Player 0" shows after attempting to join Online game using Facebook ID or Screen Name			
			if (!m_useAmazonCrapySettings && RR_GameplayFramework.RRWorldInfo.Instance.HasNetworkInterface)
			{
			RR_GameplayFramework.RRWorldInfo.Instance.MultiplayerInterface.Disconnect();
			}
		}
		
		/// <summary>
		/// Drops the previous attempt before retrying. StartDelayedConnect then rebuilds the
		/// pending game and, for joins, draws a new random course.
		/// </summary>
		private void InitiateDelayedConnection()
		{
			if(m_useAmazonCrapySettings) //DE19361 - [Android][NVIDIA][Online] Only "Player 0" shows after attempting to join Online game using Facebook ID or Screen Name
			{
				Invoke("CrapyWorkAround",0.2f);
			}
			else
			{
                if (RR_GameplayFramework.RRWorldInfo.Instance.HasNetworkInterface)
                {
                RR_GameplayFramework.RRWorldInfo.Instance.MultiplayerInterface.Disconnect();
                }
				
				Invoke("StartDelayedConnect",0.2f);
			}
		}

		
		#region input handling
		

		/// <summary>
		/// Binds controller input and the static multiplayer events. They must stay paired with
		/// OnDisableImpl, because a static event that is never unsubscribed keeps calling this
		/// object after it is gone.
		/// </summary>
		protected override void OnEnableImpl()
		{
			EldaDor.LegacyInput.RRInput_Old.Instance.BindNavigateEvent(new RRControllerBase.RRControllerNavEvent(this.OnChangeNavigation));
			EldaDor.LegacyInput.RRInput_Old.Instance.BindOkEvent(new RRControllerBase.RRControllerEvent(this.OnItemSelect));
			EldaDor.LegacyInput.RRInput_Old.Instance.BindUpdateEvent(new RRControllerBase.RRControllerBaiscEvent(this.OnXperiaUpdate));
			EldaDor.LegacyInput.RRInput_Old.Instance.BindCancelEvent( new RRControllerBase.RRControllerEvent( this.OnControllerBack ) );
			EldaDor.LegacyInput.RRInput_Old.Instance.BindDeviceBackEvent(new RRControllerBase.RRControllerEvent(this.OnControllerBack));
		
			RRMultiplayerInterface.mmReadyToLoadEvent += OnMMReadyToLoad;
			RRMultiplayerInterface.EventNetworkConnected += onConnected;
			RRMultiplayerInterface.EventNetworkDisconnected += onDisconnected;
			RRMultiplayerInterface.EventLoadingMultiplayerLevel += onLevelLoad;
		}
		
		protected override void OnDisableImpl()
		{
            // During application quit the input unbinding is skipped, but the static events are
            // still removed. Fresh delegate instances can unbind because C# delegate equality
            // compares target and method.
            if (!RRWorldInfo.ApplicationQuitting)
            {
                EldaDor.LegacyInput.RRInput_Old.Instance.UnbindNavigateEvent(new RRControllerBase.RRControllerNavEvent(this.OnChangeNavigation));
                EldaDor.LegacyInput.RRInput_Old.Instance.UnbindOkEvent(new RRControllerBase.RRControllerEvent(this.OnItemSelect));
                EldaDor.LegacyInput.RRInput_Old.Instance.UnbindUpdateEvent(new RRControllerBase.RRControllerBaiscEvent(this.OnXperiaUpdate));
                EldaDor.LegacyInput.RRInput_Old.Instance.UnbindCancelEvent(new RRControllerBase.RRControllerEvent(this.OnControllerBack));
                EldaDor.LegacyInput.RRInput_Old.Instance.UnbindDeviceBackEvent(new RRControllerBase.RRControllerEvent(this.OnControllerBack));
            }

			RR_GameplayFramework.RRMultiplayerInterface.mmReadyToLoadEvent -= OnMMReadyToLoad;
			RR_GameplayFramework.RRMultiplayerInterface.EventNetworkConnected -= onConnected;
			RR_GameplayFramework.RRMultiplayerInterface.EventNetworkDisconnected -= onDisconnected;
			RR_GameplayFramework.RRMultiplayerInterface.EventLoadingMultiplayerLevel -= onLevelLoad;

		}
		
		/// <summary>
		/// Cancels the countdown and timeout so the retry prompt never appears after success. It
		/// then logs a success event and counts the session toward TotalSessionsBeforeIAP for
		/// profiles without the first bundle.
		/// </summary>
		protected override void OnMMReadyToLoad(string aLevel, RR_GameplayFramework.eNetworkMode netMode)
		{
			base.OnMMReadyToLoad(aLevel, netMode);
			
			CancelInvoke("OnPopupTextUpdate");
			CancelInvoke("TryAgainPopup");

            System.Collections.Generic.Dictionary<string, string> analyticsParams = new System.Collections.Generic.Dictionary<string, string>();
            analyticsParams.Add("CharacterUsed", currentProfile.GetCurrentCharacterID());
            // The outfit is indexed by the character's saved outfitIndex, which must be within
            // that character's Outfits.
            analyticsParams.Add("OutfitUsed", SnowboardGameDatabase.Instance.GetCharacterDefinition(currentProfile.GetCurrentCharacterID()).Outfits[currentProfile.GetCharacterProgress(currentProfile.GetCurrentCharacterID()).outfitIndex].ToString());
            analyticsParams.Add("BoardUsed", currentProfile.GetCurrentBoardID());
            analyticsParams.Add("ConnectionMode", m_currentState.ToString());
            if (m_currentState == eMMState.host)
            {
                analyticsParams.Add("ConnectionType", this.CachedHelper.HOST_CONNECTION_MODE.ToString());
            }
            else if (m_currentState == eMMState.join)
            {
                analyticsParams.Add("ConnectionType", this.CachedHelper.GUEST_CONNECTION_MODE.ToString());
            }
            RRPlugin.RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Multiplayer_ConnectionSuccessful.ToString(), analyticsParams);

            if (!currentProfile.HasPurchasedFirstBundle)
            {
                currentProfile.TotalSessionsBeforeIAP++;
            }
		}
		
		private void onConnected()
		{
			UnityEngine.Debug.Log("onConnected");

		}
		
		/// <summary>
		/// Same reset as OnBack: no pending game, no remote players, NetMode back to Server.
		/// </summary>
		private void onDisconnected()
		{
			UnityEngine.Debug.Log("onDisconnected");

            RRWorldInfo.Instance.SetPendingGame(null);
            RRWorldInfo.Instance.RemoveRemotePlayers();
            RRWorldInfo.Instance.NetMode = RR_GameplayFramework.eNetworkMode.Server;
		}

		/// <summary>
		/// Closes any popup and locks input so nothing on this screen reacts while the level loads.
		/// </summary>
		private void onLevelLoad( )
		{
            PopUpController.GetInstance().HidePopup();
            UIManager.instance.LockInput();
		}

		/// <summary>
		/// Events flagged isDirty are ignored; otherwise it behaves exactly like the Back button.
		/// </summary>
		private void OnControllerBack( ref eInputEvent evt )
		{
			if (!evt.isDirty)
			{
				OnBack( );
			}
		}

		/// <summary>
		/// Calls the focused button's handler by name with SendMessage, so the CallBack string must
		/// name a method on this GameObject.
		/// </summary>
		private void OnItemSelect( ref eInputEvent evt )
		{
			if (!evt.isDirty)
			{
                if (CanUseCaurrentNav && CanBeActiveNav())
				{
					this.SendMessage(currentNav.CallBack );
				}
			}
		}
		

		/// <summary>
		/// Moves focus to the neighbour in the given direction. Plain buttons are highlighted and
		/// unhighlighted, while toggles get no highlight and are selected as soon as focus lands on
		/// them. Moving onto Host or Join therefore switches panels without a confirm press.
		/// </summary>
		private void OnChangeNavigation( RRInput_Old.eInputNavigation direction, ref eInputEvent evt )
		{
            if (CanUseCaurrentNav && CanBeActiveNav() && navButtonList.Count > 0)
            {
                UIButtonNavigation newCur = GetNavigationObject(currentNav.owner, direction);

                if (newCur != null)
                {
                    UIStateToggleBtn currentStateToggleBtn = currentNav.owner.GetComponent<UIStateToggleBtn>();

                    if (currentStateToggleBtn)
                    {
                        //dont highlight toggle btns, they will be toggled
                    }
                    else
                    {
                        //turn off the highlight of the current btn
                        SetUIControlState(currentNav.owner, false);
                    }


                    //move to the next button
                    currentNav = newCur;

                    //if it's a toggle button, call the OnItemSelect
                    UIStateToggleBtn newStateToggleBtn = currentNav.owner.GetComponent<UIStateToggleBtn>();

                    if (newStateToggleBtn)
                    {
                        //If it's a toggle button, toggle the state
                        if (newStateToggleBtn)
                        {
                            OnItemSelect(ref evt);
                        }
                    }
                    else
                    {
                        //turn on the highlight of the current btn
                        SetUIControlState(currentNav.owner, true);
                    }
                }
                else
                {
                    // No neighbour is registered in that direction, so focus stays put and only a
                    // log line is written.
                    MonoBehaviour.print("OnChangeNavigation -> " + direction + " no Nav!");
                }


            }
		}
		
		#endregion
	}
}

/*
 * Runs the options screen, which holds three pages in one prefab: game settings, profile and
 * languages. Tab toggles switch between the pages, and a hand-built gamepad navigation graph
 * covers every control. Start looks up the prefab's children, wires each button to a callback
 * given by method name, registers the navigation neighbours, and then shows the page held in the
 * static currentState. Because that field survives a scene reload, a language switch that reloads
 * this scene comes back on the language page. Setting arrows write straight into the player
 * profile. Achievement EXP gains are counted up on screen frame by frame in Update, and
 * OnEnableImpl/OnDisableImpl attach and detach the plugin, popup and input handlers as a mirrored
 * pair.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using RR_GameplayFramework;
using EldaDor.LegacyInput;
using EldaDor.UI;
using RRPlugin;

namespace EldaDor.UI
{
    /// <summary>
    /// Members used here but not declared here, such as prefabGO, prefabName, currentNav,
    /// navButtonList, AddNavButton, LoadLevelByName and PlaySoundById, come from the UIController
    /// base class. Buttons reach this class by the method name set in methodToInvoke, or through
    /// SendMessage with a navigation callback name. That is why many handlers look unreferenced in
    /// this file.
    /// </summary>
    public class OptionMenuHandler : UIController
    {
        /// <summary>
        /// The order of these values matters only for the cast to int. NotDefined is written when
        /// leaving the menu, and Start treats it like any unknown value: it falls into the default
        /// branch and opens the game settings page.
        /// </summary>
        private enum OptionMenuState
        {
            GameSettings = 0,
            ProfileSettings,
            LangPage,
			NotDefined,
        }

		/// <summary>
		/// Static, so it outlives this component and the scene. Start reads it to reopen the last
		/// page. After a language switch reloads the scene it still says LangPage, so the reloaded
		/// menu lands on the language list again.
		/// </summary>
		private static OptionMenuState currentState = OptionMenuState.GameSettings;
		
		/// <summary>
		/// Fetched once in Start. Every Set* helper below writes into this object as soon as an
		/// arrow is pressed, so the profile always holds the value the screen shows.
		/// </summary>
		private SnowboardPlayerProfile currentProfile;

        private GameObject buttonsGO;
        private GameObject langGO;
        private GameObject gameOptionsGO;
        private GameObject profilesGO;
        private GameObject userProfileGO;

        private UIButton backBTN;
        private UIButton continueBTN;
       
        private UIStateToggleBtn gameSettingsBTN;
        private UIStateToggleBtn profileSettingsBTN;
        private UIStateToggleBtn creditSettingsBTN;
        private UIStateToggleBtn langSettingsBTN;
        private UIStateToggleBtn partnersSettingsBTN;


        /// <summary>
        /// True until the game settings page has been shown once. While true, ShowGameSettings
        /// fills the rows from the profile and slides both columns in. Afterwards it only resyncs
        /// through SyncGameSettings. Start clears it early when the menu opens on the language
        /// page.
        /// </summary>
        private bool isFirstViewing = true;
        /// <summary>
        /// Together with simulationTime: a slide moves a column 20 units to the side, or in from
        /// there, over 0.35 seconds. GameSettingSlideOut and ProfileSlideOut reuse both values, and
        /// their delayed Invoke of the next page waits the same 0.35 seconds.
        /// </summary>
        private float xOffSet = 20f;
        private float simulationTime = 0.35f;
        private UIButton buyPtsBTN;

        private UIStateToggleBtn[] slotList = new UIStateToggleBtn[5];

        private UIStateToggleBtn stateBtn;
        private UIToggleExtension toggleBtn;

        private GameObject settingsLeftGO;
        private GameObject settingsRightGO;

        private SpriteText m_emailId;
        private UIButtonExtention m_facebookExt;
        private UIButtonExtention m_twitterExt;
		
		private GameObject profileLeftGO;
        private GameObject profileRightGO;

        /// <summary>
        /// Holds the address between TryOpenURL and OnOpenURL. The popup calls back by method name
        /// with no argument, so the URL has to be parked in a field until the player confirms.
        /// </summary>
        private string urlToOpen = string.Empty;
        
        /// <summary>
        /// A snapshot of the profile's game settings, taken by SyncGameSettings.
        /// OnCancelGameSettings feeds it back through the Set* helpers, which rewrites both the row
        /// texts and the profile.
        /// </summary>
        public SteeringSystem oldSteeringSystem;
        public SensitivityLevel oldSensitivityLevel;
        public ToggleValue oldVideoRecording;
        public AudioLevel oldMusicLevel;
        public AudioLevel oldSfxLevel;
        public ToggleValue oldLeaderboardState;
        public ToggleValue oldAutoSubmitScore;

        private GameObject titleGO;
        private SpriteText titleText;

        private SpriteText expSubTextExt;
        private SpriteText expText;

        /// <summary>
        /// Filled by SetDefaultPos after the config methods have found the objects. Slides move
        /// these objects away from and back to these stored positions, so they must be captured
        /// before the first slide starts.
        /// </summary>
        private Vector3 continueBTNdefaultPos = new Vector3();
        private Vector3 titleGOdefaultPos = new Vector3();
        private Vector3 settingsRightGOdefaultPos = new Vector3();
        private Vector3 settingsLeftGOdefaultPos = new Vector3();

        /// <summary>
        /// The tab object last chosen by tap or gamepad. OnGamePadClose compares the current
        /// navigation owner against it, so the active tab can be forced back to ON when the gamepad
        /// focus closes.
        /// </summary>
        private GameObject m_selectedTab;
        private bool hasRestoredPurchases = false;
		
		/// <summary>
		/// Set by OnPopupOpen and cleared by OnPopupDone and by a successful rename. While it is
		/// set, controller back is ignored and OnGamePadOpen skips the base behaviour, so input
		/// meant for a popup does not drive the menu underneath.
		/// </summary>
		private bool m_localPopupOpend;
		
		/// <summary>
		/// The navigation entry that had focus when a popup opened. OnPopupDone moves focus back to
		/// its owner, or searches for a new target with FindNextNav if none was stored.
		/// </summary>
		private UIButtonNavigation m_lastNav;

        public override void Awake()
        {
            // Marks the game as being in a UI state as soon as the component wakes, before the
            // base class sets anything up.
            SnowboardConst.GAME_STATE = GameState.UI;

            prefabName = "OPTION_MENU_";
            // The TV platforms use their own prefab variant. The name is assigned before
            // base.Awake, so any use of prefabName during the base wake sees the final choice.
            if (RREtcetera.IsAmazonFireTV() || RREtcetera.IsGoogleTV())
            {
                prefabName = "OPTION_MENU_FIRE_TV_";
            }

            base.Awake();
        }

        /// <summary>
        /// State for the EXP counting effect in Update. amountToRoll is what is still left to count
        /// down, incrementEXP is the step taken each frame, currentEXP is how much has been added
        /// to the display so far, and isCalculatingEXP switches the loop on.
        /// </summary>
        private float amountToRoll = 0.0f;
        private float incrementEXP = 0.0f;
        private float currentEXP = 0.0f;
        private bool isCalculatingEXP = false;
        /// <summary>
        /// The amount of the latest EXP gain, kept in a SecuredInt and read through Data.
        /// UpdateCashGain overwrites it, HideCashGain and Update read it, and it is not summed
        /// across gains.
        /// </summary>
        private SecuredInt m_cashGainAmount = new SecuredInt();

        public override void Start()
        {
            base.Start();

            // The cast with as gives null if the saved profile is some other type. Every method
            // below dereferences currentProfile without a check.
            currentProfile = RRWorldInfo.Instance.GetMainPlayer().SavedProfile as SnowboardPlayerProfile;

            // These page and container lookups must come first. Every Config* call that follows
            // searches inside them, and ConfigSharedBTN also reaches into profileLeftGO and
            // langGO.
            buttonsGO = Utils.FindChildByName(prefabGO, "BUTTONS");
            langGO = Utils.FindChildByName(prefabGO, "LANGUAGES"); 
            gameOptionsGO = Utils.FindChildByName(prefabGO, "SETTINGS");
            profilesGO = Utils.FindChildByName(prefabGO, "PROFILES");
            userProfileGO = Utils.FindChildByName(prefabGO, "PROFILE_INFO");

            profileLeftGO = Utils.FindChildByName(profilesGO, "LEFT_SIDE");
            profileRightGO = Utils.FindChildByName(profilesGO, "RIGHT_SIDE");

            // Order matters. ConfigCommon sets titleText for the Show* methods, ConfigSharedBTN
            // creates the tab buttons used below, and ConfigGameSettings finds
            // settingsLeftGO/settingsRightGO. SetDefaultPos reads those columns, continueBTN and
            // titleGO, so it has to run after them.
            ConfigCommon();

            ConfigUserInfo();

            ConfigSharedBTN();

            ConfigProfile();

            ConfigGameSettings();

            SetDefaultPos();     
			
			ConfigLanguage();

			// Restores the page from the static state. Each branch sets the three tab toggles so
			// that only the page being shown is ON, and then shows that page directly, without the
			// sound and checks in SyncSettingsBTN.
			if (currentState == OptionMenuState.LangPage)
			{
				// Opening on the language page skips the game settings intro. Any later visit to
				// that tab then resyncs from the profile through SyncGameSettings instead of
				// sliding in.
				isFirstViewing = false;
				
				langSettingsBTN.SetToggleState("ON"); 
                profileSettingsBTN.SetToggleState("OFF");
                gameSettingsBTN.SetToggleState("OFF");
				ShowLangSettings();
            }
            else if (currentState == OptionMenuState.ProfileSettings)
            {              
                langSettingsBTN.SetToggleState("OFF");
                profileSettingsBTN.SetToggleState("ON");
                gameSettingsBTN.SetToggleState("OFF");
				ShowProfileSettings();
            }
            else
            {
                langSettingsBTN.SetToggleState("OFF");
                profileSettingsBTN.SetToggleState("OFF");
                gameSettingsBTN.SetToggleState("ON");
                ShowGameSettings();            
                // Also turns NotDefined, written by OnBack, back into GameSettings, so
                // SyncSettingsBTN compares against a real page from now on.
                currentState = OptionMenuState.GameSettings;
            }

            if (RRInput_Old.AnyActiveController())
            {
                // With a controller attached, the first focus target is searched for 0.3 seconds
                // after Start, not straight away.
                Invoke("FindNextNav", 0.3f);
            }
        }

        protected override void OnEnableImpl()
        {
            // Every subscription here has a matching removal in OnDisableImpl. A static event that
            // kept a handler after this component is gone would still call into the destroyed
            // menu. Any new subscription needs its pair added there too.
            RRPlugin.RRIAP.OnProductRestoredEvent += onIAPRestored;
            RRPlugin.RRIAP.OnProductRestoreFailedEvent += onIAPRestorFailed;
            SnowboardPluginHandler.productPurchasedDone += productPurchased;

            RRPlugin.RRTwitter.OnLoginSucceededEvent += twitterLogin;
            RRPlugin.RRFacebook.OnFacebookLoginSuccessfulEvent += facebookLogin;

            RRInput_Old.Instance.BindNavigateEvent(OnChangeNavigation);
            RRInput_Old.Instance.BindOkEvent(OnItemSelect);
            RRInput_Old.Instance.BindUpdateEvent(OnXperiaUpdate);
            RRInput_Old.Instance.BindCancelEvent(OnControllerBack);
            // Both the cancel button and the device back key go to OnControllerBack, so they
            // behave the same way.
            RRInput_Old.Instance.BindDeviceBackEvent(OnControllerBack);

            PopUpController.onPopupOpen += OnPopupOpen;
            PopUpController.onPopupDone += OnPopupDone;

            TrickListHandler.onTrickListOpen += OnPopupOpen;
            TrickListHandler.onTrickListDone += OnPopupDone;

            TutorialHandler.onTutorialDone += OnPopupDone;
            TutorialHandler.onTutorialOpen += OnPopupOpen;

            // The debug cheat exists only while this menu is enabled, and it is removed by name in
            // OnDisableImpl.
            SnowboardCheat.AddCheat("Show Internet Error Popup", ShowInternetErrorPopup);
            
            // Listen for achievement unlocks for updating EXP.
            SnowboardAchievementUnlockProgress.OnAchievementUnlocked += AchievementUnlocked;
        }

        protected override void OnDisableImpl()
        {
            RRPlugin.RRIAP.OnProductRestoredEvent -= onIAPRestored;
            RRPlugin.RRIAP.OnProductRestoreFailedEvent -= onIAPRestorFailed;
            SnowboardPluginHandler.productPurchasedDone -= productPurchased;

            SnowboardCheat.RemoveCheat("Show Internet Error Popup");

            // The input handlers are unbound only when the application is not quitting. All the
            // other removals run in both cases.
            if (!RRWorldInfo.ApplicationQuitting)
            {
                RRInput_Old.Instance.UnbindNavigateEvent(OnChangeNavigation);
                RRInput_Old.Instance.UnbindOkEvent(OnItemSelect);
                RRInput_Old.Instance.UnbindUpdateEvent(OnXperiaUpdate);
                RRInput_Old.Instance.UnbindCancelEvent(OnControllerBack);
                RRInput_Old.Instance.UnbindDeviceBackEvent(OnControllerBack);
            }

            PopUpController.onPopupOpen -= OnPopupOpen;
            PopUpController.onPopupDone -= OnPopupDone;

            TrickListHandler.onTrickListOpen -= OnPopupOpen;
            TrickListHandler.onTrickListDone -= OnPopupDone;
            TutorialHandler.onTutorialDone -= OnPopupDone;
            TutorialHandler.onTutorialOpen -= OnPopupOpen;

            RRPlugin.RRTwitter.OnLoginSucceededEvent -= twitterLogin;
            RRPlugin.RRFacebook.OnFacebookLoginSuccessfulEvent -= facebookLogin;

            SnowboardAchievementUnlockProgress.OnAchievementUnlocked -= AchievementUnlocked;
        }

        private void ConfigCommon()
        {
            titleGO = Utils.FindChildByName(prefabGO, "TITLE_TEXT");
            // titleText is the single header that every Show* page method rewrites with its
            // localised title.
            titleText = titleGO.GetComponent<SpriteText>();
        }


        private void ConfigUserInfo()
        {
            SpriteText tmpSpriteText;
            GameObject textGO = null;
            GameObject textGO2 = null;

            textGO = Utils.FindChildByName(userProfileGO, "NAME");
            textGO2 = Utils.FindChildByName(userProfileGO, "PTS");

            // expText is kept in a field because Update rewrites it every frame while an EXP gain
            // is being counted up.
            expText = textGO2.GetComponent<SpriteText>();

            GameObject expSubGO = Utils.FindChildByName(userProfileGO, "EXP");
            expSubTextExt = expSubGO.GetComponent<SpriteText>();
            // The "+N" gain label starts hidden. UpdateCashGain shows it, and it is hidden again
            // when the count-up ends.
            expSubTextExt.SendMessage("Hide", true);

            tmpSpriteText = textGO.GetComponent<SpriteText>();
            tmpSpriteText.Text = string.Format(Language.Get("profile_name_text"), currentProfile.GetPlayerName());

            tmpSpriteText = textGO2.GetComponent<SpriteText>();
            // Formats EXP with the N0 pattern in the current language's culture. For 12345 an
            // English culture gives "12,345", and a culture that groups with a period or a space
            // uses that character instead.
            tmpSpriteText.Text = string.Format(Language.Get("profile_exp_text"),
                currentProfile.profileEXP.ToString("N0", Language.GetCultureForCurrentLanguage()));
        }

        /// <summary>
        /// Called with the new name. It refreshes the header straight away, and the profile detail
        /// panel only when that tab is the visible one.
        /// </summary>
        protected override void ChangeNameText(string nameText)
        {
            GameObject textGO = null;
            SpriteText tmpSpriteText = null;

            textGO = Utils.FindChildByName(userProfileGO, "NAME");

            tmpSpriteText = textGO.GetComponent<SpriteText>();
            tmpSpriteText.Text = string.Format(Language.Get("profile_name_text"), nameText);
            if (currentState == OptionMenuState.ProfileSettings)
            {
                DisplayProfileDetail();
            }
        }

        /// <summary>
        /// The header is rebuilt from profileEXP, which already includes the gain, while exp is
        /// used only for the amount in the confirmation popup.
        /// </summary>
        protected override void UpdateProfileExpInfo(int exp)
        {
            GameObject textGO = null;

            textGO = Utils.FindChildByName(userProfileGO, "PTS");
            expText = textGO.GetComponent<SpriteText>();
            expText.Text = string.Format(Language.Get("profile_exp_text"),
                currentProfile.profileEXP.ToString("N0", Language.GetCultureForCurrentLanguage()));

            PopUpController.GetInstance().ShowSmallInfoPopup
            (
                string.Format(Language.Get("popup_experience_points_text"), exp.ToString("N0", Language.GetCultureForCurrentLanguage())),
                Language.Get(EN_LANG.SUCCESSFUL_TEXT),
                this,
                string.Empty,
                false
            );
        }

        private void ConfigSharedBTN()
        {
            GameObject tmpBTN = null;

            // The BTN_BACK object is stored as continueBTN and calls OnBack. continueGO keeps the
            // object for the navigation wiring at the end of this method.
            tmpBTN = Utils.FindChildByName(buttonsGO, "BTN_BACK");
            continueBTN = tmpBTN.GetComponent<UIButton>();
            continueBTN.scriptWithMethodToInvoke = this;
            continueBTN.methodToInvoke = "OnBack";
            continueBTN.touchScaleFactor = SnowboardConst.BACK_CONTINUE_BUTTON_SCALE;
			GameObject continueGO = tmpBTN;
			

            tmpBTN = Utils.FindChildByName(buttonsGO, "LANGUAGES_BTN");
            langSettingsBTN = tmpBTN.GetComponent<UIStateToggleBtn>();
            langSettingsBTN.scriptWithMethodToInvoke = this;
			langSettingsBTN.methodToInvoke = "OnLanguageSelection";


            tmpBTN = Utils.FindChildByName(buttonsGO, "SETTINGS_BTN");
            gameSettingsBTN = tmpBTN.GetComponent<UIStateToggleBtn>();
            gameSettingsBTN.scriptWithMethodToInvoke = this;
            gameSettingsBTN.methodToInvoke = "OnGameSettings";

            tmpBTN = Utils.FindChildByName(buttonsGO, "PROFILES_BTN");
            profileSettingsBTN = tmpBTN.GetComponent<UIStateToggleBtn>();
            profileSettingsBTN.scriptWithMethodToInvoke = this;
            profileSettingsBTN.methodToInvoke = "OnProfileSetting";

            tmpBTN = Utils.FindChildByName(buttonsGO, "BTN_BUY_PTS");
            buyPtsBTN = tmpBTN.GetComponent<UIButton>(); 
            buyPtsBTN.scriptWithMethodToInvoke = this;
            buyPtsBTN.methodToInvoke = "OnBuyPts";
            // Doubles the touch area of the buy-points button in x and y and leaves z unchanged.
            buyPtsBTN.touchScaleFactor = new Vector3(2.0f, 2.0f, 1.0f);
			GameObject ptsGO = tmpBTN;
			
			GameObject tmpGO;

            // These lookups from the profile, language and settings pages exist only so the back,
            // buy and tab buttons can list them as neighbours, and focus can jump from the shared
            // row into whichever page is visible.
            GameObject fbGO = profileLeftGO.transform.FindChild("BTN_FB").gameObject;

            GameObject zhGO = langGO.transform.FindChild("ZH").gameObject;

            GameObject frGO = langGO.transform.FindChild("FR").gameObject;

            GameObject jaGO = langGO.transform.FindChild("JA").gameObject;

            
            tmpGO = Utils.FindChildByName(gameOptionsGO, "MUSIC_FX");
            GameObject rightMusicGO = tmpGO.transform.Find("RIGHT").gameObject;

            tmpGO = Utils.FindChildByName(gameOptionsGO, "LB_AUTO_SUBMIT");
            GameObject rightLBSubmit = tmpGO.transform.Find("RIGHT").gameObject;
 
            GameObject restoreGO = Utils.FindChildByName(profilesGO, "BTN_RESTORE");
			
			GameObject resetGO = Utils.FindChildByName(profilesGO, "BTN_RESET");
			
			
			GameObject mailGO = Utils.FindChildByName(profilesGO, "BTN_MAIL");
			
			GameObject twitterGO = Utils.FindChildByName(profilesGO, "BTN_TWITTER");
			
            GameObject howToPlayGO = Utils.FindChildByName(gameOptionsGO, "BTN_HOW_TO_PLAY");
            GameObject termsGO = Utils.FindChildByName(gameOptionsGO, "BTN_TERMS");

            // Each list mixes targets from all three pages, such as the terms and how-to-play
            // buttons, the social and mail buttons, and the ZH and JA language buttons. Only one
            // page is active at a time, so one entry can serve whichever page is up. The final
            // string is the callback that OnItemSelect sends when this entry is activated.
            AddNavButton(continueGO, null, new GameObject[] { ptsGO },
                new GameObject[] { termsGO, howToPlayGO, fbGO, twitterGO, zhGO, mailGO }, null, "OnBack");
            AddNavButton(buyPtsBTN.gameObject, new GameObject[] { continueGO }, null, new GameObject[] { rightLBSubmit, restoreGO, resetGO, jaGO }, null, "OnBuyPts");
            AddNavButton(gameSettingsBTN.gameObject, null, new GameObject[] { profileSettingsBTN.gameObject }, null, new GameObject[] { rightMusicGO }, "OnGameSettings");
            AddNavButton(profileSettingsBTN.gameObject, new GameObject[] { gameSettingsBTN.gameObject }, new GameObject[] { langSettingsBTN.gameObject }, null, new GameObject[] { restoreGO, resetGO }, "OnProfileSetting");
            AddNavButton(langSettingsBTN.gameObject, new GameObject[] { profileSettingsBTN.gameObject }, null, null, new GameObject[] { frGO }, "OnLanguageSelection");
        }

        private void ConfigProfile()
        {
            UIButton tmpBTN = null;
            SpriteText tmpSpriteText = null;
            GameObject tmpBTNGO = null;
            
            //FB

            tmpBTNGO = profileLeftGO.transform.FindChild("BTN_FB").gameObject;
            tmpBTN = tmpBTNGO.GetComponent<UIButton>();
            tmpBTN.scriptWithMethodToInvoke = this;
            tmpBTN.methodToInvoke = "OnFaceBook";
            m_facebookExt = tmpBTNGO.GetComponent<UIButtonExtention>();
			
			GameObject fbGO = tmpBTNGO;
			
            // With the service turned off, the button is hidden and fbGO becomes null. The
            // navigation calls below then receive null for this button.
            if(!PluginDatabase.Instance.FacebookEnabled )
            {
                tmpBTNGO.SetActive(false);
				fbGO = null;
                m_facebookExt.gameObject.SetActive(false);
            }

            // An existing session changes the label to the disconnect text. Otherwise the prefab's
            // own label stays.
            if ( RRPlugins.GetInstance().Facebook.IsSessionValid())
            {
                m_facebookExt.SetTextByForce(Language.Get("game_options_profile_disconnect"));
            }

            // On GoogleTV the button is hidden and left out of navigation whatever the plugin
            // settings say.
            if (RREtcetera.IsGoogleTV())
            {
                fbGO = null;
                tmpBTNGO.SetActive(false);
            }
            
            m_emailId = profileLeftGO.transform.Find("PLAYER_EMAIL").GetComponent<SpriteText>();

            // With no email saved, the prompt text is shown with newline wrapping so it can span
            // lines. A saved email is shown in upper case and cut at the end to fit.
            if ( string.IsNullOrEmpty( currentProfile.GetPlayerEmail()))
            {
                m_emailId.GetComponent<RRTextController>().m_wrapMode = RRTextController.eWrapMode.newline;
                m_emailId.Text = Language.Get("profile_enter_email_text");

            }
            else
            {
                m_emailId.GetComponent<RRTextController>().m_wrapMode = RRTextController.eWrapMode.cutend;
                m_emailId.Text = currentProfile.GetPlayerEmail().ToUpper();
            }

            tmpBTNGO = profileLeftGO.transform.FindChild("BTN_MAIL").gameObject;
            tmpBTN = tmpBTNGO.GetComponent<UIButton>();
            tmpBTN.scriptWithMethodToInvoke = this;
            tmpBTN.methodToInvoke = "OnEmail";
            GameObject mailGO = tmpBTNGO; 
			
            //Twitter
			
            tmpBTNGO = profileLeftGO.transform.FindChild("BTN_TWITTER").gameObject;
            tmpBTN = tmpBTNGO.GetComponent<UIButton>();
            tmpBTN.scriptWithMethodToInvoke = this;
            tmpBTN.methodToInvoke = "OnTwitter";
            m_twitterExt = tmpBTNGO.GetComponent<UIButtonExtention>();
			GameObject twitterGO = tmpBTNGO; 
			
			
            // Same pattern as the button above: turned off in the plugin settings, or running on
            // GoogleTV, means hidden and passed to navigation as null.
            if( !PluginDatabase.Instance.TwitterEnabled )
            {
                tmpBTNGO.SetActive(false);
                twitterGO = null;
                m_twitterExt.gameObject.SetActive(false);
            }

            if ( RRPlugins.GetInstance().Twitter.IsLoggedIn())
            {
                m_twitterExt.SetTextByForce(Language.Get("game_options_profile_disconnect"));
            }

            if (RREtcetera.IsGoogleTV())
            {
                twitterGO = null;
                tmpBTNGO.SetActive(false);
            }

			
			//profile

            tmpBTNGO = Utils.FindChildByName(profileLeftGO, "TEXT_PROFILE_TITLE");
            tmpSpriteText = tmpBTNGO.GetComponent<SpriteText>();

            tmpSpriteText.Text = Language.Get(EN_LANG.PROFILE_TITLE_TEXT); 

            tmpBTNGO = Utils.FindChildByName(profileRightGO, "TEXT_DETAIL_TITLE");
            tmpSpriteText = tmpBTNGO.GetComponent<SpriteText>();

            tmpSpriteText.Text = Language.Get(EN_LANG.PROFILE_DETAIL_TEXT);		
			
			
            tmpBTNGO = Utils.FindChildByName(profilesGO, "BTN_RENAME");
            tmpBTN = tmpBTNGO.GetComponent<UIButton>();
            tmpBTN.scriptWithMethodToInvoke = this;
            tmpBTN.methodToInvoke = "ProfileRename";
			GameObject renameGO = tmpBTNGO;


            tmpBTNGO = Utils.FindChildByName(profilesGO, "BTN_RESET");
            tmpBTN = tmpBTNGO.GetComponent<UIButton>();
            tmpBTN.scriptWithMethodToInvoke = this;
            tmpBTN.methodToInvoke = "ProfileResetData";
			GameObject resetGO = tmpBTNGO;

            tmpBTNGO = Utils.FindChildByName(profilesGO, "BTN_RESTORE");
            tmpBTN = tmpBTNGO.GetComponent<UIButton>();
            tmpBTN.scriptWithMethodToInvoke = this;
            tmpBTN.methodToInvoke = "RestoreIAP";
			GameObject restoreGO = tmpBTNGO;

			// Fills the name field and the detail rows once at startup, so they already hold
			// values when the profile tab is first opened.
			AdjustProfile(profilesGO, 0);
			DisplayProfileDetail();
			
            GameObject continueGO = Utils.FindChildByName(buttonsGO, "BTN_BACK");
            GameObject ptsGO = Utils.FindChildByName(buttonsGO, "BTN_BUY_PTS");


			
			//render navObject
			
            AddNavButton(fbGO, null, new GameObject[] { resetGO },
                new GameObject[] { twitterGO, mailGO }, new GameObject[] { continueGO }, "OnFaceBook");

            AddNavButton(twitterGO, null, new GameObject[] { resetGO },
                new GameObject[] { mailGO }, new GameObject[] { fbGO, continueGO }, "OnTwitter");

            AddNavButton(renameGO, null, new GameObject[] { resetGO },
                new GameObject[] { profileSettingsBTN.gameObject }, new GameObject[] { mailGO }, "ProfileRename");

            AddNavButton(mailGO, null, new GameObject[] { resetGO },
                new GameObject[] { renameGO }, new GameObject[] { twitterGO, continueGO }, "OnEmail");

            // Reset lists all three left-side buttons as candidates in that slot, because either
            // social button can be null and hidden.
            AddNavButton(resetGO, new GameObject[] { fbGO, twitterGO, mailGO }, new GameObject[] { restoreGO },
                new GameObject[] { profileSettingsBTN.gameObject }, new GameObject[] { ptsGO }, "ProfileResetData");

            AddNavButton(restoreGO, new GameObject[] { resetGO }, null, new GameObject[] { profileSettingsBTN.gameObject },
                new GameObject[] { ptsGO }, "RestoreIAP");

        }		

		#region Game_setting

        /// <summary>
        /// Copies the profile's current values into the old* fields and then applies them back at
        /// once. The effect is that every row text, the audio volumes and the profile agree again
        /// when the page is shown another time.
        /// </summary>
        private void SyncGameSettings()
        {
            oldSteeringSystem = currentProfile.GetSteeringSystem();
            oldSensitivityLevel = currentProfile.GetSensitivityLevel();
            oldVideoRecording = currentProfile.GetVideoRecording();
            oldMusicLevel = currentProfile.GetMusicLevel();
            oldSfxLevel = currentProfile.GetSfxLevel();
            oldLeaderboardState = currentProfile.GetLeaderboardState();
            oldAutoSubmitScore = currentProfile.GetAutoSubmitScore();

            OnCancelGameSettings();
        }

        /// <summary>
        /// Pushes the old* snapshot through the Set* helpers. Each helper updates its row text and
        /// writes the value back into the profile. SetSteering also returns early on the TV
        /// platforms by itself.
        /// </summary>
        private void OnCancelGameSettings()
        {
            SetMusicFX(oldMusicLevel);
            SetSoundFX(oldSfxLevel);
            SetLBSubmitMode(oldAutoSubmitScore);
            SetLBMode(oldLeaderboardState);

            if (!RREtcetera.IsAmazonFireTV() || !RREtcetera.IsGoogleTV())
            {
                SetSteering(oldSteeringSystem);
            }

            SetSensitivity(oldSensitivityLevel);
        }

        /// <summary>
        /// Wires each settings row, with LEFT/RIGHT arrows and an optional TAB, to its pair of
        /// callbacks, plus the plain buttons. It keeps the arrow objects in locals for the
        /// navigation grid at the end.
        /// </summary>
        private void ConfigGameSettings()
        {
            UIButton tmpBTN;
            GameObject tmpBTNGO;

            settingsLeftGO = Utils.FindChildByName(gameOptionsGO, "LEFT_SIDE");
            settingsRightGO = Utils.FindChildByName(gameOptionsGO, "RIGHT_SIDE");

            tmpBTNGO = Utils.FindChildByName(gameOptionsGO, "MUSIC_FX");
            SetArrowCallBack(tmpBTNGO, "AudioLeft", "AudioRight");
            GameObject audioLeft = tmpBTNGO.transform.Find("LEFT").gameObject;
            GameObject audioRight = tmpBTNGO.transform.Find("RIGHT").gameObject;

            tmpBTNGO = Utils.FindChildByName(gameOptionsGO, "SOUND_FX");
            SetArrowCallBack(tmpBTNGO, "SoundLeft", "SoundRight");
            GameObject soundLeft = tmpBTNGO.transform.Find("LEFT").gameObject;
            GameObject soundRight = tmpBTNGO.transform.Find("RIGHT").gameObject;

            tmpBTNGO = Utils.FindChildByName(gameOptionsGO, "STEERING");
            SetArrowCallBack(tmpBTNGO, "SteeringLeft", "SteeringRight");

            // The steering row is hidden on the TV platforms. Its arrows are still looked up
            // because transform.Find also finds inactive children, so the navigation grid below
            // always gets objects.
            if (RREtcetera.IsAmazonFireTV() || RREtcetera.IsGoogleTV())
            {
                tmpBTNGO.SetActive(false);
            }

            GameObject steeringLeft = tmpBTNGO.transform.Find("LEFT").gameObject;
            GameObject steeringRight = tmpBTNGO.transform.Find("RIGHT").gameObject;

            tmpBTNGO = Utils.FindChildByName(gameOptionsGO, "TRUCKS_FX");
            SetArrowCallBack(tmpBTNGO, "SensitivityLeft", "SensitivityRight");
            GameObject truckLeft = tmpBTNGO.transform.Find("LEFT").gameObject;
            GameObject truckRight = tmpBTNGO.transform.Find("RIGHT").gameObject;


            tmpBTNGO = Utils.FindChildByName(gameOptionsGO, "VIDEO");
            // The video row is active and wired only when the recorder is supported and enabled.
            // SetVideo makes the same check before it changes anything.
            if (RRPlugins.GetInstance().Recorder.IsSupported() && RRPlugins.GetInstance().Recorder.Enabled)
            {
                SetArrowCallBack(tmpBTNGO, "VideoLeft", "VideoRight");
            }
            else
            {
                tmpBTNGO.SetActive(false);
            }

            GameObject videoLeft = tmpBTNGO.transform.Find("LEFT").gameObject;
            GameObject videoRight = tmpBTNGO.transform.Find("RIGHT").gameObject;

            tmpBTNGO = Utils.FindChildByName(gameOptionsGO, "BTN_HOW_TO_PLAY");
            tmpBTN = tmpBTNGO.GetComponent<UIButton>();
            tmpBTN.scriptWithMethodToInvoke = this;
            tmpBTN.methodToInvoke = "HowToPlay";
			GameObject howToPlayGO = tmpBTNGO;
			
            tmpBTNGO = Utils.FindChildByName(gameOptionsGO, "BTN_TRICK_LIST");
            tmpBTN = tmpBTNGO.GetComponent<UIButton>();
            tmpBTN.scriptWithMethodToInvoke = this;
            tmpBTN.methodToInvoke = "MoveList";
			GameObject trickListGO = tmpBTNGO;
			
            tmpBTNGO = Utils.FindChildByName(gameOptionsGO, "BTN_OWN_MUSIC");
            stateBtn = tmpBTNGO.GetComponent<UIStateToggleBtn>();
            toggleBtn = tmpBTNGO.GetComponent<UIToggleExtension>();
            stateBtn.scriptWithMethodToInvoke = this;
            stateBtn.methodToInvoke = "OwnMusic";
            // The own-music toggle is wired and registered for navigation but set inactive here,
            // and nothing in this class turns it back on.
            tmpBTNGO.SetActive(false);
			
			GameObject musicGO = tmpBTNGO;

            tmpBTNGO = Utils.FindChildByName(gameOptionsGO, "BTN_TERMS");
            tmpBTN = tmpBTNGO.GetComponent<UIButton>();
            tmpBTN.scriptWithMethodToInvoke = this;
            tmpBTN.methodToInvoke = "OnTermsSite";
			GameObject termsGO = tmpBTNGO;
            // The terms button is kept as a navigation target but hidden on the TV platforms.
            if (RREtcetera.IsAmazonFireTV() || RREtcetera.IsGoogleTV())
            {
                tmpBTNGO.SetActive(false);
            }

            tmpBTNGO = Utils.FindChildByName(gameOptionsGO, "LB_AUTO_SUBMIT");
            SetArrowCallBack(tmpBTNGO, "AutoSubmitLeft", "AutoSubmitRight");
            GameObject submitLeft = tmpBTNGO.transform.Find("LEFT").gameObject;
            GameObject submitRight = tmpBTNGO.transform.Find("RIGHT").gameObject;


            tmpBTNGO = Utils.FindChildByName(gameOptionsGO, "LB_DEFAULT");
            SetArrowCallBack(tmpBTNGO, "LBDefaultLeft", "LBDefaultRight");
            GameObject lbLeft = tmpBTNGO.transform.Find("LEFT").gameObject;
            GameObject lbRight = tmpBTNGO.transform.Find("RIGHT").gameObject;
			
			
			GameObject continueGO = Utils.FindChildByName(buttonsGO, "BTN_BACK");
            GameObject settingsGO = Utils.FindChildByName(buttonsGO, "SETTINGS_BTN");
			GameObject buyPointsGO = Utils.FindChildByName(buttonsGO, "BTN_BUY_PTS");

			// Grid for the settings page. Each arrow lists its partner arrow and the rows above
			// and below. Where a row can be hidden (steering, video, own music) the lists hold a
			// second candidate, such as truckRight next to steeringRight for the audio arrows.
			AddNavButton(howToPlayGO, null, new GameObject[] { lbLeft },
				new GameObject[] { trickListGO },
				new GameObject[] { termsGO, continueGO }, "HowToPlay");
			
            AddNavButton(termsGO, new GameObject[] { continueGO }, new GameObject[] { submitLeft }, 
			    new GameObject[] { howToPlayGO }, new GameObject[] { continueGO }, "OnTermsSite");
			
            AddNavButton(trickListGO, null, new GameObject[] { lbLeft },
				new GameObject[] { videoLeft, truckLeft }, new GameObject[] { howToPlayGO }, "MoveList");

            AddNavButton(videoLeft, null, new GameObject[] { videoRight },
                new GameObject[] { truckLeft }, new GameObject[] { trickListGO }, "VideoLeft");

            AddNavButton(videoRight, new GameObject[] { videoLeft },
                new GameObject[] { musicGO, soundLeft }, new GameObject[] { truckRight }, new GameObject[] { trickListGO }, "VideoRight");

            AddNavButton(truckLeft, null, new GameObject[] { truckRight },
               new GameObject[] { steeringLeft, settingsGO }, new GameObject[] { videoLeft, trickListGO }, "SensitivityLeft");

            AddNavButton(truckRight, new GameObject[] { truckLeft }, 
				new GameObject[] { soundLeft }, new GameObject[] { steeringRight, settingsGO }, new GameObject[] { videoRight, trickListGO }, "SensitivityRight");

			AddNavButton(steeringLeft, null, new GameObject[] { steeringRight }, 
				new GameObject[] { settingsGO }, new GameObject[] { truckLeft }, "SteeringLeft");
			
			AddNavButton(steeringRight, new GameObject[] { steeringLeft }, 
				new GameObject[] { audioLeft }, new GameObject[] { settingsGO }, new GameObject[] { truckRight }, "SteeringRight");

			AddNavButton(audioLeft, new GameObject[] { steeringRight, truckRight }, new GameObject[] { audioRight },
				new GameObject[] { settingsGO }, new GameObject[] { soundLeft }, "AudioLeft");

			AddNavButton(audioRight, new GameObject[] { audioLeft }, null, 
				new GameObject[] { settingsGO }, new GameObject[] { soundRight }, "AudioRight");

			AddNavButton(soundLeft, new GameObject[] { truckRight }, new GameObject[] { soundRight },
				  new GameObject[] { audioLeft }, new GameObject[] { musicGO, lbLeft }, "SoundLeft");

			AddNavButton(soundRight, new GameObject[] { soundLeft },  null,
			  new GameObject[] { audioRight }, new GameObject[] { musicGO, lbRight }, "SoundRight");
			
			AddNavButton(musicGO, new GameObject[] { videoRight }, null,
				new GameObject[] { soundLeft }, new GameObject[] { lbLeft }, "OwnMusic");

            AddNavButton(lbLeft, new GameObject[] { howToPlayGO }, new GameObject[] { lbRight },
				new GameObject[] { musicGO, soundLeft }, new GameObject[] { submitLeft }, "LBDefaultLeft");

			AddNavButton(lbRight, new GameObject[] { lbLeft }, null, 
			  new GameObject[] { musicGO, soundRight }, new GameObject[] { submitRight }, "LBDefaultRight");

			AddNavButton(submitLeft, new GameObject[] { termsGO, howToPlayGO }, new GameObject[] { submitRight },
				new GameObject[] { lbLeft }, new GameObject[] { buyPointsGO }, "AutoSubmitLeft");

			AddNavButton(submitRight, new GameObject[] { submitLeft }, null,
				new GameObject[] { lbRight }, new GameObject[] { buyPointsGO }, "AutoSubmitRight");

        }

        private void SetToggleAction(GameObject go, string callBack)
        {
            UIStateToggleBtn tmpBtn = null;

            tmpBtn = go.GetComponent<UIStateToggleBtn>();
            tmpBtn.scriptWithMethodToInvoke = this;
            tmpBtn.methodToInvoke = callBack;
        }

        /// <summary>
        /// Wires one settings row. LEFT and RIGHT get their callbacks. TAB is optional, and when
        /// present a tap on it calls the right callback, so tapping the row steps the value
        /// forward. Missing LEFT or RIGHT objects would throw at GetComponent.
        /// </summary>
        private void SetArrowCallBack(GameObject go, string leftCallBack, string rightCallBack)
        {
            UIButton tmpBtn = null;
            GameObject arrowLeft = Utils.FindChildByName(go,"LEFT");
            GameObject arrowRight = Utils.FindChildByName(go,"RIGHT");
            GameObject tabBtnGO = Utils.FindChildByName(go, "TAB");
			
			
            tmpBtn = arrowLeft.GetComponent<UIButton>();
            tmpBtn.scriptWithMethodToInvoke = this;
            tmpBtn.methodToInvoke = leftCallBack;

            tmpBtn = arrowRight.GetComponent<UIButton>();
            tmpBtn.scriptWithMethodToInvoke = this;
            tmpBtn.methodToInvoke = rightCallBack;

            if ( tabBtnGO != null )
            {
                tmpBtn = tabBtnGO.GetComponent<UIButton>();
                tmpBtn.scriptWithMethodToInvoke = this;
                tmpBtn.methodToInvoke = rightCallBack;
            }
        }

        #endregion

        #region Back Button

        /// <summary>
        /// Logs the current steering, sensitivity, volume and language values as one analytics
        /// event, then marks the page state NotDefined so the next visit opens on game settings,
        /// and loads the main menu.
        /// </summary>
        public void OnBack()
        {
            var evt = new Dictionary<string, string>();

            evt.Add("SteeringModeUsed", currentProfile.GetSteeringSystem().ToString());
            evt.Add("SensitivityUsed", currentProfile.GetSensitivityLevel().ToString());
            evt.Add("MusicVolumeUsed", currentProfile.GetMusicLevel().ToString());
            evt.Add("SFXVolumeUsed", currentProfile.GetSfxLevel().ToString());
            evt.Add("LanguageUsed", currentProfile.profileLanguage.ToString());
            RRPlugin.RRPlugins.GetInstance().Analytics.LogEventWithParameters( KEYS.LocalyticsEventTags.Options_AllData.ToString(), evt );

            PlaySoundById(UISound.CONTINUE_SOUND);
			
			currentState = OptionMenuState.NotDefined;
			StartCoroutine(LoadLevelByName(SnowboardConst.MAIN_MENU, true));
        }

        /// <summary>
        /// Restores the snapshot taken by the last SyncGameSettings before leaving for the main
        /// menu, which undoes changes made since then.
        /// </summary>
        private void OnRollBack()
        {
            OnCancelGameSettings();

            StartCoroutine(LoadLevelByName(SnowboardConst.MAIN_MENU, true));
        }

        private void OnRollBackCencel()
        {
        }

        #endregion

        #region On Tab Button Clicked

        /// <summary>
        /// The three tab callbacks record which tab is selected for OnGamePadClose and hand over to
        /// SyncSettingsBTN. They run from a tap and from gamepad moves onto a tab.
        /// </summary>
        public void OnGameSettings()
        {
            m_selectedTab = gameSettingsBTN.gameObject;
            SyncSettingsBTN(OptionMenuState.GameSettings);
        }

        public void OnProfileSetting()
        {
            m_selectedTab = profileSettingsBTN.gameObject;
            SyncSettingsBTN(OptionMenuState.ProfileSettings);
        }

        public void OnLanguageSelection()
        {
            m_selectedTab = langSettingsBTN.gameObject;
            SyncSettingsBTN(OptionMenuState.LangPage);
        }

        #endregion

        #region On Profile Tab Button Clicked

        /// <summary>
        /// Plays the selection sound and opens the name prompt through ForceForProfile, which
        /// returns to OnConfirmSaveProfile or OnRenameCancel.
        /// </summary>
        public void Slot1()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

            ForceForProfile();	
        }	
		
        #endregion

        #region On Others Button Clicked

        /// <summary>
        /// Leaves the options scene for the shop scene.
        /// </summary>
        private void OnBuyPts()
        {
            PlaySoundById(UISound.CLICK_SOUND);
            StartCoroutine(LoadLevelByName(SnowboardConst.SKATE_SHOP, true));
        }

        #endregion

        #region Sync Settings Button

        /// <summary>
        /// Tab switch. Clicking the tab that is already active plays no sound and does not rebuild
        /// the page; it only forces the button back to ON, since a tap on a toggle button flips its
        /// state. A switch lights the chosen tab too, since the gamepad selects without a tap.
        /// currentState is written last, after the page has been shown.
        /// </summary>
        private void SyncSettingsBTN(OptionMenuState state)
        {
            if (state == OptionMenuState.GameSettings)
            {
                langSettingsBTN.SetToggleState("OFF");
                profileSettingsBTN.SetToggleState("OFF");
                if (currentState != state)
                {
                    PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
                    gameSettingsBTN.SetToggleState("ON");
                    ShowGameSettings();
                }
                else
                {
                    gameSettingsBTN.SetToggleState("ON");
                }

            }
            else if (state == OptionMenuState.ProfileSettings)
            {
                gameSettingsBTN.SetToggleState("OFF");
                langSettingsBTN.SetToggleState("OFF");
                if (currentState != state)
                {
                    PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
                    profileSettingsBTN.SetToggleState("ON");
                    ShowProfileSettings();
                }
                else
                {
                    profileSettingsBTN.SetToggleState("ON");
                }
                // The profile stats are recomputed even when the profile tab was already active,
                // so tapping the tab again refreshes them.
                DisplayProfileDetail();

            }
            else
            {
                gameSettingsBTN.SetToggleState("OFF");
                profileSettingsBTN.SetToggleState("OFF");
                if (currentState != state)
                {
                    PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
                    langSettingsBTN.SetToggleState("ON");
                    ShowLangSettings();
                }
                else
                {
                    langSettingsBTN.SetToggleState("ON");
                }

            }

            currentState = state;
        }

        #endregion

        #region GAME_SETTINGS

        /// <summary>
        /// Shows only the game settings container. The first visit fills the rows from the profile
        /// and plays the slide-in. Later visits resync through SyncGameSettings without animation.
        /// </summary>
        private void ShowGameSettings()
        {
            titleText.Text = Language.Get("game_options_title");
			
            langGO.SetActive(false);
            profilesGO.SetActive(false);
            gameOptionsGO.SetActive(true);
			

            if (isFirstViewing)
            {
                SetMusicFX(currentProfile.GetMusicLevel());
                SetSoundFX(currentProfile.GetSfxLevel());

                if (!RREtcetera.IsAmazonFireTV() || !RREtcetera.IsGoogleTV())
                {
                    SetSteering(currentProfile.GetSteeringSystem());
                }

                SetSensitivity(currentProfile.GetSensitivityLevel());
                SetLBSubmitMode(currentProfile.GetAutoSubmitScore());
                SetLBMode(currentProfile.GetLeaderboardState());

                // Each column is placed 20 units to its side and then tweened in local space back
                // to its stored x. For example, the left column jumps to x = -20 and moves
                // linearly to its default x over 0.35 seconds.
                settingsLeftGO.transform.localPosition = new Vector3(-xOffSet, settingsLeftGO.transform.localPosition.y, settingsLeftGO.transform.localPosition.z);
                iTween.MoveTo(settingsLeftGO, iTween.Hash("x", settingsLeftGOdefaultPos.x, "islocal", true, "time", simulationTime, "easeType", "linear"));

                settingsRightGO.transform.localPosition = new Vector3(xOffSet, settingsRightGO.transform.localPosition.y, settingsRightGO.transform.localPosition.z);
                iTween.MoveTo(settingsRightGO, iTween.Hash("x", settingsRightGOdefaultPos.x, "islocal", true, "time", simulationTime, "easeType", "linear"));

            }
            else
            {
                // Rebuilds the row texts from the profile. Between visits the profile can change,
                // for example after a reset.
                SyncGameSettings();
            }

            isFirstViewing = false;
        }

        /// <summary>
        /// Slides both columns 20 units outward. When the target is the profile page, that page is
        /// shown by a delayed Invoke after the same 0.35 seconds, so it appears once the slide has
        /// finished.
        /// </summary>
        private void GameSettingSlideOut(OptionMenuState toState)
        {
            if (toState == OptionMenuState.ProfileSettings)
            {
                Invoke("ShowProfileSettings", simulationTime);
            }

            iTween.MoveTo(settingsLeftGO, iTween.Hash("x", -xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
            iTween.MoveTo(settingsRightGO, iTween.Hash("x", xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
        }

        #region Audio

        /// <summary>
        /// Updates the row label, stores the level in the profile, and asks the UI sound controller
        /// to re-apply the music volume, so a change is heard at once.
        /// </summary>
        private void SetMusicFX(AudioLevel level)
        {
            GameObject lbGO = Utils.FindChildByName(gameOptionsGO, "MUSIC_FX");
            GameObject tgGO = Utils.FindChildByName(lbGO, "TOGGLE_TEXT");
            SpriteText spriteText = null;

            spriteText = tgGO.GetComponent<SpriteText>();
            spriteText.Text = GetAudioLevelTxt(level.ToString());

            currentProfile.SetMusicLevel(level);
            
            UISoundController.GetInstance().AdjustUIMusicVolume();
        }
        
        private void AdjustMusicFX()
        {
            UISoundController.GetInstance().AdjustUIMusicVolume();
        }

        private void SetSoundFX(AudioLevel level)
        {
            GameObject lbGO = Utils.FindChildByName(gameOptionsGO, "SOUND_FX");
            GameObject tgGO = Utils.FindChildByName(lbGO, "TOGGLE_TEXT");
            SpriteText spriteText = null;

            spriteText = tgGO.GetComponent<SpriteText>();
            spriteText.Text = GetAudioLevelTxt(level.ToString());

            currentProfile.SetSfxLevel(level);

            // The global effects volume is read from SOUNDFX_FACTOR using the level's int value.
            // The array needs an entry for every level the arrows can produce, indexes 0 to 4.
            SnowboardConst.GLOBAL_SFX_VOLUME = SnowboardConst.SOUNDFX_FACTOR[(int)level];
        }

        #endregion

        #region Steering

        /// <summary>
        /// On the TV platforms this does nothing, so the steering value stays as it is. Its row is
        /// hidden there as well.
        /// </summary>
        private void SetSteering(SteeringSystem value)
        {
            if ( RREtcetera.IsGoogleTV() || RREtcetera.IsAmazonFireTV())
            {
                return;
            }

            GameObject lbGO = Utils.FindChildByName(gameOptionsGO, "STEERING");
            GameObject tgGO = Utils.FindChildByName(lbGO, "TOGGLE_TEXT");
            SpriteText spriteText = null;

            spriteText = tgGO.GetComponent<SpriteText>();
            spriteText.Text = GetSteeringSystemTxt(value.ToString());

            currentProfile.SetSteeringSystem(value);
        }

        #endregion

        #region Sensitivity

        private void SetSensitivity(SensitivityLevel level)
        {
            GameObject lbGO = Utils.FindChildByName(gameOptionsGO, "TRUCKS_FX");
            GameObject tgGO = Utils.FindChildByName(lbGO, "TOGGLE_TEXT");
            SpriteText spriteText = null;

            spriteText = tgGO.GetComponent<SpriteText>();
            spriteText.Text = GetTruckLevelTxt(level.ToString());

            currentProfile.SetSensitivityLevel(level);
        }
        #endregion
        
        private void SetLBSubmitMode(ToggleValue value)
        {
            GameObject lbGO = Utils.FindChildByName(gameOptionsGO, "LB_AUTO_SUBMIT");
            GameObject tgGO = Utils.FindChildByName(lbGO, "TOGGLE_TEXT");
            SpriteText spriteText = null;

            spriteText = tgGO.GetComponent<SpriteText>();
            spriteText.Text = GetToggleValueTxt(value.ToString());

            currentProfile.SetAutoSubmitScore(value);
        }

        private void SetLBMode(ToggleValue value)
        {
            GameObject lbGO = Utils.FindChildByName(gameOptionsGO, "LB_DEFAULT");
            GameObject tgGO = Utils.FindChildByName(lbGO, "TOGGLE_TEXT");
            SpriteText spriteText = null;

            spriteText = tgGO.GetComponent<SpriteText>();
            spriteText.Text = GetLBOnlineTxt(value.ToString());
            currentProfile.SetLeaderboardState(value);
        }

        #endregion

        #region PROFILES

        /// <summary>
        /// Shows only the profile container and rewrites the name field. The stats rows are
        /// refreshed by the caller, SyncSettingsBTN, not here.
        /// </summary>
        private void ShowProfileSettings()
        {
            titleText.Text = Language.Get("game_options_profiles_title");
			
            langGO.SetActive(false);
            profilesGO.SetActive(true);
            gameOptionsGO.SetActive(false);

            AdjustProfile(profilesGO, 0);
        }

        /// <summary>
        /// Slides the profile columns, the title and the back button out by 20 units. When the
        /// target is game settings, that page is shown by Invoke after 0.35 seconds.
        /// </summary>
        private void ProfileSlideOut(OptionMenuState toState)
        {
            if (toState == OptionMenuState.GameSettings)
            {
                Invoke("ShowGameSettings", simulationTime);
            }

            iTween.MoveTo(profileLeftGO, iTween.Hash("x", -xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
            iTween.MoveTo(titleGO.gameObject, iTween.Hash("x", titleGOdefaultPos.x - xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
            iTween.MoveTo(profileRightGO, iTween.Hash("x", xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
            iTween.MoveTo(continueBTN.gameObject, iTween.Hash("x", -xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
        }

        /// <summary>
        /// Cleans up the entered name and upper-cases it. A name that fails IsValidPlayerName shows
        /// a warning whose callback reopens the prompt, and an empty name reopens the prompt
        /// straight away. An accepted name goes to the main player and the detail panel is
        /// refreshed.
        /// </summary>
        private void OnConfirmSaveProfile(string textInput)
        {
            textInput = Utils.ValidateName(textInput).ToUpper();

            if (!Utils.IsValidPlayerName(textInput))
            {
                PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get("popup_not_valid_text"), Language.Get(EN_LANG.WARNING_TEXT), this, "ForceForProfile", -1);
                return;
            }

            if (textInput.Length == 0)
            {
                PopUpController.GetInstance().TakeUserName(string.Empty, this, "OnConfirmSaveProfile", null, false, false, "popup_title_profile_name", "popup_new_profile_text");
                return;
            }


            // The prompt is closed, so controller back works again here, before the popup's own
            // done event arrives.
            m_localPopupOpend = false;
            RRWorldInfo.Instance.GetMainPlayer().SetName( textInput );
            Debug.Log(textInput);
            DisplayProfileDetail();
        }

        private void ShowInvalidPlayerNamePopup()
        {
            PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get("popup_not_valid_text"), Language.Get(EN_LANG.WARNING_TEXT), null, null, -1);
        }

        /// <summary>
        /// Opens the name prompt with a cancel callback. ProfileRename opens the same prompt
        /// without one.
        /// </summary>
        private void ForceForProfile()
        {
            PopUpController.GetInstance().TakeUserName(string.Empty, this, "OnConfirmSaveProfile", "OnRenameCancel", false, false, "popup_title_profile_name", "popup_new_profile_text");
        }

        public void OnRenameCancel()
        {
            PlaySoundById(UISound.CLICK_SOUND);

        }

        public void ProfileRename()
        {
            PlaySoundById(UISound.CLICK_SOUND);
            PopUpController.GetInstance().TakeUserName(string.Empty, this, "OnConfirmSaveProfile", null, false, false, "popup_title_profile_name", "popup_new_profile_text");
        }

        /// <summary>
        /// Asks for confirmation first. The destructive work happens only in OnRestYes.
        /// </summary>
        public void ProfileResetData()
        {
            PlaySoundById(UISound.CLICK_SOUND);
			PopUpController.GetInstance().ShowLargeYesNoPopup(Language.Get(EN_LANG.ARE_YOU_SURE), Language.Get(EN_LANG.RESET_TITLE), this, "OnRestYes", null, false, 0);
        }

        /// <summary>
        /// Logs the reset, clears the profile, the player name, the last game results, the queued
        /// achievements and the achievements on the game network, and then refreshes the music
        /// volume, the stats and the email label.
        /// </summary>
        private void OnRestYes()
        {
            var evt = new Dictionary<string, string>();
            evt.Add("ProfileReset", "ProfileReset");
            RRPlugin.RRPlugins.GetInstance().Analytics.LogEventWithParameters( KEYS.LocalyticsEventTags.Options_ProfileReset.ToString(), evt );

            // Read before Reset. If the player had already seen the update popup, the flag is
            // written back afterwards so the reset profile does not show it again.
            bool hasSeenUpdatePopup = currentProfile.GetHasShownUpdatePopup();

            PlaySoundById(UISound.CLICK_SOUND);
            currentProfile.Reset();
            RRWorldInfo.Instance.GetMainPlayer().SetName("PLAYER");
            RRWorldInfo.Instance.previousGameResults = null;
            SnowboardAchievementController.instance.ClearAchievementQueue();

            // Don't show the popup.
            if (hasSeenUpdatePopup)
            {
                currentProfile.SetHasShownUpdatePopup( true );
            }
			
			Debug.Log(currentProfile.HasDoneContentUpdate);
			
            RRPlugins.GetInstance().GameNetwork.ResetAchievements();
            AdjustMusicFX();
            DisplayProfileDetail();
            m_emailId.Text = Language.Get("profile_enter_email_text");
 
        }

        /// <summary>
        /// Logs the request and starts a restore through the IAP plugin. Results come back through
        /// the purchase event that productPurchased handles.
        /// </summary>
        private void RestoreIAP()
        {
            var evt = new Dictionary<string, string>();
            evt.Add("RestorePurchases", "RestorePurchases");
            RRPlugin.RRPlugins.GetInstance().Analytics.LogEventWithParameters( KEYS.LocalyticsEventTags.Options_RestorePurchases.ToString(), evt );

            PlaySoundById(UISound.CLICK_SOUND);
            RRPlugin.RRPlugins.GetInstance().IAP.RestoreIAP();
        }

        private void onIAPRestored()
        {
        }

        private void onIAPRestorFailed()
        {
        }

        /// <summary>
        /// Debounces the purchase events. Each one cancels the pending refresh and schedules a new
        /// one 1 second later, so a burst of restored products causes only one UpdateRestoreUI, 1
        /// second after the last event.
        /// </summary>
        private void productPurchased( string productId, int expGain)
        {
            CancelInvoke("UpdateRestoreUI");
            Invoke("UpdateRestoreUI", 1.0f);
        }

        /// <summary>
        /// Refreshes the header, the profile buttons and the stats only while the profile tab is
        /// visible. The "restored" popup is shown at most once per menu instance, guarded by
        /// hasRestoredPurchases.
        /// </summary>
        private void UpdateRestoreUI()
        {
            if (currentState == OptionMenuState.ProfileSettings)
            {                
                ConfigUserInfo();
				ConfigProfile();
				DisplayProfileDetail();
				
                if (!hasRestoredPurchases)
                {
                    hasRestoredPurchases = true;
                    PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_inapp_restore_text"), Language.Get("popup_btn_confirm"));
                }                
            }
        }

        /// <summary>
        /// Writes the player name into the TEXT_NAME child found under slotGo. The index argument
        /// is not read.
        /// </summary>
        private void AdjustProfile(GameObject slotGo, int index)
        {
            SpriteText tmpSpriteText;
            GameObject textGO;

            textGO = Utils.FindChildByName(slotGo, "TEXT_NAME");
            tmpSpriteText = textGO.GetComponent<SpriteText>();
            tmpSpriteText.Text = currentProfile.GetPlayerName();
        }		

		/// <summary>
		/// Recomputes every stats row from the game database and the profile and writes it into the
		/// DETAILS children, which are found by their numbered names. It also refreshes the header
		/// through ConfigUserInfo. It returns true only when the player's name is literally
		/// "EMPTY".
		/// </summary>
		private bool DisplayProfileDetail()
		{
            GameObject textGO = null;

			AdjustProfile(profilesGO, 0);

            // Calc current total achievement count.
            Debug.LogWarning("TODO: Datadrive achievement count!");

            int achievementCount =0;
            // In Lite builds the achievement total counts only definitions whose RRAchievement is
            // marked UnlockableInLite. Full builds use the whole list.
            if( SnowboardConst.APP_TYPE == eSnowboardAppBuildType.Lite )
            {
                int count = 0;
                
                foreach( var achievement in SnowboardGameDatabase.Instance.AchievementDefinitions )
                {
                    if( achievement.GetComponent<RRAchievement>().UnlockableInLite )
                    {
                        ++count;
                    }
                }
                
                achievementCount = count;
                
            }
            else
            {
                achievementCount = SnowboardGameDatabase.Instance.AchievementDefinitions.Count;
            }
			
			
            int challengeCount = SnowboardGameDatabase.Instance.GetLevelCountForProgress();
			int characterCount = SnowboardGameDatabase.Instance.GetCharacterCountForProgress();
			int objectiveCount = SnowboardGameDatabase.Instance.GetTotalObjectiveCount();
			int outfitCount = SnowboardGameDatabase.Instance.GetOutfitCountForProgress(); 
			int boardCount = SnowboardGameDatabase.Instance.GetBoardCountForProgress();  
			
			
			
			// Fallback texts. Every one of them is replaced below before anything is written to
			// the screen.
			string nameTxt = "EMPTY";
			string careerpointTxt = "0";
			string exppointsTxt = "0";			
			
			string achievementTxt = "0/" + achievementCount.ToString();
			string objectiveTxt = "0/" + objectiveCount.ToString();
			string locationTxt = "0/" + challengeCount.ToString();
			string charTxt = "0/" + (characterCount + outfitCount).ToString();
			string boardTxt = "0/" + boardCount.ToString();			
			
			string progressTxt = "0%";


            SpriteText tmpSpriteText = null;
			
            nameTxt = currentProfile.GetPlayerName();			
			
			careerpointTxt =  currentProfile.GetCareerPoints().ToString("N0",  Language.GetCultureForCurrentLanguage()); 
			exppointsTxt = currentProfile.profileEXP.ToString("N0",   Language.GetCultureForCurrentLanguage()); 
			
            int unlockedChallengeCount = SnowboardGameDatabase.Instance.GetUnlockedLevelCountForProgress( currentProfile );

            // Clamp unlocked challenge count in Lite.
            if( SnowboardConst.APP_TYPE == eSnowboardAppBuildType.Lite )
            {
                // In Lite the unlocked count can be greater than the count available, so it is
                // clamped. For example, 12 unlocked with 8 available shows as "8/8", not "12/8".
                unlockedChallengeCount = Mathf.Clamp( unlockedChallengeCount, 0, challengeCount );
            }

            achievementTxt = SnowboardGameDatabase.Instance.GetUnlockedAchievementCount(currentProfile).ToString() + "/" + achievementCount.ToString();
            objectiveTxt = SnowboardGameDatabase.Instance.GetTotalUnlockedObjectiveCount(currentProfile).ToString() + "/" + objectiveCount.ToString();
            locationTxt = unlockedChallengeCount  + "/" + challengeCount.ToString();
            // Characters and outfits share one row. For example, 3 characters and 5 outfits
            // unlocked out of 4 and 10 shows "8/14".
            charTxt = ( SnowboardGameDatabase.Instance.GetUnlockedOutfitCountForProgress() + SnowboardGameDatabase.Instance.GetUnlockedCharacterCountForProgress() ).ToString() + "/" + ( characterCount + outfitCount ).ToString();
            boardTxt = SnowboardGameDatabase.Instance.GetUnlockedBoardCountForProgress().ToString() + "/" + boardCount.ToString();
            progressTxt = currentProfile.GetProgress().ToString() + "%";
            



			ConfigUserInfo();
			GameObject detailGO = Utils.FindChildByName(profilesGO, "DETAILS");
			
			textGO = Utils.FindChildByName(detailGO, "1_NAME");
            tmpSpriteText = textGO.GetComponent<SpriteText>();
			tmpSpriteText.Text = nameTxt;
			
			textGO = Utils.FindChildByName(detailGO, "2_CAREER_TOTAL");
            tmpSpriteText = textGO.GetComponent<SpriteText>();
			tmpSpriteText.Text = careerpointTxt;
			
			textGO = Utils.FindChildByName(detailGO, "3_EXP_POINT");
            tmpSpriteText = textGO.GetComponent<SpriteText>();
			tmpSpriteText.Text = exppointsTxt;
			
			textGO = Utils.FindChildByName(detailGO, "4_ACHIEVEMENT");
            tmpSpriteText = textGO.GetComponent<SpriteText>();
			tmpSpriteText.Text = achievementTxt;

            textGO = Utils.FindChildByName(detailGO, "5_OBJECTIVES");
            tmpSpriteText = textGO.GetComponent<SpriteText>();
			tmpSpriteText.Text = objectiveTxt;
			
			textGO = Utils.FindChildByName(detailGO, "6_LOCATION");
            tmpSpriteText = textGO.GetComponent<SpriteText>();
			tmpSpriteText.Text = locationTxt;
			
			textGO = Utils.FindChildByName(detailGO, "7_OUTFIT");
            tmpSpriteText = textGO.GetComponent<SpriteText>();
			tmpSpriteText.Text = charTxt;
			
			textGO = Utils.FindChildByName(detailGO, "8_BOARD_TRUCK_WHEEL");
            tmpSpriteText = textGO.GetComponent<SpriteText>();
			tmpSpriteText.Text = boardTxt;
			
			textGO = Utils.FindChildByName(detailGO, "9_PROGRESS");
            tmpSpriteText = textGO.GetComponent<SpriteText>();
			tmpSpriteText.Text = progressTxt;
			
			if ( nameTxt == "EMPTY") 
				return true;
			
			return false;
		}
		#endregion
		
		#region Language
		
		/// <summary>
		/// Resets every language button to OFF with its normal look and wires it to its SwitchTo*
		/// callback. It then turns ON and highlights the button of the current language.
		/// </summary>
		private void ConfigLanguage()
		{
			GameObject tmpBTNGO;
			UIStateToggleBtn tmpBTNExt;
			
			tmpBTNGO = langGO.transform.FindChild("DE").gameObject;
			tmpBTNExt = tmpBTNGO.GetComponent<UIStateToggleBtn>();
			tmpBTNGO.GetComponent<UIButtonExtention>().SetNormal();
			tmpBTNExt.scriptWithMethodToInvoke = this;
			tmpBTNExt.methodToInvoke = "SwitchToDutch";
			tmpBTNExt.SetToggleState("OFF");

			GameObject geGO = tmpBTNGO;
			
			tmpBTNGO = langGO.transform.FindChild("EN").gameObject;
			tmpBTNExt = tmpBTNGO.GetComponent<UIStateToggleBtn>();
			tmpBTNGO.GetComponent<UIButtonExtention>().SetNormal();
			tmpBTNExt.scriptWithMethodToInvoke = this;
			tmpBTNExt.methodToInvoke = "SwitchToEnglish";
			tmpBTNExt.SetToggleState("OFF"); 

			GameObject enGO = tmpBTNGO;		
			
			tmpBTNGO = langGO.transform.FindChild("ES").gameObject;
			tmpBTNExt = tmpBTNGO.GetComponent<UIStateToggleBtn>();
			tmpBTNGO.GetComponent<UIButtonExtention>().SetNormal();
			tmpBTNExt.scriptWithMethodToInvoke = this;
			tmpBTNExt.methodToInvoke = "SwitchToEspano";
			tmpBTNExt.SetToggleState("OFF");

			GameObject esGO = tmpBTNGO;			
			
			tmpBTNGO = langGO.transform.FindChild("FR").gameObject;
			tmpBTNExt = tmpBTNGO.GetComponent<UIStateToggleBtn>();
			tmpBTNGO.GetComponent<UIButtonExtention>().SetNormal();
			tmpBTNExt.scriptWithMethodToInvoke = this;
			tmpBTNExt.methodToInvoke = "SwitchToFrench"; 
			tmpBTNExt.SetToggleState("OFF");

			GameObject frGO = tmpBTNGO;			
			
			tmpBTNGO = langGO.transform.FindChild("IT").gameObject;
			tmpBTNExt = tmpBTNGO.GetComponent<UIStateToggleBtn>();
			tmpBTNGO.GetComponent<UIButtonExtention>().SetNormal();
			tmpBTNExt.scriptWithMethodToInvoke = this;
			tmpBTNExt.methodToInvoke = "SwitchToItalian";
			tmpBTNExt.SetToggleState("OFF");

			GameObject itGO = tmpBTNGO;			
			
			tmpBTNGO = langGO.transform.FindChild("ZH").gameObject;
			tmpBTNExt = tmpBTNGO.GetComponent<UIStateToggleBtn>();
			tmpBTNGO.GetComponent<UIButtonExtention>().SetNormal();
			tmpBTNExt.scriptWithMethodToInvoke = this;
			tmpBTNExt.methodToInvoke = "SwitchToChinese";
			tmpBTNExt.SetToggleState("OFF");

			GameObject zhGO = tmpBTNGO;
			 
			tmpBTNGO = langGO.transform.FindChild("KO").gameObject;
			tmpBTNExt = tmpBTNGO.GetComponent<UIStateToggleBtn>();
			tmpBTNGO.GetComponent<UIButtonExtention>().SetNormal();
			tmpBTNExt.scriptWithMethodToInvoke = this;
			tmpBTNExt.methodToInvoke = "SwitchToKorean";
			tmpBTNExt.SetToggleState("OFF");

			GameObject koGO = tmpBTNGO;			
			
			tmpBTNGO = langGO.transform.FindChild("PT").gameObject;
			tmpBTNExt = tmpBTNGO.GetComponent<UIStateToggleBtn>();
			tmpBTNGO.GetComponent<UIButtonExtention>().SetNormal();
			tmpBTNExt.scriptWithMethodToInvoke = this;
			tmpBTNExt.methodToInvoke = "SwitchToPortugues";
			tmpBTNExt.SetToggleState("OFF");
			
			GameObject ptGO = tmpBTNGO;			
			
			tmpBTNGO = langGO.transform.FindChild("RU").gameObject;
			tmpBTNExt = tmpBTNGO.GetComponent<UIStateToggleBtn>();			
			tmpBTNGO.GetComponent<UIButtonExtention>().SetNormal();
			tmpBTNExt.scriptWithMethodToInvoke = this;
			tmpBTNExt.methodToInvoke = "SwitchToRussian";
			tmpBTNExt.SetToggleState("OFF");

			GameObject ruGO = tmpBTNGO;	
			
			tmpBTNGO = langGO.transform.FindChild("JA").gameObject;
			tmpBTNExt = tmpBTNGO.GetComponent<UIStateToggleBtn>();
			tmpBTNGO.GetComponent<UIButtonExtention>().SetNormal();
			tmpBTNExt.scriptWithMethodToInvoke = this;
			tmpBTNExt.methodToInvoke = "SwitchToJap";
			tmpBTNExt.SetToggleState("OFF");
			
			GameObject jaGO = tmpBTNGO;				
			
			// The button is found by the LanguageCode name, so each child under LANGUAGES must be
			// named exactly like the enum value, such as "EN" or "ZH". A missing child throws at
			// .gameObject.
			tmpBTNGO = langGO.transform.FindChild(Language.CurrentLanguage().ToString()).gameObject;
			tmpBTNExt = tmpBTNGO.GetComponent<UIStateToggleBtn>();
			tmpBTNGO.GetComponent<UIButtonExtention>().SetHover();
			tmpBTNExt.SetToggleState("ON");
			
			GameObject langBtnGO = Utils.FindChildByName(buttonsGO, "LANGUAGES_BTN");
			
            GameObject continueGO = Utils.FindChildByName(buttonsGO, "BTN_BACK");
            GameObject buyPntGO = Utils.FindChildByName(buttonsGO, "BTN_BUY_PTS");
			

			// The lists mirror each other. EN/FR, IT/ES, DE/RU, PT/KO and ZH/JA form rows, and
			// each column chains top to bottom. The left column ends at the back button and the
			// right column at the buy-points button. EN and FR lead up to the languages tab.
			AddNavButton(enGO, null, new GameObject[] { frGO }, new GameObject[] { langBtnGO },
			    new GameObject[] { itGO }, "SwitchToEnglish");

			AddNavButton(itGO, null, new GameObject[] { esGO }, new GameObject[] { enGO },
			    new GameObject[] { geGO }, "SwitchToItalian");

			AddNavButton(geGO, null, new GameObject[] { ruGO }, new GameObject[] { itGO },
			    new GameObject[] { ptGO }, "SwitchToDutch");

			AddNavButton(ptGO, null, new GameObject[] { koGO }, new GameObject[] { geGO },
			    new GameObject[] { zhGO }, "SwitchToPortugues");

			AddNavButton(zhGO, null, new GameObject[] { jaGO }, new GameObject[] { ptGO },
			    new GameObject[] { continueGO }, "SwitchToChinese");

			AddNavButton(frGO, new GameObject[] { enGO }, null, new GameObject[] { langBtnGO },
			    new GameObject[] { esGO }, "SwitchToFrench"); 

			AddNavButton(esGO, new GameObject[] { itGO }, null, new GameObject[] { frGO },
			    new GameObject[] { ruGO }, "SwitchToEspano");

			AddNavButton(ruGO, new GameObject[] { geGO }, null, new GameObject[] { esGO },
			    new GameObject[] { koGO }, "SwitchToRussian");

			AddNavButton(koGO, new GameObject[] { ptGO }, null, new GameObject[] { ruGO },
			    new GameObject[] { jaGO }, "SwitchToKorean");

			AddNavButton(jaGO, new GameObject[] { zhGO }, null, new GameObject[] { koGO },
			    new GameObject[] { buyPntGO }, "SwitchToJap");
			
		}
		

        /// <summary>
        /// Shows a page with only a title: all three content containers are switched off.
        /// </summary>
        private void ShowPartnerSettings()
        {
            titleText.Text = Language.Get("game_options_partners_title");
            langGO.SetActive(false);
            profilesGO.SetActive(false);
            gameOptionsGO.SetActive(false);

        }

        /// <summary>
        /// Offline, it shows an error popup and never stores the address. Online, it stores the
        /// address and asks for confirmation, and OnOpenURL opens it on yes.
        /// </summary>
        private void TryOpenURL(string url)
        {
            PlaySoundById(UISound.CLICK_SOUND);

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_inapp_error_text"), Language.Get(EN_LANG.WARNING_TEXT));
            }
            else
            {
                urlToOpen = url;
                PopUpController.GetInstance().ShowLargeYesNoPopup(Language.Get(EN_LANG.OPEN_URL), Language.Get(EN_LANG.WARNING_TEXT), this, "OnOpenURL", null, false);
            }

        }

        private void OnOpenURL()
        {
            Application.OpenURL(urlToOpen);
        }

        #endregion

        #region CREDITS

        /// <summary>
        /// Like ShowPartnerSettings, this sets the title and hides all three containers.
        /// </summary>
        private void ShowCreditSettings()
        {
            titleText.Text = Language.Get("game_options_credits_title");
            langGO.SetActive(false);
            profilesGO.SetActive(false);
            gameOptionsGO.SetActive(false);
        }

        #endregion 

        #region LANGUAGE

        /// <summary>
        /// Shows only the language container.
        /// </summary>
        private void ShowLangSettings()
        {
            titleText.Text = Language.Get("language_languages");
            langGO.SetActive(true);
            profilesGO.SetActive(false);
            gameOptionsGO.SetActive(false);
        }

        #endregion

        /// <summary>
        /// Steps the music level down and wraps around over five levels. From 2 it becomes (2 - 1 +
        /// 5) % 5 = 1, and from 0 it becomes (0 - 1 + 5) % 5 = 4, the top level. The + max keeps
        /// the operand positive, because % in C# keeps the sign of a negative left side.
        /// </summary>
        public void AudioLeft()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int currentValue = (int)currentProfile.GetMusicLevel();
        
			int max = 5;
            currentValue = (currentValue - 1 + max) % max;   
			
            SetMusicFX((AudioLevel)currentValue);
        }

        /// <summary>
        /// Steps up and wraps. For example, 4 becomes (4 + 1) % 5 = 0.
        /// </summary>
        public void AudioRight()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int currentValue = (int)currentProfile.GetMusicLevel();
			
			int max =5;
            currentValue = (currentValue + 1) % max;

            SetMusicFX((AudioLevel)currentValue);
        }

        /// <summary>
        /// The same wrap-around over five levels as AudioLeft, for the effects volume.
        /// </summary>
        public void SoundLeft()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int currentValue = (int)currentProfile.GetSfxLevel();
		
			int max = 5;
            currentValue = (currentValue - 1 + max) % max;

            SetSoundFX((AudioLevel)currentValue);
        }

        public void SoundRight()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int currentValue = (int)currentProfile.GetSfxLevel();
        
			int max = 5;
            currentValue = (currentValue + 1) % max;

            SetSoundFX((AudioLevel)currentValue);
        }

        /// <summary>
        /// Left and right do the same thing for two-state settings: 1 becomes 0, and any other
        /// value becomes 1.
        /// </summary>
        public void LBDefaultLeft()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int currentValue = (int)currentProfile.GetLeaderboardState();

            currentValue = (currentValue == 1) ? 0 : 1;
            
			
            SetLBMode((ToggleValue)currentValue);
        }

        public void LBDefaultRight()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int currentValue = (int)currentProfile.GetLeaderboardState();
            currentValue = ( currentValue == 1 ) ? 0 : 1;
            
            
            SetLBMode((ToggleValue)currentValue);
        }

        /// <summary>
        /// Flips the auto-submit setting the same way. Both arrows give the same result.
        /// </summary>
        public void AutoSubmitLeft()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int currentValue = (int)currentProfile.GetAutoSubmitScore();
			
            currentValue = (currentValue == 1) ? 0 : 1;

            SetLBSubmitMode((ToggleValue)currentValue);
        }

        public void AutoSubmitRight()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            
            int currentValue = (int)currentProfile.GetAutoSubmitScore();
            currentValue = ( currentValue == 1 ) ? 0 : 1;
            
            SetLBSubmitMode((ToggleValue)currentValue);
        }

        /// <summary>
        /// Flips between steering values 0 and 1. SetSteering drops the change on the TV platforms.
        /// </summary>
        public void SteeringLeft()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

            int currentValue = (int)currentProfile.GetSteeringSystem();
            currentValue = (currentValue == 1) ? 0 : 1;
            SetSteering((SteeringSystem)currentValue);
        }

        public void SteeringRight()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int currentValue = (int)currentProfile.GetSteeringSystem();

            currentValue = (currentValue == 1) ? 0 : 1;

            SetSteering((SteeringSystem)currentValue);

            RRDebug.Log(currentValue);
        }

        /// <summary>
        /// Sensitivity uses the same five-step wrap as audio, so from 0 the left arrow gives 4.
        /// </summary>
        public void SensitivityLeft()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int currentValue = (int)currentProfile.GetSensitivityLevel();

			int max=5;
            currentValue = (currentValue - 1 + max) % max;
			
            SetSensitivity((SensitivityLevel)currentValue);
        }

        public void SensitivityRight()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int currentValue = (int)currentProfile.GetSensitivityLevel();
        
			int max = 5;
            currentValue = (currentValue + 1) % max;
			
            SetSensitivity((SensitivityLevel)currentValue);
        }

        public void VideoLeft()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int currentValue = (int)currentProfile.GetVideoRecording();

            currentValue = (currentValue == 1) ? 0 : 1;
            SetVideo((ToggleValue)currentValue);
        }

        public void VideoRight()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            int currentValue = (int)currentProfile.GetVideoRecording();

            currentValue = (currentValue == 1) ? 0 : 1;
            SetVideo((ToggleValue)currentValue);
            

        }   

        /// <summary>
        /// When the recorder is unsupported or disabled, the call does nothing at all: neither the
        /// label nor the profile value changes.
        /// </summary>
        private void SetVideo(ToggleValue value)
        {
            if (RRPlugins.GetInstance().Recorder.IsSupported() && RRPlugins.GetInstance().Recorder.Enabled)
            {
                GameObject lbGO = Utils.FindChildByName(gameOptionsGO, "VIDEO");
                GameObject tgGO = Utils.FindChildByName(lbGO, "TOGGLE_TEXT");
                SpriteText spriteText = null;

                spriteText = tgGO.GetComponent<SpriteText>();
                spriteText.Text = GetToggleValueTxt(value.ToString());

                currentProfile.SetVideoRecording(value);
            }
            
        }

       

        #region HOW_TO_PLAY

        /// <summary>
        /// Logs the click and asks for confirmation. The tutorial starts only from OnShowTutorial.
        /// </summary>
        public void HowToPlay()
        {
            var evt = new Dictionary<string, string>();
            evt.Add("MiscFeaturesClicked", "TutorialShowing" );
            RRPlugin.RRPlugins.GetInstance().Analytics.LogEventWithParameters( KEYS.LocalyticsEventTags.Options_MiscFeaturesClicked.ToString(), evt );

            PlaySoundById(UISound.CLICK_SOUND);

            PopUpController.GetInstance().ShowLargeYesNoPopup(Language.Get("tutorialv2_popup_desc_tutorial_start"),
                Language.Get("tutorialv2_popup_title_tutorial"), this, "OnShowTutorial", string.Empty, false, 0);

       }

        /// <summary>
        /// Remembers the current game mode in PRE_TUTORIAL_GAME_MODE before switching to Tutorial.
        /// It then queues a tutorial game whose game-over and quit both return to the main menu,
        /// and loads the low- or full-resolution tutorial scene according to RRQualitySettings.
        /// </summary>
        private void OnShowTutorial()
        {
            SnowboardConst.PRE_TUTORIAL_GAME_MODE = SnowboardConst.GAME_MODE;
            SnowboardConst.GAME_MODE = eSnowboardGameMode.Tutorial;
            RR_GameplayFramework.RRGameStartInfo gameRRInfo = new RRGameStartInfo();
            gameRRInfo.GameModePrefab = "SnowboardTutorialGame";
            gameRRInfo.GameOverScene = SnowboardConst.MAIN_MENU;
            gameRRInfo.GameQuitScene = SnowboardConst.MAIN_MENU;

            RRWorldInfo.Instance.SetPendingGame(gameRRInfo);

            if (RRQualitySettings.UseLowResScene)
            {
                StartCoroutine(LoadLevelByName("tutorial_LOWRES", true));
            }
            else
            {
                StartCoroutine(LoadLevelByName("tutorial", true));
            }
        }

        /// <summary>
        /// Logs the click and opens the trick list. Its open and done events reach OnPopupOpen and
        /// OnPopupDone, which were subscribed in OnEnableImpl.
        /// </summary>
        public void MoveList()
        {
            var evt = new Dictionary<string, string>();
            evt.Add("MiscFeaturesClicked", "TricklistShowing");
            RRPlugin.RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Options_MiscFeaturesClicked.ToString(), evt);

            PlaySoundById(UISound.CLICK_SOUND);

            SnowboardConst.ShowTrickList();
        }

       #endregion

        #region Own_MUSIC

        /// <summary>
        /// Logs the use and stops the UI music.
        /// </summary>
        public void OwnMusic()
        {

            var evt = new Dictionary<string, string>();
            evt.Add("MiscFeaturesClicked", "OwnMusicUse");
            RRPlugin.RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Options_MiscFeaturesClicked.ToString(), evt);

            PlaySoundById(UISound.CLICK_SOUND);
      
            UISoundController.GetInstance().StopUIMusic();
        }

        private void mediaPlayerFinished(int count)
        {
			Debug.Log("chose " + count + " songs");
        }

        

        private void mediaPlayerCancelled()
        {
            
        }

        #endregion

        #region UI_INIT

        /// <summary>
        /// Captures the resting local positions that the slide animations return to.
        /// </summary>
        private void SetDefaultPos()
        {
            continueBTNdefaultPos = continueBTN.transform.localPosition;
            titleGOdefaultPos = titleGO.transform.localPosition;
            settingsRightGOdefaultPos = settingsRightGO.transform.localPosition;
            settingsLeftGOdefaultPos = settingsLeftGO.transform.localPosition;
        }

        #endregion
        
        /// <summary>
        /// Refreshes the header after a purchase, and the stats only when the profile tab is
        /// visible.
        /// </summary>
        private void OnPurchaseDone( string id )
        {
            CleanUpShop();
            ConfigUserInfo();
			
			if (currentState == OptionMenuState.ProfileSettings)
            {
				DisplayProfileDetail();
			}
        }

        private void OnPurchaseCancel( string error )
        {
            Debug.Log( "OnPurchaseCancel: " + error );
            CleanUpShop();
        }

        private void OnPurchaseFailed( string error )
        {
            Debug.Log( "OnPurchaseFailed: " + error );
            CleanUpShop();
        }

        private void ShowBuyOverLay()
        {
        }

        private void CleanUpShop()
        {
        }

        #region STATE_TEXT

        /// <summary>
        /// Matches the level's enum name. Any name other than OFF, LOW, MEDIUM or HIGH gets the max
        /// label.
        /// </summary>
        private string GetAudioLevelTxt(string alText)
        {
            if (alText == "OFF")
                return Language.Get("game_options_sound_fx_level_off");

            if (alText == "LOW")
                return Language.Get("game_options_sound_fx_level_low");

            if (alText == "MEDIUM")
                return Language.Get("game_options_sound_fx_level_medium");

            if (alText == "HIGH")
                return Language.Get("game_options_sound_fx_level_high");

            return Language.Get("game_options_sound_fx_level_max");
        }

        /// <summary>
        /// Only OFF shows as disabled. Every other value shows as enabled.
        /// </summary>
        private string GetToggleValueTxt(string tvText)
        {
            if (tvText == "OFF")
                return Language.Get("game_options_lb_autosubmit_disabled");

            return Language.Get("game_options_lb_autosubmit_enabled");
        }

        /// <summary>
        /// OFF means a local leaderboard by default. Any other value means online.
        /// </summary>
        private string GetLBOnlineTxt(string valueText)
        {
            if (valueText == "OFF")
                return Language.Get("game_options_lb_default_local");

            return Language.Get("game_options_lb_default_online");
        }

        /// <summary>
        /// Maps quality names to labels, and anything unrecognised gets the highest label.
        /// </summary>
        private string GetQLevelTxt(string qlText)
        {
            if (qlText == "LOW")
                return Language.Get("game_options_quality_low");

            if (qlText == "LOWEST")
                return Language.Get("game_options_quality_lowest");

            if (qlText == "MEDIUM")
                return Language.Get("game_options_quality_medium");

            if (qlText == "HIGH")
                return Language.Get("game_options_quality_high");

            return Language.Get("game_options_quality_highest");
        }

        /// <summary>
        /// Sensitivity labels. Names other than LOWEST, LOW, MEDIUM and HIGH fall through to max.
        /// </summary>
        private string GetTruckLevelTxt(string tlText)
        {
            if (tlText == "LOWEST")
                return Language.Get("game_options_trucks_lowest");
            
            if (tlText == "LOW")
                return Language.Get("game_options_trucks_low");

            if (tlText == "MEDIUM")
                return Language.Get("game_options_trucks_medium");

            if (tlText == "HIGH")
                return Language.Get("game_options_trucks_high");

            return Language.Get("game_options_trucks_max");
        }

        /// <summary>
        /// Only STICK gets the stick label. Every other steering value is shown as tilt.
        /// </summary>
        private string GetSteeringSystemTxt(string ssText)
        {
            if (ssText == "STICK")
                return Language.Get("game_options_steering_stick");

            return Language.Get("game_options_steering_tilt");
        }

        #endregion


        #region FOR SWITCH Lang

        /// <summary>
        /// These wrappers exist because buttons and navigation entries call back by method name
        /// without arguments. Each one passes a fixed code to SwitchLanguage.
        /// </summary>
        private void SwitchToRussian()
        {
            SwitchLanguage(LanguageCode.RU);
        }
		private void SwitchToChinese()
		{
			SwitchLanguage(LanguageCode.ZH);
		}
        private void SwitchToDutch()
        {
            SwitchLanguage(LanguageCode.DE);
        }
        private void SwitchToEnglish()
        {
            SwitchLanguage(LanguageCode.EN);
        }
        private void SwitchToEspano()
        {
            SwitchLanguage(LanguageCode.ES);
        }
        private void SwitchToFrench()
        {
            SwitchLanguage(LanguageCode.FR);
        }
        private void SwitchToItalian()
        {
            SwitchLanguage(LanguageCode.IT);
        }
        private void SwitchToJap()
        {
            SwitchLanguage(LanguageCode.JA);
        }
        private void SwitchToKorean()
        {
            SwitchLanguage(LanguageCode.KO);
        }
        private void SwitchToPortugues()
        {
            SwitchLanguage(LanguageCode.PT);
        }

        #endregion

        /// <summary>
        /// Choosing another language turns off the old language's button, switches the language,
        /// stores it in the profile, and reloads the scene. Choosing the current one forces its
        /// toggle back ON, since the tap flipped it.
        /// </summary>
        private void SwitchLanguage( LanguageCode code)
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

            GameObject langBtn = langGO.transform.FindChild(Language.CurrentLanguage().ToString()).gameObject;
            UIStateToggleBtn tmpBtn = langBtn.GetComponent<UIStateToggleBtn>();
            if (Language.CurrentLanguage() != code)
            {
                tmpBtn.SetToggleState("OFF");
                Language.SwitchLanguage(code);
                currentProfile.profileLanguage = code;
                ReloadLanguagePrefabs();             
            }
            else
            {
                tmpBtn.SetToggleState("ON");
            }
        }

        /// <summary>
        /// A name that is not valid is replaced with "PLAYER" before the reload, and the popup
        /// prefab is rebuilt for the new language.
        /// </summary>
        private void ReloadLanguagePrefabs()
        {
            if (!Utils.IsValidPlayerName(currentProfile.GetPlayerName()))
            {
                    currentProfile.SetPlayerName("PLAYER");
            }

            PopUpController.GetInstance().RemakePrefab();

            // Other prefabs will be loaded when this level is reloaded.
            StartCoroutine(LoadLevelByName(SnowboardConst.OPTION_MENU, true));      
        }

        private void ShowInternetErrorPopup()
        {
            PopUpController.GetInstance().ShowSmallInfoPopup
            (
                Language.Get("popup_inapp_error_text"),
                Language.Get(EN_LANG.WARNING_TEXT)
            );
        }
		
        /// <summary>
        /// Offline, it shows the error popup. With a valid session, it logs out and sets the label
        /// back to the connect text. Otherwise it requests a login with the email read permission,
        /// and facebookLogin updates the label when that succeeds.
        /// </summary>
        private void OnFaceBook()
        {
            PlaySoundById(UISound.CLICK_SOUND);

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ShowInternetErrorPopup();
            }
            else
            {
                if (RRPlugins.GetInstance().Facebook.IsSessionValid())
                {
                    RRPlugins.GetInstance().Facebook.Logout();
                    m_facebookExt.SetTextByForce(Language.Get("game_options_profile_connected_fb"));
                }
                else
                {
                    string[] permissions = new string[1];
                    permissions[0] = "email";
                    RRPlugins.GetInstance().Facebook.LoginWithReadPermissions(permissions);
                }
            }

        }

        /// <summary>
        /// Mirrors OnFaceBook. A logout sets the label back at once, and a login updates it later
        /// through twitterLogin.
        /// </summary>
        private void OnTwitter()
        {
			
            PlaySoundById(UISound.CLICK_SOUND);

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ShowInternetErrorPopup();
            }
            else
            {
                if (RRPlugins.GetInstance().Twitter.IsLoggedIn())
                {
                    RRPlugins.GetInstance().Twitter.Logout();
                    m_twitterExt.SetTextByForce(Language.Get("game_options_profile_connected_tw"));
                }
                else
                {
                    RRPlugins.GetInstance().Twitter.Login();
                }
            }
        }

        /// <summary>
        /// Offline, it shows the error popup. Otherwise it reuses the text-entry popup for the
        /// email, with OnEmailEditConfirm and OnEmailEditCancel as its callbacks.
        /// </summary>
        private void OnEmail()
        {
            PlaySoundById(UISound.CLICK_SOUND);

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ShowInternetErrorPopup();
            }
            else
            {
                PopUpController.GetInstance().TakeUserName(string.Empty, this, "OnEmailEditConfirm", "OnEmailEditCancel", false, true, "popup_title_profile_name", "popup_new_profile_text");
            }
        }
		
        private void OnEmailEditCancel()
        {
        }
		
        /// <summary>
        /// Drops one trailing '|' from the entered text before checking it. A valid address is sent
        /// to the server in lower case, shown in upper case and stored as entered. An invalid one
        /// shows a yes/no popup whose yes calls OnEmail again.
        /// </summary>
        private void OnEmailEditConfirm(string email)
        {
            if (email.EndsWith("|"))
            {
                email = email.Substring(0, email.Length - 1);
            }			

            print("Email: " + email);

            bool test = GameUtil.IsValidEmail(email);

            if ( test )
            {
                string result = FormatEmailData(email.ToLower(), string.Empty);
                ServerManager.INSTANCE.UpdateEmail(result, Callback);
                
                m_emailId.GetComponent<RRTextController>().m_wrapMode = RRTextController.eWrapMode.cutend;
                
                m_emailId.Text = email.ToUpper();
                currentProfile.SetPlayerEmail( email );
            }
            else
            {
                PopUpController.GetInstance().ShowLargeYesNoPopup(Language.Get("text_invalid_email"), Language.Get("text_invalid"), this, "OnEmail");
            }
        }

        #region Twitter

        /// <summary>
        /// Called by the Twitter login event. It switches the label to the disconnect text.
        /// </summary>
        private void twitterLogin(string username)
        {
            m_twitterExt.SetTextByForce(Language.Get("game_options_profile_disconnect"));
        }

        #endregion

        #region FACEBOOK

    

        /// <summary>
        /// Called by the Facebook login event. It switches the label and then sends the account
        /// email to the server.
        /// </summary>
        private void facebookLogin()
        {
            m_facebookExt.SetTextByForce(Language.Get("game_options_profile_disconnect"));
            UpdateFaceBookID();
        }

        /// <summary>
        /// Requests the "me" graph object. On success the result is turned into JSON and read back
        /// as a Hashtable, and its "email" value is sent to the server in the Facebook-email field
        /// of FormatEmailData, with the plain email field left empty.
        /// </summary>
        private void UpdateFaceBookID()
        {
            Facebook.instance.graphRequest("me", HTTPVerb.GET, ( error , obj ) =>
            {
                if (error != null)
                {
                    Debug.Log("Facebook returned error!");
                    return;
                }

                if (obj != null)
                {
                    Hashtable hash = MiniJsonExtensions.hashtableFromJson(Json.encode(obj));

                    string fbUserId = hash["email"].ToString();
                    Debug.Log("fbUserId: " + fbUserId);

                    string result = FormatEmailData(string.Empty,fbUserId);
                    ServerManager.INSTANCE.UpdateEmail(result, UpdateFBCallback);
                }
            } );
        }

        /// <summary>
        /// A null or empty WWW error counts as success. Either way, the result is only logged.
        /// </summary>
        private void UpdateFBCallback( sServerResponse serverResp )
        {
            Debug.Log(serverResp.m_responseTime);
            WWW www = serverResp.m_resuestedWWW;
            if( www.error == null || www.error == string.Empty)
            {
                Debug.Log("Email Added!");
            }
            else
            {
                Debug.Log("ERROR:\n-------------------------\n" + www.error);
            }
        }
		#endregion

        #region EMAIL

        /// <summary>
        /// Builds a '#'-separated record with five fields: the device UUID, the plain email, the
        /// Facebook email, an MD5 of the UUID joined to the server key, and today's short date in
        /// the current culture. Any '#' is removed from both emails so it cannot be taken for a
        /// separator. One of the two email fields is usually empty.
        /// </summary>
        private static string FormatEmailData( string email  , string fbemail)
        {
            string uuid = GameUtil.GetUUID();
            string tmpEmail = email.Replace("#",string.Empty);
            string tmpEmail2 = fbemail.Replace("#", string.Empty);
            string hashResult = Encription.Md5Sum(uuid + KEYS.SERVER_HASH_KEY);
            System.DateTime t = System.DateTime.Now;
            string result = uuid + "#" + tmpEmail + "#" + tmpEmail2 + "#" + hashResult + "#" + t.ToShortDateString();

            return result;
        }

        /// <summary>
        /// The same success check as UpdateFBCallback. On success the server's reply text is
        /// logged.
        /// </summary>
        private void Callback( sServerResponse serverResp )
        {
            Debug.Log( serverResp.m_responseTime );
            WWW www = serverResp.m_resuestedWWW;
            if ( www.error == null || www.error == string.Empty )
            {
                string result = www.text;
                Debug.Log( result );
            }
            else
            {
                Debug.Log( "ERROR:\n---------------\n" + www.error );
            }
        }
        #endregion
        #region Link

        /// <summary>
        /// Goes through TryOpenURL, so the terms page also needs a connection and a confirmation.
        /// </summary>
        private void OnTermsSite()
        {
            TryOpenURL( "http://en.gamemaker.example/terms/" );
        }

        #endregion

        #region CONTOLLERS

        /// <summary>
        /// Back is ignored if another handler has already marked the event dirty, or while one of
        /// this menu's popups is open.
        /// </summary>
        private void OnControllerBack(ref EldaDor.LegacyInput.eInputEvent evt)
        {
            if (!evt.isDirty && !m_localPopupOpend)
            {
                OnBack();      
            }
        }		

        /// <summary>
        /// Remembers the focused entry and removes its highlight, so the menu under the popup does
        /// not show an active control.
        /// </summary>
        private void OnPopupOpen()
        {
            m_localPopupOpend = true;
            m_lastNav = currentNav;
            ItemDeselect();
        }

        /// <summary>
        /// Without a controller, only the flag is cleared. With one, focus returns to the
        /// remembered control, or FindNextNav picks one.
        /// </summary>
        private void OnPopupDone()
        {
            m_localPopupOpend = false;
            if (RRInput_Old.AnyActiveController())
            {
                if (m_lastNav != null)
                {
                    SetNavBy(m_lastNav.owner);
                }
                else
                {
                    FindNextNav();
                }
            }
        }

        /// <summary>
        /// Gamepad focus is not reopened while one of this menu's popups is up.
        /// </summary>
        protected override void OnGamePadOpen()
        {
            if (!m_localPopupOpend)
            {
                base.OnGamePadOpen();
            }
        }

        /// <summary>
        /// When gamepad focus closes, plain buttons clear their highlight through the base class. A
        /// toggle does so only if it is the selected tab, which is then forced back to ON. Any
        /// other toggle is left in its current state.
        /// </summary>
        protected override void OnGamePadClose()
        {
            if ( CanUseCaurrentNav )
            {
                UIStateToggleBtn tmpBtn = currentNav.owner.GetComponent<UIStateToggleBtn>();

                if ( tmpBtn == null )
                {
                    base.OnGamePadClose();
                }
                else if ( m_selectedTab != null && currentNav.owner == m_selectedTab )
                {
                    base.OnGamePadClose();
                    tmpBtn.SetToggleState( "ON" );
                }
            }
        }

        /// <summary>
        /// OK runs the focused entry's callback by name through SendMessage, which also reaches
        /// private methods. Pressing OK on the button of the language already in use does nothing,
        /// which avoids a needless scene reload.
        /// </summary>
        private void OnItemSelect(ref EldaDor.LegacyInput.eInputEvent evt)
        {
            if (!evt.isDirty && CanUseCaurrentNav && CanBeActiveNav())
            {		
	            if ((currentProfile.profileLanguage == LanguageCode.EN && currentNav.CallBack.ToLower() == "switchtoenglish")
	               || (currentProfile.profileLanguage == LanguageCode.FR && currentNav.CallBack.ToLower() == "switchtofrench")
                   || (currentProfile.profileLanguage == LanguageCode.IT && currentNav.CallBack.ToLower() == "switchtoitalian")
                   || (currentProfile.profileLanguage == LanguageCode.ES && currentNav.CallBack.ToLower() == "switchtoespano")
                   || (currentProfile.profileLanguage == LanguageCode.DE && currentNav.CallBack.ToLower() == "switchtodutch")
                   || (currentProfile.profileLanguage == LanguageCode.RU && currentNav.CallBack.ToLower() == "switchtorussian")
                   || (currentProfile.profileLanguage == LanguageCode.PT && currentNav.CallBack.ToLower() == "switchtoportugues")
                   || (currentProfile.profileLanguage == LanguageCode.KO && currentNav.CallBack.ToLower() == "switchtokorean")
                   || (currentProfile.profileLanguage == LanguageCode.ZH && currentNav.CallBack.ToLower() == "switchtochinese")
                   || (currentProfile.profileLanguage == LanguageCode.JA && currentNav.CallBack.ToLower() == "switchtojap"))
                {
                    return;
                }				
				SendMessage(currentNav.CallBack);
	        }
        }

        /// <summary>
        /// Moves focus to the neighbour in the given direction. It first restores the look of the
        /// control being left, depending on whether it is a toggle, a slider or a plain button, and
        /// then highlights the new one.
        /// </summary>
        private void OnChangeNavigation(RRInput_Old.eInputNavigation direction, ref EldaDor.LegacyInput.eInputEvent evt)
        {
            if ( CanUseCaurrentNav && CanBeActiveNav() && navButtonList.Count > 0 )
            {
                UIButtonNavigation tmpNav = GetNavigationObject(currentNav.owner, direction);
                
                if ( tmpNav != null )
                {
                    UIStateToggleBtn currentStateBtn = currentNav.owner.GetComponent<UIStateToggleBtn>();
                    UISlider currentSlider = currentNav.owner.GetComponent<UISlider>();
                    if ( currentStateBtn )
                    {
                        // A language button that is not the current language goes back to OFF. The
                        // own-music toggle goes OFF with its normal look unless own music is in
                        // use. The current language's button keeps ON and its hover look.
                        if ( currentNav.CallBack.ToLower().Contains("switchto") && currentStateBtn.name != Language.CurrentLanguage().ToString() )
                        {
                            currentStateBtn.SetToggleState("OFF");   
                        }
                        else if ( currentNav.CallBack.ToLower().Contains("ownmusic") && !currentProfile.IsUsingOwnMusic )
                        {
                            currentStateBtn.SetToggleState("OFF");  
                            toggleBtn.SetNormal();
                        }
                        else if (currentNav.CallBack.ToLower().Contains("switchtofrench") && currentProfile.profileLanguage == LanguageCode.FR)
                        {
                            currentStateBtn.SetToggleState("ON");
                            currentStateBtn.gameObject.GetComponent<UIButtonExtention>().SetHover();   
                        }
                        else if (currentNav.CallBack.ToLower().Contains("switchtoenglish") && currentProfile.profileLanguage == LanguageCode.EN)
                        {
                            currentStateBtn.SetToggleState("ON");
                            currentStateBtn.gameObject.GetComponent<UIButtonExtention>().SetHover();
                        }						
                    }
                    else if ( currentSlider )
                    {
		                GameObject knobGo = currentNav.owner.transform.Find( currentNav.owner.name + " - Knob" ).gameObject;
                        knobGo.GetComponent<UIScrollKnob>().SetControlState( UIButton.CONTROL_STATE.NORMAL );
                    }
                    else
                    {
                        SetUIControlState(currentNav.owner, false);
                    }

                    // From here on, currentNav is the target. currentStateBtn still refers to the
                    // control that was left.
                    currentNav = tmpNav;

                    UIStateToggleBtn tmpStateBtn = currentNav.owner.GetComponent<UIStateToggleBtn>();
                    UISlider tmpSlider = currentNav.owner.GetComponent<UISlider>();

                    if( tmpStateBtn )
                    {
                        // Moving onto a language button turns that button OFF. If the control just
                        // left is the current language's button, it is set back ON and its HOVER
                        // child is shown.
                        if( currentNav.CallBack.ToLower().Contains("switchto") )
                        {
                            tmpStateBtn.SetToggleState("OFF");

                            if ( currentStateBtn != null && currentStateBtn.name == Language.CurrentLanguage().ToString() )
                            {
                                currentStateBtn.SetToggleState("ON"); 

                                if (currentStateBtn.HasState("HOVER"))
                                {
                                    GameObject tmpGO = currentStateBtn.transform.FindChild("HOVER").gameObject;
                                      
                                    GameObject tmpGO2 = currentStateBtn.transform.FindChild("NORMAL").gameObject;

                                    tmpGO.SetActive(true);
                                    tmpGO2.SetActive(false);  
                                }                         
                            }
                        }
                        else if ( currentNav.CallBack.ToLower().Contains("ownmusic") && !currentProfile.IsUsingOwnMusic )
                        {
                            tmpStateBtn.SetToggleState("ON"); 
                            toggleBtn.SetHover();
                        }
                        else if (currentStateBtn)
                        {
                            OnItemSelect(ref evt);
                        }
                    }
                    else if (tmpSlider)
                    {
                        GameObject knobGo = currentNav.owner.transform.Find(currentNav.owner.name + " - Knob").gameObject;
                        knobGo.GetComponent<UIScrollKnob>().SetControlState(UIButton.CONTROL_STATE.OVER);
                    }
                    else
                    {
                        SetUIControlState( currentNav.owner , true );
                    }
                }
                else
                {
					// No neighbour in that direction: focus stays where it is and only a debug
					// line is printed.
					print("OnChangeNavigation -> " + direction.ToString() + " no Nav!" + currentNav.owner.name);
                }
            }
        }


        /// <summary>
        /// Sets or clears the highlight for the three supported control kinds. A button changes its
        /// control state and broadcasts SetHover/SetNormal to its children. A slider changes its
        /// knob, which is found by the name "&lt;owner&gt; - Knob". A toggle already ON is left as
        /// it is when highlighted, and any toggle is set OFF when cleared.
        /// </summary>
        protected override void SetUIControlState( GameObject target, bool active )
        {
            UIButton tmp = target.GetComponent<UIButton>();
            UISlider tmpSlider = target.GetComponent<UISlider>();
            UIStateToggleBtn tmpStateBtn = target.GetComponent<UIStateToggleBtn>();
            
            if ( active )
            {
                if ( tmp )
                {
                    tmp.SetControlState(UIButton.CONTROL_STATE.OVER);
                    target.BroadcastMessage( "SetHover",SendMessageOptions.DontRequireReceiver);
                }
                else if ( tmpSlider )
                {
		            GameObject knobGo = target.transform.Find( target.name + " - Knob" ).gameObject;
                    knobGo.GetComponent<UIScrollKnob>().SetControlState( UIButton.CONTROL_STATE.OVER );
                }
                else if ( tmpStateBtn )
                {
                    if ( tmpStateBtn.CurrentState() != "ON" ) 
                    {
                        if (tmpStateBtn.HasState("HOVER"))
                        {
                            tmpStateBtn.SetToggleState("HOVER");
                            GameObject tmpGO = tmpStateBtn.transform.FindChild("HOVER").gameObject;

                            GameObject tmpGO2 = tmpStateBtn.transform.FindChild("NORMAL").gameObject;

                            tmpGO.SetActive(false);
                            tmpGO2.SetActive(true);
                        }
                        else
                        {
                            tmpStateBtn.SetToggleState("ON");
                        }
                    }
                }
                else
                {
                    Debug.LogWarning ("UIButton, UISlider and UIStateToggleBtn are handled only!");
                }
            }
            else
            {
                if ( tmp )
                {
	                tmp.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                    target.BroadcastMessage( "SetNormal",SendMessageOptions.DontRequireReceiver);
                }
                else if ( tmpSlider )
                {
		            GameObject knobGo = target.transform.Find( target.name + " - Knob" ).gameObject;
                    knobGo.GetComponent<UIScrollKnob>().SetControlState( UIButton.CONTROL_STATE.NORMAL );
                }
                else if ( tmpStateBtn )
                {
                    tmpStateBtn.SetToggleState("OFF"); 
                }
                else
                {
                    Debug.LogWarning ("UIButton, UISlider and UIStateToggleBtn are handled only!");
                }
            }
        }

        #endregion

        #region Binding

        /// <summary>
        /// Binds to achievements unlock for updated EXP and user info
        /// </summary>
        /// <param name="aExpValue">The achievements EXP value.</param>
        private void AchievementUnlocked(int aExpValue)
        {
            // Each achievement unlock shown while the menu is open turns into EXP on this profile
            // through AddEXPToProfile.
            AddEXPToProfile(aExpValue);
        }

        #endregion

        #region Rolling EXP

        /// <summary>
        /// Formats the EXP then pending for rolling UI effect.
        /// </summary>
        /// <param name="expToGain">EXP to gain.</param>
        private void AddEXPToProfile(int expToGain)
        {
            // The generator turns the raw value into the actual reward. The label is updated
            // before AddEXP, so when the count-up starts the profile already holds the new total
            // and Update subtracts the gain to get the starting figure.
            long expGain = SnowboardEXPGenerator.GetEXPReward(currentProfile, expToGain);
            UpdateCashGain(expGain);
            currentProfile.AddEXP(expGain);
        }

        /// <summary>
        /// Updates the cash gain UI.
        /// </summary>
        /// <param name="amount">The amount.</param>
        private void UpdateCashGain(long amount)
        {
            // The amount is cast to int for storage. The "+N" label is shown at once. Each new
            // gain restarts the 3-second wait before counting, and it replaces the stored amount
            // instead of adding to it.
            m_cashGainAmount.Data = (int)amount;
            expSubTextExt.Hide(false);
            expSubTextExt.Text = "+" + string.Format(Language.Get("profile_exp_text"),
                        m_cashGainAmount.Data.ToString("N0", Language.GetCultureForCurrentLanguage()));

            CancelInvoke("HideCashGain");
            Invoke("HideCashGain", 3.0f);
        }

        /// <summary>
        /// Hides the cash gain.
        /// </summary>
        private void HideCashGain()
        {
            // Despite its name, this starts the count-up: the whole gain is loaded into
            // amountToRoll and Update takes over.
            isCalculatingEXP = true;
            amountToRoll = (float)m_cashGainAmount.Data;
        }

        /// <summary>
        /// While counting, each frame moves gain / (SESSION_TIME_ROLLING_TIME × 60) from the "+N"
        /// label to the total. For a gain of 300 and a rolling time of 2, that is 2.5 per frame
        /// over about 120 frames, so the total climbs from profileEXP − 300 up to profileEXP.
        /// </summary>
        private void Update()
        {
            if (isCalculatingEXP)
            {
                incrementEXP = (float)m_cashGainAmount.Data / (SnowboardConst.SESSION_TIME_ROLLING_TIME * 60f);
                amountToRoll -= incrementEXP;
                currentEXP += incrementEXP;
                expSubTextExt.Text = "+" + string.Format(Language.Get("profile_exp_text"),
                         amountToRoll.ToString("N0", Language.GetCultureForCurrentLanguage()));
                expText.Text = string.Format(Language.Get("profile_exp_text"),
                    (currentProfile.profileEXP - m_cashGainAmount.Data + currentEXP).ToString("N0", Language.GetCultureForCurrentLanguage()));

                // When the remainder reaches zero or goes below it, the counters are reset, the
                // gain label is hidden again, and ConfigProfile rewires the profile page.
                if (amountToRoll <= 0.0f)
                {
                    amountToRoll = 0.0f;
                    currentEXP = 0.0f;
                    incrementEXP = 0.0f;
                    isCalculatingEXP = false;

                    expSubTextExt.SendMessage("Hide", true);
                    ConfigProfile();
                }
            }
        }
        #endregion
    }
}

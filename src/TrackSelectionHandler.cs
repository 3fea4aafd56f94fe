/*
 * Drives the track selection menu. On Start it finds the prefab's child objects, wires button
 * handlers by method name, builds a controller navigation graph and shows the profile's current
 * track with a slide-in tween. Arrow buttons, swipes on the track picture and gamepad navigation
 * cycle the current track through the mode's ordered level list. ShowLevel then swaps Continue for
 * Purchase according to the track's lock state. Purchases spend profile EXP, achievement rewards
 * add it and start a timed roll-up that Update animates each frame, and the continue, back, shop,
 * leaderboard and tutorial actions log analytics before loading another scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using RRPlugin;
using EldaDor.LegacyInput;

namespace EldaDor.UI
{
    /// <summary>
    /// Holds references that Start finds once, and most handlers below assume Start has already run
    /// and set these fields.
    /// </summary>
    public class TrackSelectionHandler : UIController
    {
        /// <summary>
        /// ShowLevel sets this from the current track's unlock state, and IsLocked reads it to stop
        /// OnContinue from starting a locked track.
        /// </summary>
        private bool isLocked = false;

        /// <summary>
        /// True while the objectives panel opened by OnViewList is shown. While set, controller
        /// back closes the panel instead of leaving the screen, and OnGamePadOpen is suppressed.
        /// </summary>
        private bool isViewingAchievement = false;

        /// <summary>
        /// The main player's saved profile, cast in Start. The current track, EXP and purchases are
        /// all read from and written to it.
        /// </summary>
        private SnowboardPlayerProfile currentProfile;

        private GameObject profileGO;
        private GameObject buttonsGO;
        private GameObject bgLayerGO;
        private GameObject trackInfoGO;
        private GameObject achievementGO;

        private UIButton buyPtsBTN;
        private SpriteText expSubTextExt;
        private SpriteText expText;

        private GameObject backBTN;
        private GameObject continueBTN;
        private GameObject purchaseBTN;

        private GameObject scoreBTN;
        private GameObject viewlistBTN;
        private GameObject gamecenterBTN;
        private GameObject availableGO;

        private GameObject locationsGO;
        private GameObject achievementGroupGo;
        private GameObject trackUICompoGO;
        private GameObject panelBig;

        /// <summary>
        /// Start offset for the slide-in in ShowTrackInfo. It is used as the y of the locations
        /// group and as the x of the track panel, and each is then tweened back to its stored
        /// position over simulationTime seconds.
        /// </summary>
        private float xOffSet = 20f;
        private float simulationTime = 0.5f;

        private SpriteText costText;
        private SpriteText titleText;
        private SpriteText descText;
        private SpriteText achievText;

        private GameObject btnCloseGO;
        private GameObject achiListGO;
        private SpriteText achiTitleText;

        /// <summary>
        /// Ordered index last reached by NextLevel or PrevLevel.
        /// </summary>
        private int currentIndex = 0;

        private GameObject titleGO;

        private GameObject lockPadGO;

        /// <summary>
        /// Roll-up state for Update: amountToRoll counts down from the gain, currentEXP counts up
        /// by the same per-frame step, and isCalculatingEXP switches the animation on.
        /// </summary>
        private float amountToRoll = 0;
        private float incrementEXP = 0;
        private float currentEXP = 0;
        private bool isCalculatingEXP = false;

        /// <summary>
        /// Local positions captured by SetDefaultPos before ShowTrackInfo moves the groups off
        /// them; the tweens return to these values.
        /// </summary>
        private Vector3 scoreBTNdefaultPos = new Vector3();
        private Vector3 locationsGOdefaultPos = new Vector3();
        private Vector3 trackUICompoGOdefaultPos = new Vector3();
        private Vector3 gamecenterBTNdefaultPos = new Vector3();

        /// <summary>
        /// Most recent EXP gain, kept for the delayed roll-up. A new gain overwrites it rather than
        /// adding to it.
        /// </summary>
        private SecuredInt m_cashGainAmount = new SecuredInt();

        public TrackSelectionHandler()
        {
        }

        #region Overrides
        /// <summary>
        /// Sets the UI game state and prefabName before base.Awake runs, so the base already sees
        /// this screen's prefab name.
        /// </summary>
        public override void Awake()
        {
            SnowboardConst.GAME_STATE = GameState.UI;
            prefabName = "TRACK_SELECTION_";
            base.Awake();
        }

        /// <summary>
        /// Shared menu helper that carries track selection state across scenes, such as a newly
        /// unlocked track or the track stored before going to the shop.
        /// </summary>
        TrackSelectionHandlerHelper CachedHelper
        {
            get
            {
                return SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper;
            }
        }

        public override void Start()
        {
            // base.Start runs first, because the child lookups below search prefabGO.
            base.Start();
            currentProfile = RR_GameplayFramework.RRWorldInfo.Instance.GetMainPlayer().SavedProfile as SnowboardPlayerProfile;

            // A track unlocked elsewhere in the session becomes the current track once. Clearing
            // the flag keeps later visits from overriding the player's own choice.
            if (CachedHelper.SESSION_HAS_NEW_TRACK)
            {
                CachedHelper.SESSION_HAS_NEW_TRACK = false;
                currentProfile.SetCurrentTrack(CachedHelper.NEW_UNLOCKED_TRACK);
            }

            profileGO = Utils.FindChildByName(prefabGO, "PROFILE_INFO");
            buttonsGO = Utils.FindChildByName(prefabGO, "BUTTONS");
            bgLayerGO = Utils.FindChildByName(prefabGO, "BG_LAYER");
            trackInfoGO = Utils.FindChildByName(prefabGO, "TRACK_INFO");
            achievementGO = Utils.FindChildByName(prefabGO, "ACHIEVEMENT_INFO");
            locationsGO = Utils.FindChildByName(trackInfoGO, "LOCATIONS");
            trackUICompoGO = Utils.FindChildByName(trackInfoGO, "UI_COMPO");
            panelBig = Utils.FindChildByName(trackUICompoGO, "PANEL_BIG");

            // Order matters here. ConfigTrack fills the text and group fields that ShowLevel uses,
            // ConfigAchievement searches inside achievementGO before ShowTrackInfo deactivates it,
            // and SetDefaultPos must record resting positions before ShowTrackInfo offsets them.
            ConfigCommon();
            ConfigProfile();
            ConfigButtons();
            ConfigTrack();
            ConfigAchievement();
            SetDefaultPos();
            ShowTrackInfo();

            // A navigable button gets focus only when a controller is connected, so touch players
            // see no highlighted item.
            if (RRInput_Old.AnyActiveController())
            {
                FindNextNav();
            }

            // The flag is saved before the popup opens, so the tip is offered only once whatever
            // the answer. The answer comes back through the callbacks named OnTutorialYes and
            // OnTutorialNo.
            if (!currentProfile.GetHasShownTrackSelectionHandlerTip())
            {
                currentProfile.SetHasShownTrackSelectionHandlerTip(true);
                PopUpController.GetInstance().ShowLargeYesNoPopup(Language.Get("popup_tutorial_start_text"), Language.Get("popup_tutorial_title"),
                                                                  this, "OnTutorialYes", "OnTutorialNo", false, 0);
            }

            // Re-evaluates achievements on entry, against the profile as it stands after the
            // new-track switch above.
            CheckAchievementUnlock();

            RR_GameplayFramework.RRQualitySettings.ResetQualityBias();
        }
        #endregion

        #region Common Config
        /// <summary>
        /// Finds the lock pad shown over locked tracks and the screen title. Update and ShowLevel
        /// both depend on lockPadGO.
        /// </summary>
        private void ConfigCommon()
        {
            lockPadGO = Utils.FindChildByName(bgLayerGO, "LOCK_PAD");
            titleGO = Utils.FindChildByName(prefabGO, "TITLE_TEXT");
        }

        /// <summary>
        /// Handles a yes to the tutorial tip: logs the choice, then queues the tutorial game with
        /// the main menu as both its game over scene and its quit scene.
        /// </summary>
        void OnTutorialYes()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("TrackSelectionGoToTutorial", "Yes");
            RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.TrackSelection_GoToTutorial.ToString(), parameters);

            PlaySoundById(UISound.CLICK_SOUND);
            // The mode in use is kept in PRE_TUTORIAL_GAME_MODE before GAME_MODE becomes Tutorial.
            SnowboardConst.PRE_TUTORIAL_GAME_MODE = SnowboardConst.GAME_MODE;
            SnowboardConst.GAME_MODE = eSnowboardGameMode.Tutorial;
            RR_GameplayFramework.RRGameStartInfo gameStartInfo = new RR_GameplayFramework.RRGameStartInfo();
            gameStartInfo.GameModePrefab = "SnowboardTutorialGame";
            gameStartInfo.GameOverScene = SnowboardConst.MAIN_MENU;
            gameStartInfo.GameQuitScene = SnowboardConst.MAIN_MENU;
            RR_GameplayFramework.RRWorldInfo.Instance.SetPendingGame(gameStartInfo);

            // The quality settings pick the low-resolution tutorial scene whenever UseLowResScene
            // is set.
            if (RR_GameplayFramework.RRQualitySettings.UseLowResScene)
            {
                StartCoroutine(LoadLevelByName("tutorial_LOWRES", true));
            }
            else
            {
                StartCoroutine(LoadLevelByName("tutorial", true));
            }
        }

        /// <summary>
        /// Declining only records the answer; the menu stays as it is.
        /// </summary>
        void OnTutorialNo()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("TrackSelectionGoToTutorial", "No");
            RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.TrackSelection_GoToTutorial.ToString(), parameters);
        }
        #endregion

        #region Profile Config
        /// <summary>
        /// Rebuilds the name and total EXP labels from the profile and hides the gain/deduction
        /// label. It is called again to snap the labels to their final values after a roll-up or a
        /// purchase.
        /// </summary>
        private void ConfigProfile()
        {
            GameObject go = null;
            SpriteText st = null;
            go = Utils.FindChildByName(profileGO, "NAME");
            st = go.GetComponent<SpriteText>();
            st.Text = string.Format(Language.Get("profile_name_text"), currentProfile.GetPlayerName());
            go = Utils.FindChildByName(profileGO, "PTS");
            expText = go.GetComponent<SpriteText>();
            // N0 with the language's culture adds group separators and drops decimals, so 12345
            // shows as 12,345 under an English culture.
            expText.Text = string.Format(Language.Get("profile_exp_text"), (currentProfile.profileEXP).ToString("N0", Language.GetCultureForCurrentLanguage()));
            go = Utils.FindChildByName(profileGO, "EXP");
            expSubTextExt = go.GetComponent<SpriteText>();
            // Passing true hides the label until a gain or a deduction shows it again.
            expSubTextExt.SendMessage("Hide", true);
        }

        /// <summary>
        /// Redraws only the name label with the new name, using the same format string as
        /// ConfigProfile.
        /// </summary>
        protected override void ChangeNameText(string nameText)
        {
            GameObject go = null;
            SpriteText st = null;
            go = Utils.FindChildByName(profileGO, "NAME");
            st = go.GetComponent<SpriteText>();
            st.Text = string.Format(Language.Get("profile_name_text"), nameText);
        }

        /// <summary>
        /// Shows the gain label for exp, which starts the Update roll-up three seconds later,
        /// together with a success popup stating the amount.
        /// </summary>
        protected override void UpdateProfileExpInfo(int exp)
        {
            Debug.Log("Type: " + this.GetType().Name + " Scene: " + Application.loadedLevelName);
            UpdateCashGain(exp);
            PopUpController.GetInstance().ShowSmallInfoPopup(string.Format(Language.Get("popup_experience_points_text"), exp.ToString("N0", Language.GetCultureForCurrentLanguage())),
                                                                           Language.Get(EN_LANG.SUCCESSFUL_TEXT), this, string.Empty, false);
        }
        #endregion

        #region Buttons Config
        /// <summary>
        /// Binds each button's handler by method name, caches the buttons that other methods
        /// toggle, and registers the controller navigation graph. Each handler is named by a
        /// string, so the compiler does not check it against the methods here.
        /// </summary>
        private void ConfigButtons()
        {
            GameObject go = null;
            UIButton btn = null;

            #region back button config 
            go = Utils.FindChildByName(buttonsGO, "BTN_BACK");
            backBTN = go;
            btn = go.GetComponent<UIButton>();
            btn.scriptWithMethodToInvoke = this;
            btn.methodToInvoke = "OnBack";
            btn.touchScaleFactor = SnowboardConst.BACK_CONTINUE_BUTTON_SCALE;
            #endregion

            #region purchase button config 
            go = Utils.FindChildByName(buttonsGO, "BTN_PURCHASE");
            purchaseBTN = go;
            btn = go.GetComponent<UIButton>();
            btn.scriptWithMethodToInvoke = this;
            btn.methodToInvoke = "OnPurchase";
            btn.touchScaleFactor = SnowboardConst.PURCHASE_BUTTON_SCALE;
            #endregion

            #region continue button config 
            go = Utils.FindChildByName(buttonsGO, "BTN_CONTINUE");
            continueBTN = go;
            btn = go.GetComponent<UIButton>();
            btn.scriptWithMethodToInvoke = this;
            btn.methodToInvoke = "OnContinue";
            btn.touchScaleFactor = SnowboardConst.BACK_CONTINUE_BUTTON_SCALE;
            #endregion

            #region offer wall button config 
            go = Utils.FindChildByName(buttonsGO, "BTN_OFFER");
            btn = go.GetComponent<UIButton>();
            btn.scriptWithMethodToInvoke = this;
            btn.methodToInvoke = "OnMoreExp";
            GameObject offerWallBTN = go;
            offerWallBTN.SetActive(false);
            // Hide the view offers button if no ads are available at all
            if (RRMediation.RRMediationController.IsVaild())
            {
                if (!RRMediation.RRMediationController.INSTANCE.HasRewardSupport())
                {
                    offerWallBTN.SetActive(false);
                }
            }
            else
            {
                offerWallBTN.SetActive(false);
            }

            if (RREtcetera.IsAmazonFireTV() || RREtcetera.IsGoogleTV())
            {
                offerWallBTN.SetActive(false);
            }

            #endregion

            #region high score config & gamecenterconfig
            go = Utils.FindChildByName(buttonsGO, "BTN_HIGH_SCORE");
            scoreBTN = go;
            btn = go.GetComponent<UIButton>();
            btn.scriptWithMethodToInvoke = this;
            btn.methodToInvoke = "OnHighScore";

            // The alternate leaderboard button is always deactivated here; only BTN_GAME_CENTER is
            // wired to a handler.
            go = Utils.FindChildByName(buttonsGO, "BTN_GAME_CENTER_AMAZON");
            go.SetActive(false);

            go = Utils.FindChildByName(buttonsGO, "BTN_GAME_CENTER");
            gamecenterBTN = go;
            btn = go.GetComponent<UIButton>();
            btn.scriptWithMethodToInvoke = this;
            btn.methodToInvoke = "OnGameCenter";
            #endregion

            #region buy pts button config
            go = Utils.FindChildByName(buttonsGO, "BTN_BUY_PTS");
            buyPtsBTN = go.GetComponent<UIButton>();
            buyPtsBTN.scriptWithMethodToInvoke = this;
            buyPtsBTN.methodToInvoke = "OnBuyPts";
            buyPtsBTN.touchScaleFactor = new Vector3(2f, 2f, 1f);
            GameObject buyPtsGO = go;
            #endregion

            #region track nav config
            go = Utils.FindChildByName(buttonsGO, "BTN_LEFT_ARROW");
            GameObject prevTrackBTN = go;

            go = Utils.FindChildByName(buttonsGO, "BTN_RIGHT_ARROW");
            GameObject nextTrackBTN = go;

            go = Utils.FindChildByName(buttonsGO, "BTN_VIEW_LIST");
            GameObject viewListBTN = go;
            #endregion

            #region track info config
            // The objective info button opens the objectives panel through OnViewList, the same
            // handler the view list button uses.
            go = Utils.FindChildByName(buttonsGO, "BTN_OBJECTIVE_INFO");
            buyPtsBTN = go.GetComponent<UIButton>();
            buyPtsBTN.scriptWithMethodToInvoke = this;
            buyPtsBTN.methodToInvoke = "OnViewList";
            GameObject viewObjBTN = go;
            #endregion

            #region Nav Buttons
            // Each AddNavButton call registers a focusable button with four neighbour lists and
            // the callback name that OnItemSelect sends when the button is chosen. Continue and
            // purchase appear together in the neighbour lists because ShowLevel keeps exactly one
            // of them active.
            AddNavButton(continueBTN, new GameObject[] { buyPtsGO, backBTN }, null, new GameObject[] { offerWallBTN, nextTrackBTN },
                         null, "OnContinue",
                         NavigationAction.HighLightItem, NavigationAction.HighLightItem);

            AddNavButton(purchaseBTN, new GameObject[] { buyPtsGO, backBTN }, null, new GameObject[] { nextTrackBTN },
                         null, "OnPurchase",
                         NavigationAction.HighLightItem, NavigationAction.HighLightItem);

            AddNavButton(buyPtsGO, new GameObject[] { backBTN }, new GameObject[] { continueBTN, purchaseBTN }, new GameObject[] { offerWallBTN, nextTrackBTN },
                         null, "OnBuyPts",
                         NavigationAction.HighLightItem, NavigationAction.HighLightItem);

            AddNavButton(backBTN, null, new GameObject[] { buyPtsGO, continueBTN, purchaseBTN }, new GameObject[] { viewObjBTN },
                         null, "OnBack",
                         NavigationAction.HighLightItem, NavigationAction.HighLightItem);

            AddNavButton(prevTrackBTN, null, new GameObject[] { nextTrackBTN }, new GameObject[] { viewListBTN }, new GameObject[] { viewObjBTN }, "PrevLevel",
                         NavigationAction.HighLightItem, NavigationAction.HighLightItem);

            AddNavButton(nextTrackBTN, new GameObject[] { prevTrackBTN }, null, new GameObject[] { viewListBTN },
                         new GameObject[] { offerWallBTN, buyPtsGO, continueBTN, purchaseBTN },
                         "NextLevel",
                         NavigationAction.HighLightItem, NavigationAction.HighLightItem);

            AddNavButton(viewListBTN, null, new GameObject[] { scoreBTN }, null, new GameObject[] { nextTrackBTN, purchaseBTN }, "OnViewList",
                         NavigationAction.HighLightItem, NavigationAction.HighLightItem);

            AddNavButton(scoreBTN, new GameObject[] { viewListBTN }, new GameObject[] { gamecenterBTN }, null, new GameObject[] { nextTrackBTN, purchaseBTN }, "OnHighScore",
                         NavigationAction.HighLightItem, NavigationAction.HighLightItem);

            AddNavButton(gamecenterBTN, new GameObject[] { scoreBTN }, null, null, new GameObject[] { nextTrackBTN, purchaseBTN }, "OnGameCenter",
                         NavigationAction.HighLightItem, NavigationAction.HighLightItem);

            AddNavButton(viewObjBTN, new GameObject[] { backBTN }, new GameObject[] { offerWallBTN, buyPtsGO }, new GameObject[] { prevTrackBTN },
                         new GameObject[] { backBTN }, "OnViewList",
                         NavigationAction.HighLightItem, NavigationAction.HighLightItem);

            AddNavButton(offerWallBTN, new GameObject[] { viewObjBTN, backBTN }, new GameObject[] { buyPtsGO }, new GameObject[] { nextTrackBTN },
                         new GameObject[] { buyPtsGO }, "OnMoreExp",
                         NavigationAction.HighLightItem, NavigationAction.HighLightItem);
            #endregion
        }
        #endregion
       
        #region Track Selection
        /// <summary>
        /// Gate for actions that need an unlocked track. When the track is locked it plays the
        /// locked sound, shows the locked info popup and returns true so the caller stops.
        /// </summary>
        private bool IsLocked()
        {
            if (isLocked)
            {
                PlaySoundById(UISound.LOCKED_SOUND);
                PopUpController.GetInstance().ShowLargeInfoPopup(Language.Get(EN_LANG.LOCKED_INFO), Language.Get(EN_LANG.LOCK_TEXT), this, null, -1L);

                return true;
            }
            return false;
        }
        /// <summary>
        /// Shows "-pts" under the EXP total for 1.5 seconds. Cancelling any pending hide first
        /// gives a new deduction its full time, so an older timer cannot cut it short.
        /// </summary>
        private void ShowPTSDeduction(int pts)
        {
            expSubTextExt.SendMessage("Hide", false);
            expSubTextExt.Text = string.Format(Language.Get("profile_exp_text"), "-" + pts.ToString("N0", Language.GetCultureForCurrentLanguage()));
            CancelInvoke("HidePTSDeduction");
            Invoke("HidePTSDeduction", 1.5f);
        }

        private void HidePTSDeduction()
        {
            Debug.Log("HidePTSDeduction");
            expSubTextExt.SendMessage("Hide", true);
        }
        #endregion

        #region Continue Button
        /// <summary>
        /// Returns to the character scene without any checks.
        /// </summary>
        private void OnBack()
        {
            PlaySoundById(UISound.BACK_SOUND);
            StartCoroutine(LoadLevelByName(SnowboardConst.CHARA_MOD, true));
        }

        /// <summary>
        /// Starts a run. It refuses locked tracks, then logs the character, outfit and board both
        /// per track and for all tracks, logs the favourite track, queues the game and loads the
        /// track scene.
        /// </summary>
        private void OnContinue()
        {
            if (IsLocked())
            {
                return;
            }

            Dictionary<string, string> analyticsParams = new Dictionary<string, string>();
            analyticsParams.Add("CharacterUsed", SnowboardGameDatabase.Instance.GetCharacterDefinition(currentProfile.GetCurrentCharacterID()).LocalyticName);
            analyticsParams.Add("OutfitUsed", SnowboardGameDatabase.Instance.GetCharacterDefinition(currentProfile.GetCurrentCharacterID()).Outfits[currentProfile.GetCharacterProgress(currentProfile.GetCurrentCharacterID()).outfitIndex].LocalyticName);
            analyticsParams.Add("BoardUsed", SnowboardGameDatabase.Instance.GetBoardDefinition(currentProfile.GetCurrentBoardID()).LocalyticName);
            RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Tracks_UserSelections.ToString() + "_" + currentProfile.GetCurrentLevelDefinition().LocalyticName, analyticsParams);

            Dictionary<string, string> allTracksParams = new Dictionary<string, string>();
            allTracksParams.Add("CharacterUsed", SnowboardGameDatabase.Instance.GetCharacterDefinition(currentProfile.GetCurrentCharacterID()).LocalyticName);
            allTracksParams.Add("OutfitUsed", SnowboardGameDatabase.Instance.GetCharacterDefinition(currentProfile.GetCurrentCharacterID()).Outfits[currentProfile.GetCharacterProgress(currentProfile.GetCurrentCharacterID()).outfitIndex].LocalyticName);
            allTracksParams.Add("BoardUsed", SnowboardGameDatabase.Instance.GetBoardDefinition(currentProfile.GetCurrentBoardID()).LocalyticName);
            RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Tracks_UserSelections.ToString() + "_AllTracks", allTracksParams);

            Dictionary<string, string> favouriteTrackParams = new Dictionary<string, string>();
            favouriteTrackParams.Add("FavouriteTrack", currentProfile.GetCurrentLevelDefinition().LocalyticName);
            RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Tracks_FavouriteTrack.ToString(), favouriteTrackParams);

            // Counts the sessions started until the first bundle purchase.
            if (!currentProfile.HasPurchasedFirstBundle)
                currentProfile.TotalSessionsBeforeIAP++;

            PlaySoundById(UISound.CONTINUE_SOUND);
            RR_GameplayFramework.RRGameStartInfo gameStartInfo = new RR_GameplayFramework.RRGameStartInfo();
            gameStartInfo.GameModePrefab = currentProfile.GetCurrentLevelDefinition().GameModePrefab;
            // Lite builds send both game over and quit to the upgrade scene. Full builds show
            // session results and quit back to this scene, whose name is read before the load
            // starts.
            if (eSnowboardAppBuildType.Lite == SnowboardConst.APP_TYPE)
            {
                gameStartInfo.GameOverScene = SnowboardConst.UPGRADE_LITE;
                gameStartInfo.GameQuitScene = SnowboardConst.UPGRADE_LITE;
            }
            else
            {
                gameStartInfo.GameOverScene = SnowboardConst.SESSION_RESULT;
                gameStartInfo.GameQuitScene = Application.loadedLevelName;
            }
            RR_GameplayFramework.RRWorldInfo.Instance.SetPendingGame(gameStartInfo);

            // The loading screen receives the base scene name even when the _LOWRES variant is the
            // one loaded below.
            LoadingScreenHandler.LevelToLoad = currentProfile.GetCurrentLevelDefinition().SceneName;

            if (RR_GameplayFramework.RRQualitySettings.UseLowResScene)
            {
                StartCoroutine(LoadLevelByName(currentProfile.GetCurrentLevelDefinition().SceneName + "_LOWRES", true));
            }
            else
            {
                StartCoroutine(LoadLevelByName(currentProfile.GetCurrentLevelDefinition().SceneName, true));
            }

            // Turns off the plugin handler's IAP popups once the level load has been started.
            SnowboardPluginHandler.GetInstance.IAPPopupEnabled = false;
        }
        #endregion

        #region High Score Button
        /// <summary>
        /// Stores this scene as the one the leaderboard returns to and hides the leaderboard's
        /// continue button before loading the leaderboard.
        /// </summary>
        void OnHighScore()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("TrackSelectionButtonsClicked", "Leaderboard");
            RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.TrackSelection_ButtonClicked.ToString(), parameters);

            PlaySoundById(UISound.CLICK_SOUND);
            SnowboardMenuHelper.Instance.LeaderBoardHandlerHelper.KEY_LEADERBOARD_LOADER = Application.loadedLevelName;
            SnowboardMenuHelper.Instance.LeaderBoardHandlerHelper.LeaderboardHasContinueBtn = false;
            StartCoroutine(LoadLevelByName(SnowboardConst.LEADER_BOARD, true));
        }
        #endregion

        #region Track Information
        /// <summary>
        /// Wires the view list and arrow buttons and caches the text objects and groups that
        /// ShowLevel fills, so it must run before the first ShowLevel.
        /// </summary>
        private void ConfigTrack()
        {
            GameObject go = null;
            UIButton btn = null;

            #region view list button
            go = Utils.FindChildByName(buttonsGO, "BTN_VIEW_LIST");
            viewlistBTN = go;
            btn = go.GetComponent<UIButton>();
            btn.scriptWithMethodToInvoke = this;
            btn.methodToInvoke = "OnViewList";
            #endregion

            #region prev btn button config
            go = Utils.FindChildByName(buttonsGO, "BTN_LEFT_ARROW");
            btn = go.GetComponent<UIButton>();
            btn.scriptWithMethodToInvoke = this;
            btn.methodToInvoke = "PrevLevel";
            btn.touchScaleFactor = new Vector3(2.5f, 2, 1f);
            #endregion

            #region next btn button config
            go = Utils.FindChildByName(buttonsGO, "BTN_RIGHT_ARROW");
            btn = go.GetComponent<UIButton>();
            btn.scriptWithMethodToInvoke = this;
            btn.methodToInvoke = "NextLevel";
            btn.touchScaleFactor = new Vector3(2.5f, 2, 1f);
            #endregion

            #region Unlock info config
            availableGO = Utils.FindChildByName(trackUICompoGO, "AVAILABLE_TEXT");

            go = Utils.FindChildByName(trackUICompoGO, "DESC_TEXT");
            descText = go.GetComponent<SpriteText>();

            go = Utils.FindChildByName(trackUICompoGO, "TITLE_TEXT");
            titleText = go.GetComponent<SpriteText>();

            go = Utils.FindChildByName(trackUICompoGO, "COST_TEXT");
            costText = go.GetComponent<SpriteText>();

            go = Utils.FindChildByName(trackInfoGO, "COMPLETED_TEXT");
            achievText = go.GetComponent<SpriteText>();
            #endregion

            #region edit
            achievementGroupGo = Utils.FindChildByName(trackUICompoGO, "ACHIEVEMENT_GROUP");
            #endregion
        }

        /// <summary>
        /// Shows the current track's unlock hint in a tips popup.
        /// </summary>
        void OnHowUnlock()
        {
            PlaySoundById(UISound.CLICK_SOUND);
            PopUpController.GetInstance().ShowLargeInfoPopup(currentProfile.GetCurrentLevelDefinition().HowToUnlock, Language.Get(EN_LANG.TIPS_TITLE));
        }

        /// <summary>
        /// Entry point for buying the current track, reached from the purchase button, a double tap
        /// on the lock pad or a controller select.
        /// </summary>
        void OnPurchase()
        {
            PlaySoundById(UISound.CLICK_SOUND);
            // The player has enough EXP when the balance minus the price is zero or more, so a
            // balance equal to the price can buy: 500 EXP against a price of 500 gives 0 and opens
            // the confirm popup. Only the two unlock types below show a popup, and any other type
            // gets the click sound as its only response.
            if ((currentProfile.profileEXP - currentProfile.GetCurrentLevelDefinition().Price) >= 0)
            {
                switch (currentProfile.GetCurrentLevelDefinition().UnlockType)
                {
                    case SnowboardLevelDefinition.eUnlockType.progress_or_purchased:
                        PopUpController.GetInstance().ShowLargeYesNoPopup(Language.Get("text_speed_pass_body"),
                                                                          Language.Get("text_speed_pass"),
                                                                          this, "OnPurchaseConfirm", null, true, currentProfile.GetCurrentLevelDefinition().Price);
                        break;
                    case SnowboardLevelDefinition.eUnlockType.purchased:
                        PopUpController.GetInstance().ShowLargeYesNoPopup(Language.Get("text_buy_circuit"),
                                                                          Language.Get("popup_confirm_title"),
                                                                          this, "OnPurchaseConfirm", null, true, currentProfile.GetCurrentLevelDefinition().Price);
                        break;
                }
            }
            else
            {
                // When EXP is short it offers the shop, and the answer comes back through
                // OnGoToShopYes or OnGoToShopNo.
                PopUpController.GetInstance().ShowPurchaseMoney(this, "OnGoToShopYes", "OnGoToShopNo", currentProfile.GetCurrentLevelDefinition().Price); // Don't have enough
            }
        }

        /// <summary>
        /// Logs the yes, then leaves for the shop the same way the buy points button does.
        /// </summary>
        void OnGoToShopYes()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("TrackSelectionGoToShopWhenOutOfMoney", "Yes");
            RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.TrackSelection_GotToShopWhenOutOfMoney.ToString(), parameters);

            OnBuyPts();
        }

        void OnGoToShopNo()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("TrackSelectionGoToShopWhenOutOfMoney", "No");
            RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.TrackSelection_GotToShopWhenOutOfMoney.ToString(), parameters);
        }

        /// <summary>
        /// Shows "+amount" and schedules HideCashGain in three seconds. A second gain in that time
        /// replaces the stored amount and restarts the wait. In the default unchecked context, the
        /// (int) cast keeps only the low 32 bits of a long outside the int range.
        /// </summary>
        void UpdateCashGain(long amount)
        {
            m_cashGainAmount.Data = (int)amount;
            expSubTextExt.Hide(false);
            expSubTextExt.Text = "+" + string.Format(Language.Get("profile_exp_text"), m_cashGainAmount.Data.ToString("N0", Language.GetCultureForCurrentLanguage()));
            CancelInvoke("HideCashGain");
            Invoke("HideCashGain", 3f);
        }

        /// <summary>
        /// Starts the roll-up in Update, which counts amountToRoll down from the stored gain.
        /// </summary>
        void HideCashGain()
        {
            isCalculatingEXP = true;
            amountToRoll = m_cashGainAmount.Data;
        }

		/// <summary>
		/// Double-tap state, the rectangle around the lock pad and the last touch position, all
		/// rewritten on each Update.
		/// </summary>
		bool isDoubleTapped = false;
		Rect lockBox;
		Vector3 inputPos = new Vector3();
		
		// Update is called once per frame
		void Update () {
			if (Input.touchCount > 0) {	
				// When several fingers are down, the last touch in the list decides both the
				// double-tap flag and the position. The second tap counts once, in the frame it lands.
				for (int i = 0; i < Input.touchCount; i++) {
					Touch touch = Input.GetTouch(i);
					inputPos = touch.position;
					if (touch.tapCount == 2 && touch.phase == TouchPhase.Began) {
						isDoubleTapped = true;
					}
					else {
						isDoubleTapped = false;
					}
				}
			}
			else {
				isDoubleTapped = false;
			}
			
			// A double tap on the visible lock pad counts as pressing purchase. The hit rectangle
			// is rebuilt each time from the button's centre, width and height through the first UI
			// camera, so it follows the pad if the pad moves.
			if (isDoubleTapped && lockPadGO.activeSelf) {
				UIButton uiBtn = lockPadGO.GetComponent<UIButton>();
				lockBox = GameUtil.CreateRectAroundUIShape(uiBtn.GetCenterPoint(), uiBtn.width, uiBtn.height, 2, 2,
														   UIManager.instance.uiCameras[0].camera);
				if (lockBox.Contains(inputPos)) {
					OnPurchase();
				}
			}
			
			// Per-frame roll-up. The step is the gain divided by SESSION_TIME_ROLLING_TIME times
			// 60, so a gain of 600 with a rolling time of 2 moves 5 per Update and takes 120
			// Updates. The total label shows profileEXP minus the gain plus the amount rolled so
			// far: a total of 1,600 after a 600 gain starts at 1,000 and reads 1,050 after ten
			// steps.
			if (isCalculatingEXP) {
                incrementEXP = m_cashGainAmount.Data / (SnowboardConst.SESSION_TIME_ROLLING_TIME * 60f);
				amountToRoll -= incrementEXP;
				currentEXP += incrementEXP;
				expSubTextExt.Text = "+" + string.Format(Language.Get("profile_exp_text"), amountToRoll.ToString("N0", Language.GetCultureForCurrentLanguage()));
				expText.Text = string.Format(Language.Get("profile_exp_text"), (currentProfile.profileEXP - m_cashGainAmount.Data + currentEXP).ToString("N0", Language.GetCultureForCurrentLanguage()));
				// The last step can overshoot below zero, so the state is reset here and
				// ConfigProfile redraws the exact total in place of the accumulated float.
				if (amountToRoll <= 0) {
					amountToRoll = 0;
					currentEXP = 0;
					incrementEXP = 0;
					isCalculatingEXP = false;
					expSubTextExt.SendMessage("Hide", true);
					ConfigProfile();
				}
			}
		}
		
		/// <summary>
		/// A confirmed purchase spends the price, records the track as bought and logs it. It then
		/// shows the deduction and redraws the total after 1.5 seconds, the same delay that hides
		/// the deduction label.
		/// </summary>
		void OnPurchaseConfirm()
        {
            PlaySoundById(UISound.PURCHASE_CONFIRM);
            currentProfile.RemoveEXP(currentProfile.GetCurrentLevelDefinition().Price);
            currentProfile.AddNewLevelPurchase(currentProfile.GetCurrentTrack());

            Dictionary<string, string> analyticsParams = new Dictionary<string, string>();
            analyticsParams.Add("TrackSelectionTrackPurchased", SnowboardGameDatabase.Instance.GetLevelDefinition(currentProfile.GetCurrentTrack()).LocalyticName);
            RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.TrackSelection_TrackPurchased.ToString(), analyticsParams);

            ShowPTSDeduction(currentProfile.GetCurrentLevelDefinition().Price);
            Invoke("ConfigProfile", 1.5f);
            // ShowLevel re-reads the lock state so the buttons and the lock pad match the
            // purchase, and achievements are then checked against the changed profile.
            ShowLevel(currentProfile.GetCurrentTrack());
            CheckAchievementUnlock();
        }

        /// <summary>
        /// Calls IsUnlocked on each achievement definition's component against the profile and
        /// discards the results, then calls GetAchievement on the achievement controller. EXP from
        /// the controller's queue reaches this screen through AchievementUnlocked, which
        /// OnEnableImpl subscribes.
        /// </summary>
        private void CheckAchievementUnlock()
        {
            foreach (GameObject go in SnowboardGameDatabase.Instance.AchievementDefinitions)
            {
                RR_GameplayFramework.RRAchievement achievement = go.GetComponent<RR_GameplayFramework.RRAchievement>();
                achievement.IsUnlocked(currentProfile);
            }

            SnowboardAchievementController.instance.GetAchievement();
        }

        /// <summary>
        /// Opens the objectives panel for the current track and fills the rows named 1 to 5 with
        /// descriptions and ON/OFF marks. The loop is fixed at five, so a track with more
        /// objectives shows only its first five.
        /// </summary>
        private void OnViewList()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("TrackSelectionButtonsClicked", "Objectives");
            RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.TrackSelection_ButtonClicked.ToString(), parameters);

            GameObject go = null;
            SpriteText st = null;
            UIStateToggleBtn toggle = null;

            achievementGO.SetActive(true);

            for (int i = 0; i < 5; i++)
            {
                go = Utils.FindChildByName(achiListGO, (i + 1).ToString());
                st = Utils.FindChildByName(go, "TEXT").GetComponent<SpriteText>();
                st.Text = currentProfile.GetCurrentLevelDefinition().GetAchievementDescription(i);
                toggle = Utils.FindChildByName(go, "MARK").GetComponent<UIStateToggleBtn>();

                if (currentProfile.GetCurrentLevelDefinition().IsAchievementUnlocked(i, currentProfile))
                {
                    toggle.SetToggleState("ON");
                }
                else
                {
                    toggle.SetToggleState("OFF");
                }
                // Disabling the toggle makes the mark display-only, so tapping a row does not flip
                // it.
                toggle.controlIsEnabled = false;
            }

            achiTitleText.Text = Language.Get("popup_objectives_title");
            PlaySoundById(UISound.CLICK_SOUND);

            isViewingAchievement = true;

            // With a controller connected, focus is pushed onto the close button, and
            // OnAchievementClose pops it back.
            if (RRInput_Old.AnyActiveController())
            {
                PushNavBy(btnCloseGO.gameObject);
            }
        }

        /// <summary>
        /// Caches the panel title and the list, and routes both the close button and the big panel
        /// to OnAchievementClose, so either one closes the panel. The close button is registered as
        /// a nav item with no neighbours.
        /// </summary>
        private void ConfigAchievement()
        {
            GameObject go = null;
            UIButton btn = null;

            go = Utils.FindChildByName(achievementGO, "TITLE_TEXT");
            achiTitleText = go.GetComponent<SpriteText>();

            achiListGO = Utils.FindChildByName(achievementGO, "LIST");

            btnCloseGO = Utils.FindChildByName(achievementGO, "BTN_CLOSE");
            btn = btnCloseGO.GetComponent<UIButton>();
            btn.scriptWithMethodToInvoke = this;
            btn.methodToInvoke = "OnAchievementClose";

            go = Utils.FindChildByName(achievementGO, "PANEL_BIG");
            btn = go.GetComponent<UIButton>();
            btn.scriptWithMethodToInvoke = this;
            btn.methodToInvoke = "OnAchievementClose";

            #region Nav Buttons
            AddNavButton(btnCloseGO.gameObject, null, null, null, null, "OnAchievementClose",
                        NavigationAction.HighLightItem, NavigationAction.HighLightItem);
            #endregion
        }

        /// <summary>
        /// Clears the viewing flag so that controller back and OnGamePadOpen behave normally again,
        /// then hides the panel.
        /// </summary>
        private void OnAchievementClose()
        {
            isViewingAchievement = false;
            PlaySoundById(UISound.CLICK_SOUND);
            achievementGO.SetActive(false);
            if (RRInput_Old.AnyActiveController())
            {
                PopNav();
            }
        }

        /// <summary>
        /// Hides the objectives panel and slides the track display in. The locations drop from y =
        /// xOffSet to their stored y with a spring ease, and the track panel moves from x = xOffSet
        /// to its stored x linearly, both over simulationTime (0.5 s). The current level is then
        /// shown.
        /// </summary>
        private void ShowTrackInfo()
        {
            achievementGO.SetActive(false);
            locationsGO.transform.localPosition = new Vector3(locationsGO.transform.localPosition.x,
                                                              xOffSet, locationsGO.transform.localPosition.z);
            iTween.MoveTo(locationsGO, iTween.Hash("y", locationsGOdefaultPos.y,
                                                   "islocal", true,
                                                   "time", simulationTime,
                                                   "easeType", "spring"
                                                  )
                         );

            trackUICompoGO.transform.localPosition = new Vector3(xOffSet,
                                                                 trackUICompoGO.transform.localPosition.y,
                                                                 trackUICompoGO.transform.localPosition.z);
            iTween.MoveTo(trackUICompoGO, iTween.Hash("x", trackUICompoGOdefaultPos.x,
                                                      "islocal", true,
                                                      "time", simulationTime,
                                                      "easeType", "linear"
                                                     )
                         );
            ShowLevel(currentProfile.GetCurrentLevelDefinition().ID);

            
        }

        /// <summary>
        /// Advances to the next track in the mode's order, using LiteOrder in Lite builds and Order
        /// otherwise, and wraps at the end: with 5 levels, index 4 becomes (4 + 1) % 5 = 0. A mode
        /// with zero levels makes the modulo throw DivideByZeroException.
        /// </summary>
        private void NextLevel()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

            int index = 0;
            if (eSnowboardAppBuildType.Lite == SnowboardConst.APP_TYPE)
            {
                index = currentProfile.GetCurrentLevelDefinition().LiteOrder;
            }
            else
            {
                index = currentProfile.GetCurrentLevelDefinition().Order;
            }

            int levelCount = SnowboardGameDatabase.Instance.GetModeLevelCount(SnowboardConst.GAME_MODE);
            index = (index + 1) % levelCount;
            // The profile's current track is set before ShowLevel, because ShowLevel finds the
            // location picture and the texts from the profile and not from its argument.
            currentProfile.SetCurrentTrack(SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(index, SnowboardConst.GAME_MODE, false).ID);
            ShowLevel(currentProfile.GetCurrentTrack());
            currentIndex = index;
        }

        private void PrevLevel()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

            int index = 0;
            if (eSnowboardAppBuildType.Lite == SnowboardConst.APP_TYPE)
            {
                index = currentProfile.GetCurrentLevelDefinition().LiteOrder;
            }
            else
            {
                index = currentProfile.GetCurrentLevelDefinition().Order;
            }

            int levelCount = SnowboardGameDatabase.Instance.GetModeLevelCount(SnowboardConst.GAME_MODE);
            // Adding levelCount keeps the left operand non-negative, so index 0 with 5 levels
            // gives (0 - 1 + 5) % 5 = 4 rather than the negative remainder -1 that C# would give.
            index = (index - 1 + levelCount) % levelCount;
            currentProfile.SetCurrentTrack(SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(index, SnowboardConst.GAME_MODE, false).ID);
            ShowLevel(currentProfile.GetCurrentTrack());
            currentIndex = index;
        }
        #endregion

        #region Buy Pts Button
        /// <summary>
        /// Stores the current track and marks a pending selection in the shared helper before
        /// loading the shop. The helper is reached through a singleton instance, not through this
        /// scene's objects.
        /// </summary>
        private void OnBuyPts()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("TrackSelectionButtonsClicked", "BuyPoints");
            RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.TrackSelection_ButtonClicked.ToString(), parameters);

            PlaySoundById(UISound.CLICK_SOUND);
            CachedHelper.lastTrackID = currentProfile.GetCurrentTrack();
            CachedHelper.HasSelection = true;
            StartCoroutine(LoadLevelByName(SnowboardConst.SKATE_SHOP, true));
		}
		#endregion
		
		#region Helper
		/// <summary>
		/// Renders the profile's current track. It hides every location picture, shows the one
		/// named after the track ID and attaches the swipe handler to it, fills the title, the
		/// description and the "unlocked/total" objectives text, and then sets the lock state. The
		/// trackID argument is only used to store the current track in the unlocked branch.
		/// </summary>
		private void ShowLevel(string trackID)
        {
            GameObject go = null;
            UIButton btn = null;

            
            // DontRequireReceiver lets the broadcast pass over children that have no Hide handler.
            locationsGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
            go = Utils.FindChildByName(locationsGO, currentProfile.GetCurrentTrack());
            go.SendMessage("Hide", false);

            btn = go.GetComponent<UIButton>();
            btn.SetInputDelegate(OnInputChange);

            titleText.Text = currentProfile.GetCurrentLevelDefinition().Name;
            descText.Text = currentProfile.GetCurrentLevelDefinition().Description;
            achievText.Text = currentProfile.GetCurrentLevelDefinition().GetAchievementUnlockedCount(currentProfile) + "/" + currentProfile.GetCurrentLevelDefinition().GetAchievementCount();

            // A locked track shows the cost, the purchase button, the lock pad and the unlock hint
            // in place of Continue and the available label, and an unlocked track reverses each of
            // these.
            isLocked = !currentProfile.GetCurrentLevelDefinition().IsUnlocked(currentProfile);

            if (isLocked)
            {
                costText.Text = Language.Get("char_selection_cost_text") + " " + string.Format(Language.Get("char_selection_btn_cost_exp"), (currentProfile.GetCurrentLevelDefinition().Price).ToString("N0", Language.GetCultureForCurrentLanguage()));
                continueBTN.SetActive(false);
                purchaseBTN.SetActive(true);
                lockPadGO.SetActive(true);
                achievementGroupGo.SetActive(true);
                // Transform.Find with a plain name searches direct children only, so INFO_TEXT
                // must sit directly under ACHIEVEMENT_GROUP.
                SpriteText t = achievementGroupGo.transform.Find("INFO_TEXT").GetComponent<SpriteText>();
                t.Text = currentProfile.GetCurrentLevelDefinition().HowToUnlock;
                availableGO.SetActive(false);
            }
            else
            {
                costText.Text = string.Empty;
                continueBTN.SetActive(true);
                purchaseBTN.SetActive(false);
                lockPadGO.SetActive(false);
                availableGO.SetActive(true);
                currentProfile.SetCurrentTrack(trackID);

                achievementGroupGo.SetActive(false);
            }
        }

        /// <summary>
        /// Records the resting local positions. Start calls it once, before ShowTrackInfo moves the
        /// groups.
        /// </summary>
        private void SetDefaultPos()
        {
            scoreBTNdefaultPos = scoreBTN.transform.localPosition;
            locationsGOdefaultPos = locationsGO.transform.localPosition;
            trackUICompoGOdefaultPos = trackUICompoGO.transform.localPosition;
        }

        /// <summary>
        /// Opens the platform leaderboard for the current track's leaderboard id.
        /// </summary>
        private void OnGameCenter()
        {
            RRPlugins.GetInstance().GameNetwork.ShowLeaderboard(currentProfile.GetCurrentLevelDefinition().LeaderboardGCId);
        }

        /// <summary>
        /// Skips the base gamepad-open handling while the objectives panel is open.
        /// </summary>
        protected override void OnGamePadOpen()
        {
            if (!isViewingAchievement)
            {
                base.OnGamePadOpen();
            }
        }

        /// <summary>
        /// Binds the input events and subscribes the popup, tutorial and achievement events, and
        /// OnDisableImpl removes each of them.
        /// </summary>
        protected override void OnEnableImpl()
        {
            RRInput_Old.Instance.BindNavigateEvent(OnChangeNavigation);
            RRInput_Old.Instance.BindOkEvent(OnItemSelect);
            RRInput_Old.Instance.BindCancelEvent(OnControllerBack);
            RRInput_Old.Instance.BindDeviceBackEvent(OnControllerBack);

            PopUpController.onPopupOpen += OnPopupOpen;
            PopUpController.onPopupDone += OnPopupDone;
            // Tutorial open and done reuse the popup handlers, so focus is saved and restored the
            // same way as for popups.
            TutorialHandler.onTutorialDone += new TutorialHandler.TutorialEventHandler(OnPopupDone);
            TutorialHandler.onTutorialOpen += new TutorialHandler.TutorialEventHandler(OnPopupOpen);
            SnowboardAchievementController.OnAchievementQueueComplete += AchievementUnlocked;
        }

        /// <summary>
        /// Input unbinding is skipped while the application is quitting, but the static event
        /// removals always run. Removing a freshly created TutorialEventHandler works because
        /// delegates compare equal by target and method.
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

            PopUpController.onPopupOpen -= OnPopupOpen;
            PopUpController.onPopupDone -= OnPopupDone;

            TutorialHandler.onTutorialDone -= new TutorialHandler.TutorialEventHandler(OnPopupDone);
            TutorialHandler.onTutorialOpen -= new TutorialHandler.TutorialEventHandler(OnPopupOpen);
            SnowboardAchievementController.OnAchievementQueueComplete -= AchievementUnlocked;
        }

        /// <summary>
        /// Restores the UI music, the input and the banner ad after a video ad request is
        /// cancelled.
        /// </summary>
        private void MediationController_videoAdRequestCancelledEvent()
        {
            UISoundController.GetInstance().ResumeUIMusic();
            ClearVideoInputLock();
            if (RRPlugins.GetInstance().MediationController.IsImplemented())
            {
                RRPlugins.GetInstance().MediationController.ShowBannerAd(false, false);
            }
        }

        /// <summary>
        /// Unlocks UI input, then clears any remaining input lock.
        /// </summary>
        private void ClearVideoInputLock()
        {
            UIManager.instance.UnlockInput(false);
            UIManager.instance.ClearInputLock();
        }

        public void HandleOfferWallFailed()
        {
            PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_inapp_error_text"), Language.Get(EN_LANG.FAILED_TEXT));
        }
        #endregion
        #region Ad
        /// <summary>
        /// Refreshes the mediation offer when a controller instance exists, then shows the reward
        /// popup, whose choices call OnWatchVideo and OnShowOfferWall by name.
        /// </summary>
        private void OnMoreExp()
        {
            PlaySoundById(UISound.CLICK_SOUND);

            // Update mediation request at the end of the last session
            if (RRMediation.RRMediationController.INSTANCE != null)
                RRMediation.RRMediationController.INSTANCE.RequestOffer();
			
            PopUpController.GetInstance().ShowRewardPopup(this, "OnWatchVideo", "OnShowOfferWall");
        }

        bool m_wantedToWatch = false;
        void OnWatchVideo()
        {
        }

        void OnShowOfferWall()
        {
        }

        void HandleVideoAdReady()
        {
        }

        /// <summary>
        /// Always clears the input lock, and shows the no-video message only when m_wantedToWatch
        /// is set.
        /// </summary>
        void HandleVideoAdFailed()
        {
            UIManager.instance.ClearInputLock();
            if (m_wantedToWatch)
            {
                PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("reward_video_player_novideo"), Language.Get("reward_popup_sessionresults_title"));
            }
        }
        #endregion

        #region EventControl
        long expToAdd;
        /// <summary>
        /// Handler for the achievement controller's queue-complete event. It converts the raw value
        /// through SnowboardEXPGenerator.GetEXPReward for this profile, then credits the result.
        /// </summary>
        private void AchievementUnlocked(int aExpValue)
        {
            expToAdd = aExpValue;
            expToAdd = SnowboardEXPGenerator.GetEXPReward(currentProfile, expToAdd);
            AddAchievementEXPToProfile();
        }

        /// <summary>
        /// EXP goes into the profile before UpdateCashGain, which is what Update's roll-up relies
        /// on when it subtracts the gain from the already increased total. expToAdd is set back to
        /// zero afterwards.
        /// </summary>
        private void AddAchievementEXPToProfile()
        {
            currentProfile.AddEXP(expToAdd);
            UpdateCashGain(expToAdd);
            expToAdd = 0;
        }

        private void ResetNativepopup()
        {
        }

        private void playerFailedToAuthenticate(string error)
        {
        }
        #endregion

        #region PointerHandling
        /// <summary>
        /// Swipe on the shown location picture. On release or tap, the drag vector from the press
        /// to the current position is measured, and a length over LONG_SWIPE_DX switches track,
        /// with zero or positive x going to the next one. The length includes y, so a long, mostly
        /// vertical drag also switches.
        /// </summary>
        void OnInputChange(ref POINTER_INFO ptr)
        {
            if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
            {
                Vector3 dist = ptr.devicePos - ptr.origPos;

                Debug.Log(dist + " mag: " + dist.magnitude);
                if (dist.magnitude > SnowboardConst.LONG_SWIPE_DX)
                {
                    if (dist.x >= 0)
                        NextLevel();
                    else
                        PrevLevel();
                }
            }
        }

        /// <summary>
        /// isDirty marks an event that was already consumed. Otherwise back closes the objectives
        /// panel when it is open, and leaves the screen when it is not.
        /// </summary>
        private void OnControllerBack(ref eInputEvent evt)
        {
            if (!evt.isDirty)
            {
                if (isViewingAchievement)
                {
                    OnAchievementClose();
                }
                else
                {
                    OnBack();
                }
            }
        }

        UIButtonNavigation m_lastNav;
        /// <summary>
        /// Saves the focused item and removes its highlight while a popup or tutorial is up.
        /// </summary>
        private void OnPopupOpen()
        {
            m_lastNav = currentNav;
            ItemDeselect();
        }

        private void OnPopupDone()
        {
            if (RRInput_Old.AnyActiveController())
            {
                // don't go to previous if it's disabled
                if (m_lastNav != null && m_lastNav.owner != null && m_lastNav.owner.activeInHierarchy)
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
        /// Sends the focused item's callback name to this GameObject, but only when the current nav
        /// can be used and may be active. Events already consumed are ignored.
        /// </summary>
        private void OnItemSelect(ref eInputEvent evt)
        {
            if (!evt.isDirty)
            {
                if (CanUseCaurrentNav && CanBeActiveNav())
                {
                    SendMessage(currentNav.CallBack);
                }
            }
        }
        #region scrap dpad code
        /// <summary>
        /// Moves focus to the neighbour in the given direction. The old item's highlight is cleared
        /// unless it is a toggle, and a new toggle is selected at once only when focus came from
        /// another toggle; any other new item is highlighted.
        /// </summary>
        private void OnChangeNavigation(RRInput_Old.eInputNavigation direction, ref eInputEvent evt)
        {
            if (CanUseCaurrentNav && CanBeActiveNav())
            {
                // An empty navigation list leaves focus where it is.
                if (navButtonList.Count > 0)
                {
                    UIButtonNavigation nav = GetNavigationObject(currentNav.owner, direction);
                    if (nav != null)
                    {
                        //HANDLE UISTATETOGGLE TRANSITION BACK TO NORMAL STATE
                        UIStateToggleBtn oldToggleBtn = currentNav.owner.GetComponent<UIStateToggleBtn>();
                        if (oldToggleBtn)
                        {
                            //Do nothing..wait for select fire to reset
                        }
                        else
                        {
                            SetUIControlState(currentNav.owner, false);
                        }

                        currentNav = nav;

                        //PreSelect if applicable
                        UIStateToggleBtn toggleBtn = currentNav.owner.GetComponent<UIStateToggleBtn>();
                        if (toggleBtn)
                        {
                            if(oldToggleBtn)
                            {
                                OnItemSelect(ref evt);
                            }
                        }
                        else
                        {
                            SetUIControlState(currentNav.owner, true);
                        }
                    }
                    else
                    {
                        // There is no neighbour in that direction, so focus stays put and a
                        // message is printed.
                        print("OnChangeNavigation -> " + direction + " no Nav!");
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}

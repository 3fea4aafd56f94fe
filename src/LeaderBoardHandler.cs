/*
 * Shows a leaderboard screen where the player pages through a ring of boards and views each one
 * from local records or from a server request. The ring holds career first, then every Freestyle,
 * BigAir and Halfpipe level, then best combo. Start builds the parallel id and key lists, picks
 * the first board from the previous scene, wires buttons and gamepad navigation, then calls SyncLB
 * to pick local or online mode from the saved profile. Arrow buttons, horizontal swipes and
 * gamepad input all move currentIndex and reload the board in the mode held by the static
 * currentState. Online loads go through PullServerData, and Callback fills at most 15 rows only
 * when the reply's job id matches the newest request and the screen is still online.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using RR_GameplayFramework;
using EldaDor.LegacyInput;
using UnityEngine;

namespace EldaDor.UI
{
    public class LeaderBoardHandler : UIController
    {
        /// <summary>
        /// Online and Local pick where the rows come from. NotDefine is the starting value and the
        /// value OnBack sets when the screen is left; OnPrevStage and OnNextStage treat it like
        /// Local.
        /// </summary>
        private enum LBState
        {
            Online = 0,
            Local,
            NotDefine
        }

        /// <summary>
        /// Both names are added to the id and key lists as themselves, so they mark the first and
        /// last entries of the ring.
        /// </summary>
        private const string LEADERBOARD_NAME_BEST_COMBO = "BESTCOMBO";
        private const string LEADERBOARD_NAME_CAREER = "CAREER";

        /// <summary>
        /// Looked up on every read. ResfreshLeaderboardList adds career first, so this is 0 once
        /// the list is built.
        /// </summary>
        private int CareerIndex
        {
            get { return m_arLeaderboardIdList.IndexOf(LEADERBOARD_NAME_CAREER); }
        }

        /// <summary>
        /// Best combo is added last, so this is the list's Count minus one once the list is built.
        /// </summary>
        private int BestComboIndex
        {
            get { return m_arLeaderboardIdList.IndexOf(LEADERBOARD_NAME_BEST_COMBO); }
        }

        /// <summary>
        /// The helper keeps LastIndex, the loader scene key and the continue-button flag across
        /// scene loads, so a return visit can reopen the same board.
        /// </summary>
        private LeaderBoardHandlerHelper CachedHelper
        {
            get { return SnowboardMenuHelper.Instance.LeaderBoardHandlerHelper; }
        }

        public override void Awake()
        {
            SnowboardConst.GAME_STATE = GameState.UI;
            prefabName = "LEADER_BOARD_";
            base.Awake();
        }

        /// <summary>
        /// Given in reference layout units and scaled once in Start. For example, with WIDTH_RATIO
        /// 2 the x of 32 becomes 64 and the width of 413 becomes 826.
        /// </summary>
        Rect swipeArea = new Rect(32, 44, 413f, 233f);
        bool startedTouch;
        Vector2 touchStartPoint, touchEndPoint;

        Vector3 titlePos = Vector3.zero;
        GameObject profileGO;
        GameObject buttonsGO;
        GameObject lbinfoGO;
        GameObject scoresGO;
        GameObject riderTitleGO;
        GameObject highScoreTitleGO;
        GameObject highScoreShiftTitleGO;
        UIStateToggleBtn localBTN;
        UIStateToggleBtn onlineBTN;
        /// <summary>
        /// These default positions are captured in ConfigLBInfo and ConfigScores and are the
        /// targets that LeaderboardSlideIn tweens back to.
        /// </summary>
        Vector3 lbinfoGOdefaultPos;
        Vector3 scoresGOdefaultPos;
        SpriteText expText;

        /// <summary>
        /// Index into both m_arLeaderboardIdList and m_arLeaderboardKeyList. The arrow handlers
        /// wrap it around the ends of the ring.
        /// </summary>
        int currentIndex;

        SnowboardPlayerProfile currentProfile;
        UIButton buyPtsBTN;
        SpriteText lbTypeText;
        SpriteText worldRankText;
        SpriteText lbTitleText;
        SpriteText rankText;
        GameObject listGO;

        /// <summary>
        /// Duration in seconds of each panel's slide-in tween.
        /// </summary>
        float simulationTime = .35f;
        /// <summary>
        /// Rank text from the last accepted server reply. PopulateLB copies it into rankText, which
        /// only online mode shows.
        /// </summary>
        string userRank = "0";

        /// <summary>
        /// The order of steps matters. The lists must be built before any index lookup, and the
        /// Config calls must run before SyncLB because SyncLB uses rankText, the toggles,
        /// lbTitleText and titlePos that they set up.
        /// </summary>
        public override void Start()
        {
            base.Start();

            currentProfile = (SnowboardPlayerProfile)RRWorldInfo.Instance.GetMainPlayer().SavedProfile;

            profileGO = Utils.FindChildByName(prefabGO, "PROFILE_INFO");
            buttonsGO = Utils.FindChildByName(prefabGO, "BUTTONS");
            lbinfoGO = Utils.FindChildByName(prefabGO, "LB_INFO");
            scoresGO = Utils.FindChildByName(prefabGO, "SCORES");
            GameObject panelScoreGO = Utils.FindChildByName(scoresGO, "PANEL_SCORE");
            riderTitleGO = Utils.FindChildByName(panelScoreGO, "TEXT_CHAR_NAME");
            highScoreTitleGO = Utils.FindChildByName(panelScoreGO, "TEXT_HIGH_SCORES");
            highScoreShiftTitleGO = Utils.FindChildByName(panelScoreGO, "TEXT_HIGH_SCORES_SHIFT");

            ResfreshLeaderboardList();

            // Picks the opening board. After a session result it is the track just played, or the
            // multiplayer level; after level selection it is the current track; from the main menu
            // it is career; otherwise it is the index saved in the helper. All branches except the
            // main-menu one also save the choice as LastIndex.
            string prevSceneName = SnowboardMenuHelper.Instance.KEY_PREV_SCENE;
            if (prevSceneName == SnowboardConst.SESSION_RESULT)
            {
                if (RRWorldInfo.Instance.previousGameResults.isMultiplayerGame == false)
                { // Current track
                    // The track value is matched against the id list, not the key list.
                    currentIndex = m_arLeaderboardIdList.IndexOf(currentProfile.GetCurrentTrack());
                    CachedHelper.LastIndex = currentIndex;
                }
                else
                { // Multiplayer track
                    currentIndex = m_arLeaderboardIdList.IndexOf(RRWorldInfo.Instance.previousGameResults.levelID);
                    CachedHelper.LastIndex = currentIndex;
                }
            }
            else if (prevSceneName == SnowboardConst.LEVEL_SELECTION)
            {
                currentIndex = m_arLeaderboardIdList.IndexOf(currentProfile.GetCurrentTrack());
                CachedHelper.LastIndex = currentIndex;
            }
            else if (prevSceneName == SnowboardConst.MAIN_MENU)
            {
                currentIndex = CareerIndex;
            }
            else
            {
                currentIndex = CachedHelper.LastIndex;
            }

            ConfigProfile();
            ConfigButtons();
            ConfigLBInfo();
            ConfigScores();

            //resfresh settings!!!
            swipeArea.x *= SnowboardConst.WIDTH_RATIO;
            // x and y are scaled by the same ratios as width and height, so the rectangle stays in
            // the same space as the touch positions tested in Update.
            swipeArea.y *= SnowboardConst.HEIGHT_RATIO;
            swipeArea.width *= SnowboardConst.WIDTH_RATIO;
            swipeArea.height *= SnowboardConst.HEIGHT_RATIO;

            Debug.Log(currentProfile.GetLeaderboardState());
            // A saved state of 0 opens in local mode. Any other value opens online, which starts a
            // server request right away.
            if ((int)currentProfile.GetLeaderboardState() == 0)
            {
                SyncLB(LBState.Local); //refresh state labels
            }
            else
            {
                SyncLB(LBState.Online); //refresh state labels
            }

            // Runs after SyncLB, so the panels slide in with their title and rows already set.
            LeaderboardSlideIn();

            // FindNextNav is invoked by name 0.3 seconds later, and only when a controller is
            // active.
            if (RRInput_Old.AnyActiveController() == true)
            {
                Invoke("FindNextNav", 0.3f);
            }
        }

        /// <summary>
        /// Each panel first snaps to local y 20 and then springs back to its stored default y over
        /// simulationTime. The defaults must already be captured, because an unset Vector3 field is
        /// zero.
        /// </summary>
        void LeaderboardSlideIn()
        {
            // LB
            lbinfoGO.transform.localPosition = new Vector3(lbinfoGO.transform.localPosition.x, 20f, lbinfoGO.transform.localPosition.z);
            iTween.MoveTo(lbinfoGO, iTween.Hash("y", lbinfoGOdefaultPos.y, "islocal", true, "time", simulationTime, "easeType", "spring"));
            // Scores
            scoresGO.transform.localPosition = new Vector3(scoresGO.transform.localPosition.x, 20f, scoresGO.transform.localPosition.z);
            iTween.MoveTo(scoresGO, iTween.Hash("y", scoresGOdefaultPos.y, "islocal", true, "time", simulationTime, "easeType", "spring"));
        }

        /// <summary>
        /// Fills the name and experience labels and hides the EXP label. Experience uses the N0
        /// format in the current language's culture, so 12345 shows as "12,345" under an English
        /// culture.
        /// </summary>
        void ConfigProfile()
        {
            GameObject txtGO = null;
            SpriteText text = null;

            // Player Name
            txtGO = Utils.FindChildByName(profileGO, "NAME");
            text = txtGO.GetComponent<SpriteText>();
            text.Text = string.Format(Language.Get("profile_name_text"), currentProfile.GetPlayerName());

            // Experience Points
            txtGO = Utils.FindChildByName(profileGO, "PTS");
            expText = txtGO.GetComponent<SpriteText>();
            expText.Text = string.Format(Language.Get("profile_exp_text"), currentProfile.profileEXP.ToString("N0", Language.GetCultureForCurrentLanguage()));

            // Experience Points (AMAZON)
            txtGO = Utils.FindChildByName(profileGO, "EXP");
            text = txtGO.GetComponent<SpriteText>();
            text.SendMessage("Hide", true);
        }

        /// <summary>
        /// Rewrites only the name label, using the text passed in rather than the name stored in
        /// the profile.
        /// </summary>
        protected override void ChangeNameText(string nameText)
        {
            GameObject txtGO = null;
            SpriteText text = null;

            // Player Name
            txtGO = Utils.FindChildByName(profileGO, "NAME");
            text = txtGO.GetComponent<SpriteText>();
            text.Text = string.Format(Language.Get("profile_name_text"), nameText);

        }

        /// <summary>
        /// The label is rebuilt from the profile's total experience, while exp, the amount passed
        /// in, appears only in the popup message.
        /// </summary>
        protected override void UpdateProfileExpInfo(int exp)
        {
            GameObject txtGO = null;

            // Experience Points
            txtGO = Utils.FindChildByName(profileGO, "PTS");
            expText = txtGO.GetComponent<SpriteText>();
            expText.Text = string.Format(Language.Get("profile_exp_text"), currentProfile.profileEXP.ToString("N0", Language.GetCultureForCurrentLanguage()));

            PopUpController.GetInstance().ShowSmallInfoPopup(string.Format(Language.Get("popup_experience_points_text"), exp.ToString("N0", Language.GetCultureForCurrentLanguage())), 
                Language.Get(EN_LANG.SUCCESSFUL_TEXT), this, string.Empty, false);
        }

        /// <summary>
        /// Each control is given this script and a method name that it invokes by name. The same
        /// names are registered as navigation callbacks below, so renaming a handler breaks both
        /// taps and gamepad selection.
        /// </summary>
        void ConfigButtons()
        {
            GameObject backGO = null, contGO = null, leftGO = null, rightGO = null, helpGO = null, gameCenterGO = null, buyPtsGO = null;
            UIButton uiButton = null;

            backGO = Utils.FindChildByName(buttonsGO, "BTN_BACK");
            uiButton = backGO.GetComponent<UIButton>();
            uiButton.scriptWithMethodToInvoke = this;
            uiButton.methodToInvoke = "OnBack";
            uiButton.touchScaleFactor = SnowboardConst.BACK_CONTINUE_BUTTON_SCALE;

            contGO = Utils.FindChildByName(buttonsGO, "BTN_CONTINUE");
            uiButton = contGO.GetComponent<UIButton>();
            uiButton.scriptWithMethodToInvoke = this;
            uiButton.methodToInvoke = "OnContinue";
            // A hidden continue button is still registered for gamepad navigation further down.
            if (CachedHelper.LeaderboardHasContinueBtn == false)
            {
                uiButton.SendMessage("Hide", true);
            }
            uiButton.touchScaleFactor = SnowboardConst.BACK_CONTINUE_BUTTON_SCALE;

            leftGO = Utils.FindChildByName(buttonsGO, "BTN_LEFT_ARROW");
            uiButton = leftGO.GetComponent<UIButton>();
            uiButton.scriptWithMethodToInvoke = this;
            uiButton.methodToInvoke = "OnPrevStage";
            // The arrows get a wider touch scale of 2.5 by 2.
            uiButton.touchScaleFactor = new Vector3(2.5f, 2f, 1);

            rightGO = Utils.FindChildByName(buttonsGO, "BTN_RIGHT_ARROW");
            uiButton = rightGO.GetComponent<UIButton>();
            uiButton.scriptWithMethodToInvoke = this;
            uiButton.methodToInvoke = "OnNextStage";
            uiButton.touchScaleFactor = new Vector3(2.5f, 2f, 1);

            helpGO = null;
            gameCenterGO = null;
            // helpGO is reused as a scratch variable; this object is deactivated and then the
            // variable is pointed at the next control.
            helpGO = Utils.FindChildByName(buttonsGO, "BTN_GAME_CENTER_AMAZON");
            helpGO.SetActive(false);
            helpGO = Utils.FindChildByName(buttonsGO, "BTN_GAME_CENTER");
            uiButton = helpGO.GetComponent<UIButton>();
            uiButton.scriptWithMethodToInvoke = this;
            uiButton.methodToInvoke = "OnGameCenter";
            gameCenterGO = helpGO;

            helpGO = Utils.FindChildByName(buttonsGO, "TOGGLE_ONLINE");
            onlineBTN = helpGO.GetComponent<UIStateToggleBtn>();
            onlineBTN.scriptWithMethodToInvoke = this;
            onlineBTN.methodToInvoke = "OnOnline";

            GameObject onlineToggle = helpGO;

            helpGO = Utils.FindChildByName(buttonsGO, "TOGGLE_LOCAL");
            localBTN = helpGO.GetComponent<UIStateToggleBtn>();
            localBTN.scriptWithMethodToInvoke = this;
            localBTN.methodToInvoke = "OnLocal";

            GameObject localToggle = helpGO;

            buyPtsGO = Utils.FindChildByName(buttonsGO, "BTN_BUY_PTS");
            buyPtsBTN = buyPtsGO.GetComponent<UIButton>();
            buyPtsBTN.scriptWithMethodToInvoke = this;
            buyPtsBTN.methodToInvoke = "OnBuyPts";
            buyPtsBTN.touchScaleFactor = new Vector3(2f, 2f, 1);

            // Each call registers a control, four neighbour arrays, the callback name and two
            // actions. A null array leaves that slot with no neighbour. The callback strings
            // matter: OnItemSelect sends currentNav.CallBack through SendMessage, and
            // OnChangeNavigation checks for "OnPrevStage" and "OnNextStage".
            AddNavButton(backGO, null, new GameObject[] { buyPtsGO }, new GameObject[] { leftGO }, null, "OnBack", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
            AddNavButton(contGO, new GameObject[] { buyPtsGO }, null, new GameObject[] { rightGO }, null, "OnContinue", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
            AddNavButton(leftGO, null, new GameObject[] { rightGO }, null, new GameObject[] { backGO }, "OnPrevStage", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
            AddNavButton(rightGO, new GameObject[] { leftGO }, null, new GameObject[] { onlineToggle }, new GameObject[] { buyPtsGO }, "OnNextStage", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
            AddNavButton(gameCenterGO, new GameObject[] { onlineToggle, localToggle }, null, null, new GameObject[] { rightGO }, "OnGameCenter", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
            AddNavButton(onlineToggle, new GameObject[] { localToggle }, new GameObject[] { gameCenterGO }, null, new GameObject[] { rightGO }, "OnOnline", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
            AddNavButton(localToggle, null, new GameObject[] { onlineToggle, gameCenterGO }, null, new GameObject[] { rightGO }, "OnLocal", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
            AddNavButton(buyPtsGO, new GameObject[] { backGO }, new GameObject[] { contGO }, new GameObject[] { rightGO }, null, "OnBuyPts", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
        }

        /// <summary>
        /// titlePos is stored as a world position so SyncLB can move the title 0.38 left in local
        /// mode and put it back in online mode. The world-rank label starts hidden until online
        /// mode shows it.
        /// </summary>
        void ConfigLBInfo()
        {
            GameObject GO = null;

            GO = Utils.FindChildByName(lbinfoGO, "TEXT_LEVEL_TITLE");
            lbTitleText = GO.GetComponent<SpriteText>();
            lbTitleText.Text = string.Empty;
            titlePos = GO.transform.position;

            GO = Utils.FindChildByName(lbinfoGO, "TEXT_RANK");
            rankText = GO.GetComponent<SpriteText>();
            rankText.Text = "0";

            GO = Utils.FindChildByName(lbinfoGO, "TYPE_TITLE_TEXT");
            lbTypeText = GO.GetComponent<SpriteText>();

            GO = Utils.FindChildByName(lbinfoGO, "RANK_TITLE_TEXT");
            worldRankText = GO.GetComponent<SpriteText>();
            worldRankText.Hide(true);

            lbinfoGOdefaultPos = lbinfoGO.transform.localPosition;
        }

        void ConfigScores()
        {
            // Every row starts hidden. PopulateLB shows only the rows it fills.
            listGO = Utils.FindChildByName(scoresGO, "TOP_LIST");
            listGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
            scoresGOdefaultPos = scoresGO.transform.localPosition;
        }

        /// <summary>
        /// Fills up to 15 rows from RecordTemplate items. A null list changes nothing, including
        /// rankText. The career board puts the score in the main column and hides the shifted score
        /// and character columns. Every other board puts the score in the shifted column and shows
        /// a localised character name.
        /// </summary>
        void PopulateLB(System.Collections.ArrayList list)
        {
            GameObject rowGO = null;
            GameObject rankGO = null, nameGO = null, dateGO = null, scoreGO = null, titleScoreShiftGO = null, scoreShiftGO = null, ptsTextShiftGO = null, charNameGO = null;
            if (list != null)
            {
                int listCount = list.Count;
                // For example, 20 records fill rows 1 to 15, and 3 records fill rows 1 to 3 while
                // the rest stay hidden from SyncWithIndex.
                listCount = listCount > 15 ? 15 : listCount;

                print("Length 0-> " + listCount);

                for (int i = 0; i < listCount; i++)
                {
                    RecordTemplate record = (RecordTemplate)list[i];

                    // Rows are found by child names "1", "2" and so on, so the prefab needs one
                    // child per shown row.
                    rowGO = Utils.FindChildByName(listGO, (i + 1).ToString());
                    rowGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);

                    rankGO = Utils.FindChildByName(rowGO, "1_PLACE");
                    nameGO = Utils.FindChildByName(rowGO, "2_NAME");
                    scoreGO = Utils.FindChildByName(rowGO, "3_HIGH_SCORE");
                    dateGO = Utils.FindChildByName(rowGO, "4_DATE");
                    titleScoreShiftGO = Utils.FindChildByName(rowGO, "PTS_TEXT");
                    scoreShiftGO = Utils.FindChildByName(rowGO, "3_HIGH_SCORE_SHIFT");
                    ptsTextShiftGO = Utils.FindChildByName(rowGO, "PTS_TEXT_SHIFT");
                    charNameGO = Utils.FindChildByName(rowGO, "5_CHAR_NAME");

                    SpriteText uiLb = null;
                    uiLb = (SpriteText)rankGO.GetComponent("SpriteText");
                    // The rank shown is the record's position in the list, not a value read from
                    // the record.
                    uiLb.Text = (i + 1).ToString();
                    uiLb = (SpriteText)nameGO.GetComponent("SpriteText");
                    uiLb.Text = record.name.ToString();
                    uiLb = (SpriteText)dateGO.GetComponent("SpriteText");
                    uiLb.Text = record.date;
                    if (currentIndex == CareerIndex)
                    {
                        uiLb = (SpriteText)scoreGO.GetComponent("SpriteText");
                        uiLb.Text = record.score.ToString("N0", Language.GetCultureForCurrentLanguage());
                        uiLb = (SpriteText)ptsTextShiftGO.GetComponent("SpriteText");
                        uiLb.Hide(true);
                        uiLb = (SpriteText)scoreShiftGO.GetComponent("SpriteText");
                        uiLb.Hide(true);
                        uiLb = (SpriteText)charNameGO.GetComponent("SpriteText");
                        uiLb.Hide(true);
                    }
                    else
                    {
                        uiLb = (SpriteText)scoreShiftGO.GetComponent("SpriteText");
                        uiLb.Text = record.score.ToString("N0", Language.GetCultureForCurrentLanguage());
                        uiLb = (SpriteText)scoreGO.GetComponent("SpriteText");
                        uiLb.Hide(true);
                        uiLb = (SpriteText)titleScoreShiftGO.GetComponent("SpriteText");
                        uiLb.Hide(true);
                        uiLb = (SpriteText)charNameGO.GetComponent("SpriteText");

                        // char_name is used as a localisation key. If the looked-up text contains
                        // "MISSING", it is shown as blank.
                        if (record.char_name != string.Empty)
                        {
                            if (Language.Get(record.char_name).Contains("MISSING"))
                            {
                                uiLb.Text = string.Empty;
                            }
                            else
                            {
                                uiLb.Text = Language.Get(record.char_name);
                            }
                        }
                        else
                        {
                            uiLb.Text = string.Empty;
                        }
                    }
                }
                // Set for local lists too, but rankText is hidden in local mode, so only the last
                // server rank is ever visible.
                rankText.Text = userRank.ToString();
            }
        }

        /// <summary>
        /// Calls RemoveCallBack on any pending server job. It then resets the static currentState
        /// so it does not carry into the next visit, and loads the scene named by the helper's
        /// loader key. When that key is the congrats scene, the congrats helper's previous scene is
        /// loaded instead.
        /// </summary>
        void OnBack()
        {
            if (m_lastJob != null)
            {
                m_lastJob.RemoveCallBack();
            }
            currentState = LBState.NotDefine;
            PlaySoundById(UISound.BACK_SOUND);

            string loader = CachedHelper.KEY_LEADERBOARD_LOADER;
            if (loader == SnowboardConst.CONGRATS)
            {
                loader = SnowboardMenuHelper.Instance.CongratsHandlerHelper.PREV_SCENE;
            }
            StartCoroutine(LoadLevelByName(loader, true));
        }

        /// <summary>
        /// After the congrats scene this returns to the scene before it. From any other previous
        /// scene it goes to level selection.
        /// </summary>
        void OnContinue()
        {
            PlaySoundById(UISound.CONTINUE_SOUND);

            string loader = SnowboardMenuHelper.Instance.KEY_PREV_SCENE;
            if (loader == SnowboardConst.CONGRATS)
            {
                loader = SnowboardMenuHelper.Instance.CongratsHandlerHelper.PREV_SCENE;
                StartCoroutine(LoadLevelByName(loader, true));
            }
            else
            {
                StartCoroutine(LoadLevelByName(SnowboardConst.LEVEL_SELECTION, true));
            }
        }

        /// <summary>
        /// Adding Count before the modulo keeps the result non-negative. With 10 boards, index 0
        /// becomes (0 - 1 + 10) % 10 = 9, the best combo board. The new index is saved to the
        /// helper, then the board reloads in the current mode.
        /// </summary>
        void OnPrevStage()
        {
            PlaySoundById(UISound.CLICK_SOUND);

            currentIndex = (currentIndex - 1 + m_arLeaderboardIdList.Count) % m_arLeaderboardIdList.Count;
            CachedHelper.LastIndex = currentIndex;
            Debug.Log("OnPrevStage: " + currentIndex);
            if (currentState == LBState.Online)
            {
                ShowOnlineLB();
            }
            else
            {
                ShowLocalLB();
            }
        }

        /// <summary>
        /// Wraps forward; with 10 boards, index 9 becomes (9 + 1) % 10 = 0, the career board.
        /// </summary>
        void OnNextStage()
        {
            PlaySoundById(UISound.CLICK_SOUND);

            currentIndex = (currentIndex + 1) % m_arLeaderboardIdList.Count;
            CachedHelper.LastIndex = currentIndex;
            Debug.Log("OnPrevStage: " + currentIndex);
            if (currentState == LBState.Online)
            {
                ShowOnlineLB();
            }
            else
            {
                ShowLocalLB();
            }
        }

        void OnBuyPts()
        {
            PlaySoundById(UISound.CLICK_SOUND);

            StartCoroutine(LoadLevelByName(SnowboardConst.SKATE_SHOP, true));
        }

        /// <summary>
        /// Reads only the first touch. A Moved phase inside swipeArea whose per-frame x delta
        /// exceeds LONG_SWIPE_DX pages once: rightward goes to the previous board and leftward to
        /// the next. Because the test is per frame, a fast drag can page on several frames in a
        /// row.
        /// </summary>
        public void Update()
        {
            if (Input.touchCount > 0)
            {

                Touch touch = Input.touches[0];
                if (touch.phase == TouchPhase.Began)
                {
                    startedTouch = true;
                    touchStartPoint = touch.position;

                }
                if (touch.phase == TouchPhase.Ended)
                {
                    startedTouch = false;
                }
                if (touch.phase == TouchPhase.Moved)
                {
                    if (swipeArea.Contains(touch.position))
                    {
                        if (Mathf.Abs(touch.deltaPosition.x) > SnowboardConst.LONG_SWIPE_DX)
                        {
                            if (touch.deltaPosition.x > 0)
                            {
                                // SendMessage calls the handler by name on this GameObject, the
                                // same path the arrow buttons use.
                                SendMessage("OnPrevStage");
                            }
                            else
                            {
                                SendMessage("OnNextStage");
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Static, so it is shared by every instance and keeps its value across scene loads. SyncLB
        /// sets it and OnBack clears it.
        /// </summary>
        static LBState currentState = LBState.NotDefine;
        #region SERVER_DATA

        /// <summary>
        /// Id of the newest request. Callback drops any reply carrying a different id.
        /// </summary>
        int m_lastJobId;
        ServerJob m_lastJob;
        /// <summary>
        /// Set true by Callback when a reply has no text, and false when it has text.
        /// </summary>
        static bool hadError;

        /// <summary>
        /// A new mode load happens only when not already online. Otherwise the toggle is just set
        /// back to ON so it stays lit.
        /// </summary>
        void OnOnline()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
            if (currentState != LBState.Online)
            {
                SyncLB(LBState.Online);
            }
            else
            {
                onlineBTN.SetToggleState("ON");
            }
        }

        void OnLocal()
        {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

            if (currentState != LBState.Local)
            {
                SyncLB(LBState.Local);
            }
            else
            {
                localBTN.SetToggleState("ON");
            }
        }

        /// <summary>
        /// Switches mode: it sets labels, lights the chosen toggle and turns the other off, then loads
        /// the current board in that mode. currentState is assigned last, after the board request is made.
        /// </summary>
        void SyncLB(LBState state)
        {
            // The rank and world-rank labels are shown only in online mode.
            if (state == LBState.Online)
            {
                rankText.Hide(false);
                worldRankText.Hide(false);

                lbTypeText.Text = Language.Get("leaderboards_type_online");

                // The gamepad selects without a tap, so the chosen toggle is lit here too.
                onlineBTN.SetToggleState("ON");
                localBTN.SetToggleState("OFF");

                lbTitleText.transform.position = titlePos;
                ShowOnlineLB();
            }
            else
            {
                rankText.Hide(true);
                worldRankText.Hide(true);

                lbTypeText.Text = Language.Get("leaderboards_type_local");

                localBTN.SetToggleState("ON");
                onlineBTN.SetToggleState("OFF");

                // In local mode the title sits 0.38 world units left of titlePos.
                lbTitleText.transform.position = new Vector3(titlePos.x - .38f, titlePos.y, titlePos.z);
                ShowLocalLB();
            }
            currentState = state;
        }

        /// <summary>
        /// Sets the title and hides all rows before the request. The rows stay hidden until an
        /// accepted reply reaches Callback.
        /// </summary>
        void ShowOnlineLB()
        {
            SyncWithIndex();

            PullServerData();
        }

        /// <summary>
        /// The source is chosen by position in the ring: an index between career and best combo is
        /// a level and is read by its id. An unknown index logs an error and passes the empty list,
        /// which shows no rows.
        /// </summary>
        void ShowLocalLB()
        {
            SyncWithIndex();
            System.Collections.ArrayList records = new System.Collections.ArrayList();
            if (IsLevelIndex(currentIndex))
            {
                records = SnowboardLocalLeaderboard.GetLocalScore(m_arLeaderboardIdList[currentIndex]);
            }
            else if (currentIndex == BestComboIndex)
            {
                records = SnowboardLocalLeaderboard.GetLocalCombo();
            }
            else if (currentIndex == CareerIndex)
            {
                records = SnowboardLocalLeaderboard.GetLocalCareer();
            }
            else
            {
                Debug.LogError("INVALID LEADERBOARD INDEX");
            }
            PopulateLB(records);
        }

        /// <summary>
        /// Hides all rows and switches the column headers. Career shows the single high-score
        /// header; other boards show the rider header and the shifted score header. This must match
        /// the columns PopulateLB fills.
        /// </summary>
        void SyncWithIndex()
        {
            lbTitleText.Text = GetTitle();
            listGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);

            SpriteText uiLb = null;
            if (currentIndex == CareerIndex)
            {
                uiLb = (SpriteText)riderTitleGO.GetComponent("SpriteText");
                uiLb.Hide(true);
                uiLb = (SpriteText)highScoreShiftTitleGO.GetComponent("SpriteText");
                uiLb.Hide(true);
                uiLb = (SpriteText)highScoreTitleGO.GetComponent("SpriteText");
                uiLb.Hide(false);
            }
            else
            {
                uiLb = (SpriteText)riderTitleGO.GetComponent("SpriteText");
                uiLb.Hide(false);
                uiLb = (SpriteText)highScoreShiftTitleGO.GetComponent("SpriteText");
                uiLb.Hide(false);
                uiLb = (SpriteText)highScoreTitleGO.GetComponent("SpriteText");
                uiLb.Hide(true);
            }
        }

        /// <summary>
        /// Resets the shown rank to "0" and builds the request URL from the player name and the
        /// board. Offline, it shows a popup and sends nothing. Otherwise it drops the callback of
        /// the previous job, starts a new one, remembers its id and schedules an input unlock.
        /// </summary>
        void PullServerData()
        {
            rankText.Text = "0";

            string url = string.Empty;

            if (currentIndex == CareerIndex)
            {
                url = SCORE.FormattedGetDataForCareer(currentProfile.GetPlayerName());
            }
            else if (currentIndex == BestComboIndex)
            {
                url = SCORE.FormattedGetDataForCombo(currentProfile.GetPlayerName());
            }
            else
            {
                // The key list runs parallel to the id list, so the same index gives the level's
                // LocalizationKey, which is sent as the track id.
                string trackId = m_arLeaderboardKeyList[currentIndex];
                Debug.Log("Current track Index: " + currentIndex + " trackId: " + trackId);
                url = SCORE.FormattedGetDataForTrack(currentProfile.GetPlayerName(), trackId);
            }

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_inapp_error_text") , Language.Get(EN_LANG.WARNING_TEXT), null,null,false);
            }
            else
            {
                if (m_lastJob != null)
                {
                    m_lastJob.RemoveCallBack();
                }
                m_lastJob = ServerManager.INSTANCE.UpdateLeaderBoard(url, Callback);
                m_lastJobId = m_lastJob.JobId;

                // Input is unlocked after 3 seconds even if no reply comes; Callback also unlocks
                // as soon as a reply arrives.
                Invoke("UnlockUI", 3);
            }

        }
        void UnlockUI()
        {
            UIManager.instance.UnlockInput();
        }

        /// <summary>
        /// A reply with text is parsed only if it matches the newest job and the screen is still
        /// online. The JSON must hold a "rank" string and a "payload" list of entries with name,
        /// score, date and an optional char_name. Any exception while parsing is logged, and the
        /// rows stay as SyncWithIndex left them.
        /// </summary>
        void Callback(sServerResponse serverResp)
        {
            UnlockUI();
            Debug.Log(serverResp.m_responseTime);

            WWW requestedWWW = serverResp.m_resuestedWWW;
            if (requestedWWW != null && !string.IsNullOrEmpty(requestedWWW.text))
            {
                hadError = false;
                string requestText = requestedWWW.text;
                // This drops stale replies, for example from boards paged past quickly, and
                // replies that arrive after switching to local.
                if ((m_lastJobId == serverResp.m_jobId) && (currentState == LBState.Online))
                {
                    Hashtable table = MiniJsonExtensions.hashtableFromJson(requestText);

                    try
                    {
                        if (table != null)
                        {
                            userRank = (string)table["rank"];
                            IList rank_array =(IList)table["payload"];

                            RecordTemplate baseRow;
                            System.Collections.ArrayList list = new System.Collections.ArrayList();
                            foreach( IDictionary dict in rank_array )
                            {
                                baseRow = new RecordTemplate();
                                baseRow.name = dict["name"] as string;
                                // The score comes as a string, so "12345" becomes 12345. A
                                // non-numeric score throws, and the whole reply is dropped in the
                                // catch.
                                baseRow.score = long.Parse(dict["score"] as string);
                                baseRow.date = (dict["date"]).ToString();
                                // A missing char_name becomes empty, which PopulateLB shows as a
                                // blank character column.
                                if (dict["char_name"] != null)
                                {
                                    baseRow.char_name = dict["char_name"].ToString();
                                }
                                else
                                {
                                    baseRow.char_name = "";
                                }
                                
                                list.Add(baseRow);
                            }
                            PopulateLB(list);
                            Debug.Log("userRank->" + userRank);
                        }
                        else
                        {
                            Debug.Log("Bad data and Hashtable is null!");
                        }
                    }
                    catch (Exception exc)
                    {
                        Debug.Log(exc.Message);
                    }
                }
                else
                {
                    Debug.LogWarning("Job id is different! ignoring the response. LastJod Id: " + m_lastJobId + " Repsonsed Job Id: " + serverResp.m_jobId);
                }
            }
            else
            {
                hadError = true;
                Debug.Log("ERROR:\n------------------\n" + (requestedWWW != null ? requestedWWW.error : null));
            }
        }
        #endregion

        /// <summary>
        /// Parallel lists where each index is one board. Ids serve title lookup and local scores;
        /// keys serve as server track ids.
        /// </summary>
        System.Collections.Generic.List<string> m_arLeaderboardIdList = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string> m_arLeaderboardKeyList = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Builds the ring as career, then Freestyle, BigAir and Halfpipe levels in database order,
        /// then best combo. For example, 3, 2 and 2 levels give 9 entries: career at 0, levels at 1
        /// to 7 and best combo at 8.
        /// </summary>
        void ResfreshLeaderboardList()
        {
            m_arLeaderboardIdList.Clear();
            m_arLeaderboardKeyList.Clear();
            m_arLeaderboardIdList.Add(LEADERBOARD_NAME_CAREER);
            m_arLeaderboardKeyList.Add(LEADERBOARD_NAME_CAREER);
            for (int i = 0; i < SnowboardGameDatabase.Instance.GetModeLevelCount(eSnowboardGameMode.Freestyle); i++)
            {
                m_arLeaderboardIdList.Add(SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(i, eSnowboardGameMode.Freestyle, false).ID);
                m_arLeaderboardKeyList.Add(SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(i, eSnowboardGameMode.Freestyle, false).LocalizationKey);
            }
            for (int i = 0; i < SnowboardGameDatabase.Instance.GetModeLevelCount(eSnowboardGameMode.BigAir); i++)
            {
                m_arLeaderboardIdList.Add(SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(i, eSnowboardGameMode.BigAir, false).ID);
                m_arLeaderboardKeyList.Add(SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(i, eSnowboardGameMode.BigAir, false).LocalizationKey);
            }
            for (int i = 0; i < SnowboardGameDatabase.Instance.GetModeLevelCount(eSnowboardGameMode.Halfpipe); i++)
            {
                m_arLeaderboardIdList.Add(SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(i, eSnowboardGameMode.Halfpipe, false).ID);
                m_arLeaderboardKeyList.Add(SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(i, eSnowboardGameMode.Halfpipe, false).LocalizationKey);
            }
            m_arLeaderboardIdList.Add(LEADERBOARD_NAME_BEST_COMBO);
            m_arLeaderboardKeyList.Add(LEADERBOARD_NAME_BEST_COMBO);
        }

        /// <summary>
        /// Looks the level up by its id, so it applies only to level indexes.
        /// </summary>
        SnowboardLevelDefinition CurrentLevelDefinition
        {
            get{
                return SnowboardGameDatabase.Instance.GetLevelDefinition(m_arLeaderboardIdList[currentIndex]);
            }
        }

        /// <summary>
        /// True only strictly between career and best combo. With 9 entries, indexes 1 to 7 are
        /// levels.
        /// </summary>
        bool IsLevelIndex(int index)
        {
            return index > CareerIndex && index < BestComboIndex;
        }

        /// <summary>
        /// Levels use their own leaderboard name, and career and best combo use localised texts.
        /// Any other index logs an error and gives an empty title.
        /// </summary>
        string GetTitle()
        {
            if (IsLevelIndex(currentIndex))
            {
                return CurrentLevelDefinition.LeaderboardName;
            }
            if (currentIndex == BestComboIndex)
            {
                return Language.Get(EN_LANG.BEST_COMBO_TEXT);
            }
            if (currentIndex == CareerIndex)
            {
                return Language.Get(EN_LANG.TOTAL_CAREER_TEXT);
            }
            Debug.LogError("INVALID LEADERBOARD INDEX" + currentIndex);
            return string.Empty;
        }

        /// <summary>
        /// Levels give their LeaderboardGCId, while best combo and career give fixed strings. Any
        /// other index logs an error and gives an empty string.
        /// </summary>
        string GetGCIds()
        {
            if (IsLevelIndex(currentIndex))
            {
                return CurrentLevelDefinition.LeaderboardGCId;
            }
            if (currentIndex == BestComboIndex)
            {
                return "YOUR_BEST_COMBO_LEADERBOARD_ID";
            }
            if (currentIndex == CareerIndex)
            {
                return "YOUR_CAREER_LEADERBOARD_ID";
            }
            Debug.LogError("INVALID LEADERBOARD INDEX" + currentIndex);
            return string.Empty;
        }

        /// <summary>
        /// GetGCIds is evaluated twice, once for the log and once for the ShowLeaderboard call on
        /// the plugin's game network.
        /// </summary>
        void OnGameCenter()
        {
            Debug.Log("currentIndex: " + currentIndex + GetGCIds());
            RRPlugin.RRPlugins.GetInstance().GameNetwork.ShowLeaderboard(GetGCIds()
                );
        }

        /// <summary>
        /// Each Bind here has a matching Unbind in OnDisableImpl, and the cheat added here is
        /// removed there.
        /// </summary>
        protected override void OnEnableImpl()
        {
            RRInput_Old.Instance.BindNavigateEvent(OnChangeNavigation);
            RRInput_Old.Instance.BindOkEvent(OnItemSelect);
            RRInput_Old.Instance.BindUpdateEvent(OnXperiaUpdate);
            RRInput_Old.Instance.BindCancelEvent(OnControllerBack);
            RRInput_Old.Instance.BindDeviceBackEvent(OnControllerBack);
            SnowboardCheat.AddCheat("PopulateFakeLeaderboards", PopulateFakeLeaderboards);
        }

        protected override void OnDisableImpl()
        {
            // The unbinds are skipped while the application is quitting, but the cheat is always
            // removed.
            if (!RRWorldInfo.ApplicationQuitting)
            {
                RRInput_Old.Instance.UnbindNavigateEvent(OnChangeNavigation);
                RRInput_Old.Instance.UnbindOkEvent(OnItemSelect);
                RRInput_Old.Instance.UnbindUpdateEvent(OnXperiaUpdate);
                RRInput_Old.Instance.UnbindCancelEvent(OnControllerBack);
                RRInput_Old.Instance.UnbindDeviceBackEvent(OnControllerBack);
            }
            SnowboardCheat.RemoveCheat("PopulateFakeLeaderboards");
        }

        /// <summary>
        /// Fills the rows with fake scores for the current id without calling SyncWithIndex, so the
        /// column headers stay as they were.
        /// </summary>
        void PopulateFakeLeaderboards()
        {
            System.Collections.ArrayList records = SnowboardLocalLeaderboard.GetFakeScore(m_arLeaderboardIdList[currentIndex]);

            PopulateLB(records);
        }

        void ResetNativepopup()
        {
        }

        void playerFailedToAuthenticate(string error)
        {
        }

        /// <summary>
        /// Only an event not already marked dirty leads to OnBack, the same path as the back
        /// button.
        /// </summary>
        void OnControllerBack(ref eInputEvent evt)
        {
            if (!evt.isDirty)
            {
                OnBack();
            }
        }
        /// <summary>
        /// The base close behaviour runs only when the focused control is not a toggle; with a
        /// toggle focused nothing happens.
        /// </summary>
        protected override void OnGamePadClose()
        {
            if (CanUseCaurrentNav)
            {
                UIStateToggleBtn toggleBTN = currentNav.owner.GetComponent<UIStateToggleBtn>();
                if (toggleBTN == null)
                {
                    base.OnGamePadClose();
                }
            }
        }
        /// <summary>
        /// Runs the focused control's callback by name, the same method its button invokes on tap.
        /// </summary>
        void OnItemSelect(ref eInputEvent evt)
        {
            if (CanUseCaurrentNav && CanBeActiveNav())
            {
                SendMessage(currentNav.CallBack);
            }
        }
        /// <summary>
        /// Pressing Up from either arrow jumps to the toggle of the active mode; Local picks the
        /// local toggle, and any other state picks the online one. For other moves, the old control
        /// is unhighlighted unless it is a toggle. Moving onto a plain control highlights it.
        /// Moving onto a toggle highlights nothing and selects it only when the move came from
        /// another toggle.
        /// </summary>
        void OnChangeNavigation(RRInput_Old.eInputNavigation direction, ref eInputEvent evt)
        {
            if (CanUseCaurrentNav && CanBeActiveNav() && navButtonList.Count > 0)
            {
                if ((currentNav.CallBack == "OnPrevStage" || currentNav.CallBack == "OnNextStage") && direction == RRInput_Old.eInputNavigation.Up)
                {
                    SetUIControlState(currentNav.owner, false);
                    if (currentState == LBState.Local)
                    {
                        SetNavBy(localBTN.gameObject);
                    }
                    else
                    {
                        SetNavBy(onlineBTN.gameObject);
                    }
                }
                else
                {
                    UIButtonNavigation uibn = GetNavigationObject(currentNav.owner, direction);
                    if (uibn != null)
                    {
                        UIStateToggleBtn toggleBTN = currentNav.owner.GetComponent<UIStateToggleBtn>();
                        if (!toggleBTN)
                        {
                            SetUIControlState(currentNav.owner, false);
                        }
                        currentNav = uibn;
                        UIStateToggleBtn currentToggleBTN = currentNav.owner.GetComponent<UIStateToggleBtn>();
                        if (currentToggleBTN)
                        {
                            if (toggleBTN)
                            {
                                // For example, moving from the local toggle to the online toggle
                                // sends "OnOnline", which switches the board to online mode.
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
                        print("OnChangeNavigation -> " + direction.ToString() + " no Nav!");
                    }
                }
            }
        }
    }
}

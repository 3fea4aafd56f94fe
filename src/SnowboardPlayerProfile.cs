/*
 * Keeps the player's own values and answers questions about them by combining its fields with the
 * definitions in SnowboardGameDatabase.Instance. The constructor runs Reset, so a new profile
 * starts with the starter rider, board and courses chosen and with empty purchase and progress
 * collections. Course and rider progress entries are made on first lookup and stored in the
 * dictionaries, so some reads add entries. A board or rider counts as owned either through a
 * purchase or through the database's UnlockedAtStart. GetProgress turns the database's counts into
 * the percentage that CanShowCongratsScreen checks.
 */
using System.Collections.Generic;
using EldaDor.UI;
using RR_GameplayFramework;

namespace EldaDor
{
	/// <summary>
	/// The player's saved game: settings, flags, counters and progress. All of it is in public fields, which the
	/// framework's Save stores (and loads back) as JSON.
	/// </summary>
	public class SnowboardPlayerProfile : RRPlayerProfile
	{
		// Player.
		public string playerName;
		public string playerEmail;
		public LanguageCode profileLanguage = LanguageCode.EN;
		public long profileEXP;
		public long careerPoints;

		// Settings.
		public SteeringSystem steeringSystem;
		public SensitivityLevel sensitivityLevel;
		public AudioLevel musicLevel;
		public AudioLevel sfxLevel;
		public ToggleValue videoRecording;
		public ToggleValue leaderboardState;
		public ToggleValue autoSubmitScore;
		public bool IsUsingOwnMusic;

		// Flags of the one-time tips and popups.
		public bool hasShownCreateProfile;
		public bool hasShownFireTVTip;
		public bool hasShownSessionInfo;
		public bool hasShownTrackSelectionTip;
		public bool hasShownUpdatePopup;
		public bool hasShownAutoSubmitPopup;
		public bool hasShownCongrats;
		public bool HasShownHostModeTip;
		public bool HasShownJoinTip;
		public bool HasTwitterPosted;
		public bool HasDoneContentUpdate;
		public int lastLoadingScreenIndex;

		// Counters.
		public int CompletedFreestyleSessions;
		public int CompletedBigairSessions;
		public int CompletedHalfpipeSessions;
		public int CompletedMultiplayerSessions;
		public int TotalSessionsBeforeIAP;

		// Purchases from the store.
		public bool HasPurchasedFirstBundle;
		public bool IsDoubleEXP;
		public bool IsQuadEXP;
		/// <summary>
		/// When set, RemoveEXP leaves profileEXP unchanged.
		/// </summary>
		public bool IsUnlimitedEXP;

		// Selection and progress.
		public string currentCharacterID;
		public string currentBoardID;
		/// <summary>The course chosen last, whatever its type (multiplayer and tutorial use it).</summary>
		public string currentTrack;
		/// <summary>
		/// Each course type keeps its own last choice, so switching game modes brings back the
		/// course chosen for that mode.
		/// </summary>
		public string currentFreestyleTrack;
		public string currentBigAirTrack;
		public string currentHalfpipeTrack;
		/// <summary>
		/// These lists hold ids. AddNewLevelPurchase and AddNewBoardPurchase skip ids that are
		/// already there.
		/// </summary>
		public List<string> purchasedLevels;
		public List<string> purchasedBoards;
		/// <summary>
		/// Keyed by level id and by rider id. An entry appears the first time GetLevelProgress or
		/// GetCharacterProgress is asked for that id.
		/// </summary>
		public Dictionary<string, LevelProgress> levelProgress;
		public Dictionary<string, CharacterProgress> characterProgress;

		public SnowboardPlayerProfile()
		{
			// Running Reset here gives a newly made profile the same defaults as one that is
			// started over.
			Reset();
		}

		/// <summary>Starts the profile over; only the language stays.</summary>
		public void Reset()
		{
			// UnlockedAchievements is declared on RRPlayerProfile and is emptied along with the
			// rest.
			UnlockedAchievements = new List<string>();
			playerName = string.Empty;
			playerEmail = string.Empty;
			profileEXP = 0;
			careerPoints = 0;

			// A new profile steers by tilt at medium sensitivity and full volume, records video,
			// and uses the local leaderboards with auto submit off.
			steeringSystem = SteeringSystem.TILT;
			sensitivityLevel = SensitivityLevel.MEDIUM;
			musicLevel = AudioLevel.MAX;
			sfxLevel = AudioLevel.MAX;
			videoRecording = ToggleValue.ON;
			leaderboardState = ToggleValue.OFF;
			autoSubmitScore = ToggleValue.OFF;
			IsUsingOwnMusic = false;

			hasShownCreateProfile = false;
			hasShownFireTVTip = false;
			hasShownSessionInfo = false;
			hasShownTrackSelectionTip = false;
			hasShownUpdatePopup = false;
			hasShownAutoSubmitPopup = false;
			hasShownCongrats = false;
			HasShownHostModeTip = false;
			HasShownJoinTip = false;
			HasTwitterPosted = false;
			HasDoneContentUpdate = false;
			// The next loading screen is the first one.
			lastLoadingScreenIndex = 6;

			CompletedFreestyleSessions = 0;
			CompletedBigairSessions = 0;
			CompletedHalfpipeSessions = 0;
			CompletedMultiplayerSessions = 0;
			TotalSessionsBeforeIAP = 0;

			HasPurchasedFirstBundle = false;
			IsDoubleEXP = false;
			IsQuadEXP = false;
			IsUnlimitedEXP = false;

			// These are the starter choices. Nothing here checks the ids against the database,
			// unlike SetCurrentTrack.
			currentCharacterID = "KAI";
			currentBoardID = "BOARD_1";
			currentTrack = "Level1";
			currentFreestyleTrack = "Level1";
			currentBigAirTrack = "BigAir1";
			currentHalfpipeTrack = "Halfpipe1";
			// The collections are replaced rather than cleared, so a list a caller took before
			// Reset keeps its old contents.
			purchasedLevels = new List<string>();
			purchasedBoards = new List<string>();
			levelProgress = new Dictionary<string, LevelProgress>();
			characterProgress = new Dictionary<string, CharacterProgress>();
		}

		#region Player
		public string GetPlayerName() { return playerName; }
		public void SetPlayerName(string name) { playerName = name; }
		public string GetPlayerEmail() { return playerEmail; }
		public void SetPlayerEmail(string email) { playerEmail = email; }

		public void AddEXP(long amount)
		{
			// EXP is added even while IsUnlimitedEXP is set, on top of the current balance.
			profileEXP += amount;
		}

		/// <summary>Spends EXP; with unlimited EXP nothing is spent.</summary>
		public void RemoveEXP(long amount)
		{
			// Example: 300 EXP minus 500 gives 0, not -200. With IsUnlimitedEXP set, the balance
			// stays at 300.
			if (!IsUnlimitedEXP)
				profileEXP = System.Math.Max(0, profileEXP - amount);
		}

		public long GetCareerPoints() { return careerPoints; }

		public void AddCareerPoints(long points)
		{
			// Only the profile's total changes here; SnowboardLocalLeaderboard's career board is
			// not written by this method.
			careerPoints += points;
		}
		#endregion

		#region Settings
		public SteeringSystem GetSteeringSystem() { return steeringSystem; }
		public void SetSteeringSystem(SteeringSystem s) { steeringSystem = s; }
		public SensitivityLevel GetSensitivityLevel() { return sensitivityLevel; }
		public void SetSensitivityLevel(SensitivityLevel s) { sensitivityLevel = s; }
		public AudioLevel GetMusicLevel() { return musicLevel; }
		public void SetMusicLevel(AudioLevel l) { musicLevel = l; }
		public AudioLevel GetSfxLevel() { return sfxLevel; }
		public void SetSfxLevel(AudioLevel l) { sfxLevel = l; }
		public ToggleValue GetVideoRecording() { return videoRecording; }
		public void SetVideoRecording(ToggleValue v) { videoRecording = v; }
		/// <summary>OFF: the local leaderboards; ON: the online ones.</summary>
		public ToggleValue GetLeaderboardState() { return leaderboardState; }
		public void SetLeaderboardState(ToggleValue v) { leaderboardState = v; }
		public ToggleValue GetAutoSubmitScore() { return autoSubmitScore; }
		public void SetAutoSubmitScore(ToggleValue v) { autoSubmitScore = v; }
		#endregion

		#region One-time flags
		public bool GetHasShownCreatePopfile() { return hasShownCreateProfile; }
		/// <summary>
		/// Only this setter and the Fire TV tip and update popup setters save the profile at once.
		/// The other flag setters only change the field.
		/// </summary>
		public void SetHasShownCreatePopfile(bool v) { hasShownCreateProfile = v; SaveFlag(); }
		public bool GetHasShownFireTVTip() { return hasShownFireTVTip; }
		public void SetHasShownFireTVTip(bool v) { hasShownFireTVTip = v; SaveFlag(); }
		public bool GetHasShownSessionInfo() { return hasShownSessionInfo; }
		public void SetHasShownSessionInfo(bool v) { hasShownSessionInfo = v; }
		public bool GetHasShownTrackSelectionHandlerTip() { return hasShownTrackSelectionTip; }
		public void SetHasShownTrackSelectionHandlerTip(bool v) { hasShownTrackSelectionTip = v; }
		public bool GetHasShownUpdatePopup() { return hasShownUpdatePopup; }
		public void SetHasShownUpdatePopup(bool v) { hasShownUpdatePopup = v; SaveFlag(); }
		public bool GetHasShownAutoSubmitPopup() { return hasShownAutoSubmitPopup; }
		public void SetHasShownAutoSubmitPopup(bool v) { hasShownAutoSubmitPopup = v; }
		/// <summary>The flags of the once-per-profile popups are kept as soon as they are set.</summary>
		void SaveFlag() { Save(UnityEngine.PlayerPrefs.GetString(SnowboardConst.encryptKey)); }
		public int GetLastLoadingScreenIndex() { return lastLoadingScreenIndex; }
		public void SetLastLoadingScreenIndex(int index) { lastLoadingScreenIndex = index; }

		/// <summary>True once, at the first session end after the whole game is done (progress 100%).</summary>
		public bool CanShowCongratsScreen()
		{
			// The first true result sets hasShownCongrats, so every later call returns false. The
			// flag is not saved here but is kept with the profile's next save.
			if (hasShownCongrats || GetProgress() < 100)
				return false;
			hasShownCongrats = true;
			return true;
		}
		#endregion

		#region Courses
		/// <summary>The course chosen for the current game mode (the one chosen last outside the three course modes).</summary>
		public string GetCurrentTrack()
		{
			// This reads the global SnowboardConst.GAME_MODE. For example, in Halfpipe mode it
			// returns currentHalfpipeTrack even if currentTrack was last set to a Freestyle
			// course.
			switch (SnowboardConst.GAME_MODE)
			{
			case eSnowboardGameMode.Freestyle: return currentFreestyleTrack;
			case eSnowboardGameMode.BigAir: return currentBigAirTrack;
			case eSnowboardGameMode.Halfpipe: return currentHalfpipeTrack;
			default: return currentTrack;
			}
		}

		/// <summary>Chooses a course (for its own type too); an unknown id changes nothing.</summary>
		public void SetCurrentTrack(string trackId)
		{
			// The lookup also checks the id: an id the database does not know leaves all four
			// fields as they were.
			SnowboardLevelDefinition level = SnowboardGameDatabase.Instance.GetLevelDefinition(trackId);
			if (level == null)
				return;
			currentTrack = trackId;
			// Example: a Halfpipe-type course sets both currentTrack and currentHalfpipeTrack,
			// while a course of any other type updates currentTrack alone.
			switch (level.Type)
			{
			case eSnowboardGameMode.Freestyle: currentFreestyleTrack = trackId; break;
			case eSnowboardGameMode.BigAir: currentBigAirTrack = trackId; break;
			case eSnowboardGameMode.Halfpipe: currentHalfpipeTrack = trackId; break;
			}
		}

		public SnowboardLevelDefinition GetCurrentLevelDefinition()
		{
			return SnowboardGameDatabase.Instance.GetLevelDefinition(GetCurrentTrack());
		}

		public LevelProgress GetLevelProgress(string levelId)
		{
			LevelProgress progress;
			// This never returns null. A missing id gets a blank LevelProgress that is stored, so
			// merely reading a course adds it to the dictionary.
			if (!levelProgress.TryGetValue(levelId, out progress))
			{
				progress = new LevelProgress();
				levelProgress[levelId] = progress;
			}
			return progress;
		}

		public void SetHighScoreForLevel(string levelId, long score)
		{
			// This overwrites the stored value whether the new score is higher or lower.
			GetLevelProgress(levelId).highScore = score;
		}

		public void SetLevelProgressConditionsMet(string levelId, bool met)
		{
			GetLevelProgress(levelId).hasCheckedNextLevelConditions = met;
		}

		public bool LevelIsPurchased(string levelId)
		{
			return purchasedLevels.Contains(levelId);
		}

		public void AddNewLevelPurchase(string levelId)
		{
			// Duplicate ids are skipped, so each id is in the list at most once.
			if (!purchasedLevels.Contains(levelId))
				purchasedLevels.Add(levelId);
		}

		public bool HasUnlockedAllLevels()
		{
			// The loop stops at the first locked course. An empty level list gives true.
			foreach (SnowboardLevelDefinition level in SnowboardGameDatabase.Instance.LevelDefinitions)
			{
				if (!level.IsUnlocked(this))
					return false;
			}
			return true;
		}
		#endregion

		#region Riders and boards
		public string GetCurrentCharacterID() { return currentCharacterID; }
		public string GetCurrentBoardID() { return currentBoardID; }

		/// <summary>The rider's progress; a rider seen for the first time is owned when the game starts with it.</summary>
		public CharacterProgress GetCharacterProgress(string characterId)
		{
			CharacterProgress progress;
			if (!characterProgress.TryGetValue(characterId, out progress))
			{
				SnowboardCharacterDefinition character = SnowboardGameDatabase.Instance.GetCharacterDefinition(characterId);
				progress = new CharacterProgress();
				// An id the database does not know still gets a stored entry, marked not
				// purchased.
				progress.isPurchased = character != null && character.UnlockedAtStart;
				characterProgress[characterId] = progress;
			}
			return progress;
		}

		public bool BoardIsOwned(string boardId)
		{
			SnowboardBoardDefinition board = SnowboardGameDatabase.Instance.GetBoardDefinition(boardId);
			// Starter boards count as owned without ever being added to purchasedBoards.
			return purchasedBoards.Contains(boardId) || (board != null && board.UnlockedAtStart);
		}

		public void AddNewBoardPurchase(string boardId)
		{
			if (!purchasedBoards.Contains(boardId))
				purchasedBoards.Add(boardId);
		}

		public bool HasUnlockedAllBoards()
		{
			foreach (SnowboardBoardDefinition board in SnowboardGameDatabase.Instance.BoardDefinitions)
			{
				// This goes through BoardIsOwned, so starter boards pass without a purchase.
				if (!BoardIsOwned(board.ID))
					return false;
			}
			return true;
		}

		public bool HasUnlockedAllRiders()
		{
			foreach (SnowboardCharacterDefinition character in SnowboardGameDatabase.Instance.CharacterDefinitions)
			{
				// This goes through GetCharacterProgress, so each rider checked gets an entry in
				// characterProgress if it had none.
				if (!GetCharacterProgress(character.ID).isPurchased)
					return false;
			}
			return true;
		}
		#endregion

		/// <summary>Percent of the game done: courses, objectives, riders, outfits and boards unlocked.</summary>
		public int GetProgress()
		{
			SnowboardGameDatabase database = SnowboardGameDatabase.Instance;
			// Each of the five parts weighs by its count, so one course counts as much as one
			// objective or one board.
			int total = database.GetLevelCountForProgress() + database.GetTotalObjectiveCount() + database.GetCharacterCountForProgress()
				+ database.GetOutfitCountForProgress() + database.GetBoardCountForProgress();
			int done = database.GetUnlockedLevelCountForProgress(this) + database.GetTotalUnlockedObjectiveCount(this)
				+ database.GetUnlockedCharacterCountForProgress() + database.GetUnlockedOutfitCountForProgress() + database.GetUnlockedBoardCountForProgress();
			// This guards the division when the database reports nothing to count.
			if (total == 0)
				return 0;
			// Integer division rounds down: 37 done of 120 gives 3700 / 120 = 30. Math.Min caps
			// the result at 100 if done ever exceeds total.
			return System.Math.Min(100, done * 100 / total);
		}
	}
}

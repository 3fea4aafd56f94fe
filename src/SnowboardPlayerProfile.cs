using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using EldaDor;
using EldaDor.UI;
using EldaDor.LegacyInput;
using EldaDor.UI.Localization;
using RR_GameplayFramework;
using RRPlugin;

namespace EldaDor
{
	public class SnowboardPlayerProfile : RR_GameplayFramework.RRPlayerProfile
	{
		public int CompletedBigairSessions;
		public int CompletedFreestyleSessions;
		public int CompletedHalfpipeSessions;
		public int CompletedMultiplayerSessions;
		public bool HasDoneContentUpdate;
		public bool HasPurchasedFirstBundle;
		public bool HasShownHostModeTip;
		public bool HasShownJoinTip;
		public bool HasTwitterPosted;
		public bool IsDoubleEXP;
		public bool IsQuadEXP;
		public bool IsUnlimitedEXP;
		public bool IsUsingOwnMusic;
		public int TotalSessionsBeforeIAP;
		public bool isQuadEXP { get; set; }
		public long profileEXP;
		public LanguageCode profileLanguage;
		public void AddCareerPoints(long points) { }
		public void AddEXP(long amount) { }
		public void AddNewBoardPurchase(string boardId) { }
		public void AddNewLevelPurchase(string levelId) { }
		public bool CanShowCongratsScreen() { throw new System.NotImplementedException(); }
		public ToggleValue GetAutoSubmitScore() { throw new System.NotImplementedException(); }
		public long GetCareerPoints() { throw new System.NotImplementedException(); }
		public CharacterProgress GetCharacterProgress(string characterId) { throw new System.NotImplementedException(); }
		public string GetCurrentBoardID() { throw new System.NotImplementedException(); }
		public string GetCurrentCharacterID() { throw new System.NotImplementedException(); }
		public SnowboardLevelDefinition GetCurrentLevelDefinition() { throw new System.NotImplementedException(); }
		public string GetCurrentTrack() { throw new System.NotImplementedException(); }
		public bool GetHasShownAutoSubmitPopup() { throw new System.NotImplementedException(); }
		public bool GetHasShownCreatePopfile() { throw new System.NotImplementedException(); }
		public bool GetHasShownFireTVTip() { throw new System.NotImplementedException(); }
		public bool GetHasShownSessionInfo() { throw new System.NotImplementedException(); }
		public bool GetHasShownTrackSelectionHandlerTip() { throw new System.NotImplementedException(); }
		public bool GetHasShownUpdatePopup() { throw new System.NotImplementedException(); }
		public int GetLastLoadingScreenIndex() { throw new System.NotImplementedException(); }
		public ToggleValue GetLeaderboardState() { throw new System.NotImplementedException(); }
		public LevelProgress GetLevelProgress(string levelId) { throw new System.NotImplementedException(); }
		public AudioLevel GetMusicLevel() { throw new System.NotImplementedException(); }
		public string GetPlayerEmail() { throw new System.NotImplementedException(); }
		public string GetPlayerName() { throw new System.NotImplementedException(); }
		public int GetProgress() { throw new System.NotImplementedException(); }
		public SensitivityLevel GetSensitivityLevel() { throw new System.NotImplementedException(); }
		public AudioLevel GetSfxLevel() { throw new System.NotImplementedException(); }
		public SteeringSystem GetSteeringSystem() { throw new System.NotImplementedException(); }
		public ToggleValue GetVideoRecording() { throw new System.NotImplementedException(); }
		public bool HasUnlockedAllBoards() { throw new System.NotImplementedException(); }
		public bool HasUnlockedAllLevels() { throw new System.NotImplementedException(); }
		public bool HasUnlockedAllRiders() { throw new System.NotImplementedException(); }
		public bool LevelIsPurchased(string levelId) { throw new System.NotImplementedException(); }
		public void RemoveEXP(long amount) { }
		public void Reset() { }
		public void SetAutoSubmitScore(ToggleValue v) { }
		public void SetCurrentTrack(string trackId) { }
		public void SetHasShownAutoSubmitPopup(bool v) { }
		public void SetHasShownCreatePopfile(bool v) { }
		public void SetHasShownFireTVTip(bool v) { }
		public void SetHasShownSessionInfo(bool v) { }
		public void SetHasShownTrackSelectionHandlerTip(bool v) { }
		public void SetHasShownUpdatePopup(bool v) { }
		public void SetHighScoreForLevel(string levelId, long score) { }
		public void SetLastLoadingScreenIndex(int index) { }
		public void SetLeaderboardState(ToggleValue v) { }
		public void SetLevelProgressConditionsMet(string levelId, bool met) { }
		public void SetMusicLevel(AudioLevel l) { }
		public void SetPlayerEmail(string email) { }
		public void SetPlayerName(string name) { }
		public void SetSensitivityLevel(SensitivityLevel s) { }
		public void SetSfxLevel(AudioLevel l) { }
		public void SetSteeringSystem(SteeringSystem s) { }
		public void SetVideoRecording(ToggleValue v) { }
	}
}

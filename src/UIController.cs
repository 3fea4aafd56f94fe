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

namespace EldaDor.UI
{
	public class UIController : UnityEngine.MonoBehaviour
	{
		public bool CanUseCaurrentNav { get; set; }
		public UIButtonNavigation currentNav;
		public bool isTV;
		public float loadingDelay;
		public List<UIButtonNavigation> navButtonList;
		public GameObject prefabGO;
		public string prefabName;
		public UIController() { }
		public void AddNavButton(GameObject owner, GameObject[] left, GameObject[] right, GameObject[] up, GameObject[] down, string callBack, NavigationAction a = NavigationAction.HighLightItem, NavigationAction b = NavigationAction.HighLightItem) { }
		public virtual void Awake() { }
		public bool CanBeActiveNav() { throw new System.NotImplementedException(); }
		protected virtual void ChangeNameText(string nameText) { }
		public void FindNextNav() { }
		public UIButtonNavigation GetNavigationObject(GameObject owner, RRInput_Old.eInputNavigation direction) { throw new System.NotImplementedException(); }
		public void ItemDeselect() { }
		public IEnumerator LoadLevelByName(string levelName, bool flag = false) { throw new System.NotImplementedException(); }
		protected virtual void OnDisableImpl() { }
		protected virtual void OnEnableImpl() { }
		protected virtual void OnGamePadClose() { }
		protected virtual void OnGamePadOpen() { }
		protected virtual void OnMMReadyToLoad(string aLevel, eNetworkMode netMode) { }
		public void OnXperiaUpdate() { }
		public void PlaySoundById(UISound soundId, object extra = null) { }
		public void PopNav() { }
		public void PushNavBy(GameObject go) { }
		public void SaveLocalProfiles() { }
		public void SetNavBy(GameObject go) { }
		protected virtual void SetUIControlState(GameObject target, bool active) { }
		public virtual void Start() { }
		public UIButtonNavigation TryUseForNavigation(GameObject go) { throw new System.NotImplementedException(); }
		protected virtual void UpdateProfileExpInfo(int exp) { }
	}
}

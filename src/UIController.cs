using System.Collections;
using System.Collections.Generic;
using EldaDor.LegacyInput;
using RR_GameplayFramework;
using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>
	/// The base of the menu screens: loads the screen's layout, keeps its gamepad navigation graph, plays its
	/// sounds and loads the next scene.
	/// </summary>
	public class UIController : MonoBehaviour
	{
		/// <summary>Set by the screen before base.Awake(): its layout is UI/&lt;prefabName&gt;&lt;resolution&gt;&lt;language suffix&gt;.</summary>
		public string prefabName;
		/// <summary>The screen's layout, made in Awake under the screen's object.</summary>
		public GameObject prefabGO;
		/// <summary>The game runs on a TV (Fire TV or Google TV).</summary>
		public bool isTV;
		public float loadingDelay;

		/// <summary>The control with the gamepad focus, or null.</summary>
		public UIButtonNavigation currentNav;
		public List<UIButtonNavigation> navButtonList = new List<UIButtonNavigation>();
		readonly Stack<UIButtonNavigation> navStack = new Stack<UIButtonNavigation>();

		public bool CanUseCaurrentNav
		{
			get { return currentNav != null && currentNav.owner != null; }
		}

		#region Unity Callback
		public virtual void Awake()
		{
			isTV = RREtcetera.IsAmazonFireTV() || RREtcetera.IsGoogleTV();
			GameObject prefab = Resources.Load<GameObject>(SnowboardConst.UI_PREFAB_BASE_PATH + prefabName + SnowboardConst.GetResolutionText() + SnowboardConst.PrefabLanguageSuffix);
			prefabGO = Instantiate(prefab) as GameObject;
			prefabGO.transform.parent = transform;
		}

		public virtual void Start()
		{
		}

		protected void OnEnable()
		{
			RRInput_Old.Instance.onGamePadOpen += OnGamePadOpen;
			RRInput_Old.Instance.onGamePadClose += OnGamePadClose;
			SnowboardPluginHandler.productPurchasedDone += OnProductPurchased;
			OnEnableImpl();
		}

		protected void OnDisable()
		{
			if (!RRWorldInfo.ApplicationQuitting)
			{
				RRInput_Old.Instance.onGamePadOpen -= OnGamePadOpen;
				RRInput_Old.Instance.onGamePadClose -= OnGamePadClose;
			}
			SnowboardPluginHandler.productPurchasedDone -= OnProductPurchased;
			OnDisableImpl();
		}
		#endregion

		#region Screen hooks
		protected virtual void OnEnableImpl()
		{
		}

		protected virtual void OnDisableImpl()
		{
		}

		/// <summary>The player's name changed.</summary>
		protected virtual void ChangeNameText(string nameText)
		{
		}

		/// <summary>The player got exp EXP (a purchase).</summary>
		protected virtual void UpdateProfileExpInfo(int exp)
		{
		}

		void OnProductPurchased(string productId, int expGain)
		{
			if (expGain > 0)
				UpdateProfileExpInfo(expGain);
		}

		/// <summary>A gamepad was connected: a control takes the focus.</summary>
		protected virtual void OnGamePadOpen()
		{
			if (CanBeActiveNav())
				FindNextNav();
		}

		/// <summary>The gamepad was disconnected: no control keeps the focus.</summary>
		protected virtual void OnGamePadClose()
		{
			ItemDeselect();
		}

		/// <summary>The match server paired this player: the course loads.</summary>
		protected virtual void OnMMReadyToLoad(string aLevel, eNetworkMode netMode)
		{
			RRWorldInfo.Instance.NetMode = netMode;
			LoadingScreenHandler.LevelToLoad = aLevel;
			StartCoroutine(LoadLevelByName(aLevel, true));
		}

		/// <summary>Bound to the input's per-frame update; the Xperia Play's touch pad is not on this device.</summary>
		public void OnXperiaUpdate()
		{
		}
		#endregion

		#region Navigation
		/// <summary>
		/// Adds a control to the navigation graph: its neighbours to the left, right, up and down (each list in order
		/// of preference; a neighbour that is missing or hidden is passed over) and the method OK calls.
		/// </summary>
		public void AddNavButton(GameObject owner, GameObject[] left, GameObject[] right, GameObject[] up, GameObject[] down, string callBack, NavigationAction selectAction = NavigationAction.HighLightItem, NavigationAction deselectAction = NavigationAction.HighLightItem)
		{
			if (owner == null)
				return;
			navButtonList.RemoveAll(nav => nav.owner == owner);
			UIButtonNavigation entry = new UIButtonNavigation();
			entry.owner = owner;
			entry.left = left;
			entry.right = right;
			entry.up = up;
			entry.down = down;
			entry.CallBack = callBack;
			entry.selectAction = selectAction;
			entry.deselectAction = deselectAction;
			navButtonList.Add(entry);
		}

		/// <summary>The neighbour of owner in that direction that can take the focus, or null.</summary>
		public UIButtonNavigation GetNavigationObject(GameObject owner, RRInput_Old.eInputNavigation direction)
		{
			UIButtonNavigation entry = FindNav(owner);
			if (entry == null)
				return null;
			GameObject[] neighbours;
			switch (direction)
			{
				case RRInput_Old.eInputNavigation.Left: neighbours = entry.left; break;
				case RRInput_Old.eInputNavigation.Right: neighbours = entry.right; break;
				case RRInput_Old.eInputNavigation.Up: neighbours = entry.up; break;
				default: neighbours = entry.down; break;
			}
			if (neighbours == null)
				return null;
			foreach (GameObject go in neighbours)
			{
				UIButtonNavigation next = TryUseForNavigation(go);
				if (next != null)
					return next;
			}
			return null;
		}

		/// <summary>The navigation entry of go if go is shown, else null.</summary>
		public UIButtonNavigation TryUseForNavigation(GameObject go)
		{
			if (go == null || !go.activeInHierarchy)
				return null;
			return FindNav(go);
		}

		/// <summary>The focus stays where it is if that control is still shown, else goes to the first shown control.</summary>
		public void FindNextNav()
		{
			if (CanUseCaurrentNav && TryUseForNavigation(currentNav.owner) != null)
			{
				SetNavBy(currentNav.owner);
				return;
			}
			foreach (UIButtonNavigation nav in navButtonList)
			{
				if (TryUseForNavigation(nav.owner) != null)
				{
					SetNavBy(nav.owner);
					return;
				}
			}
		}

		/// <summary>Gives the focus to go's control.</summary>
		public void SetNavBy(GameObject go)
		{
			UIButtonNavigation entry = FindNav(go);
			if (entry == null)
				return;
			if (currentNav != entry)
				ItemDeselect();
			currentNav = entry;
			if (entry.selectAction == NavigationAction.HighLightItem)
				SetUIControlState(entry.owner, true);
		}

		/// <summary>Gives the focus to go (a panel's control), remembering where it was for PopNav.</summary>
		public void PushNavBy(GameObject go)
		{
			navStack.Push(currentNav);
			SetNavBy(go);
		}

		/// <summary>Gives the focus back to where it was before the last PushNavBy.</summary>
		public void PopNav()
		{
			UIButtonNavigation previous = navStack.Count > 0 ? navStack.Pop() : null;
			ItemDeselect();
			if (previous != null && TryUseForNavigation(previous.owner) != null)
				SetNavBy(previous.owner);
			else
				FindNextNav();
		}

		/// <summary>No control keeps the focus.</summary>
		public void ItemDeselect()
		{
			if (CanUseCaurrentNav && currentNav.deselectAction == NavigationAction.HighLightItem)
				SetUIControlState(currentNav.owner, false);
			currentNav = null;
		}

		/// <summary>The screen's controls follow the gamepad unless a popup is open.</summary>
		public bool CanBeActiveNav()
		{
			return PopUpController.GetInstance() == null || !PopUpController.GetInstance().IsPopupActive();
		}

		/// <summary>Shows target focused (a button's OVER state and its SetHover) or not (NORMAL, SetNormal).</summary>
		protected virtual void SetUIControlState(GameObject target, bool active)
		{
			UIButton button = target.GetComponent<UIButton>();
			if (button != null)
				button.SetControlState(active ? UIButton.CONTROL_STATE.OVER : UIButton.CONTROL_STATE.NORMAL);
			target.BroadcastMessage(active ? "SetHover" : "SetNormal", SendMessageOptions.DontRequireReceiver);
		}

		UIButtonNavigation FindNav(GameObject owner)
		{
			return owner == null ? null : navButtonList.Find(nav => nav.owner == owner);
		}
		#endregion

		#region Scenes, sounds, profile
		public void PlaySoundById(UISound soundId, object extra = null)
		{
			if (UISoundController.GetInstance() != null)
				UISoundController.GetInstance().PlaySound(soundId);
		}

		/// <summary>
		/// Loads a scene (for StartCoroutine). saveProfile saves the profile first. The scene left is kept in
		/// SnowboardMenuHelper.KEY_PREV_SCENE; when a game is pending (a course) the loading screen shows first and
		/// stays over the load.
		/// </summary>
		public IEnumerator LoadLevelByName(string levelName, bool saveProfile = false)
		{
			if (saveProfile)
				SaveLocalProfiles();
			SnowboardMenuHelper.Instance.KEY_PREV_SCENE = Application.loadedLevelName;
			if (RRWorldInfo.Instance.GetPendingGame() != null)
			{
				new GameObject("LOADING_SCREEN").AddComponent<LoadingScreenHandler>();
				yield return null;
			}
			Application.LoadLevel(levelName);
		}

		/// <summary>Saves the player's profile.</summary>
		public void SaveLocalProfiles()
		{
			RRPlayerProfile profile = RRWorldInfo.Instance.GetMainPlayer().SavedProfile;
			if (profile == null)
				return;
			profile.Save(PlayerPrefs.GetString(SnowboardConst.encryptKey));
			PlayerPrefs.Save();
		}
		#endregion
	}
}

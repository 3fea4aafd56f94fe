using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using RRPlugin;
using RRMediation;
using EldaDor.LegacyInput;

namespace EldaDor.UI
{
	public class SkateShopHandler : UIController 
	{
		enum eState
		{
			page_exp = 0,
			page_items
		}
		
		private const int MAX_PACK_ITEM = 2;

		private Vector3 shopPageDefaultPos = Vector3.zero;
		private Vector3 buttonsDefaultPos = Vector3.zero;
		private float simulationTime = 0.35f;
		private eState m_state;
		private SnowboardPlayerProfile currentProfile;

		private bool isConsumable = true;
		
		private IAPKeys.ProductKeys lastSelectedBundel;
		private string iapKey = string.Empty;

		//3x3
		private GameObject profileGO;
		private GameObject buttonsGO;
		
		private GameObject expPageGO;
		private GameObject itemsPageGO;
		private GameObject bgLayerGO;
		
		//buttons
		private GameObject backBtn;
		private GameObject itemsTabBtn;
		private GameObject expTabBtn;
		private GameObject offerBtn;

		//EXP page buttons
		private GameObject expPanelTextOffer;
		private GameObject expPanelText;

		//ITEMS page buttons
		private GameObject itemPanelTextOffer;
		private GameObject itemPanelText;
		
		
		private GameObject poseurBtn;
		private GameObject amateurBtn;
		private GameObject noviceBtn;
		private GameObject semiproBtn;
		private GameObject proBtn;
		private GameObject masterBtn;
		private GameObject legendBtn;
		private GameObject hofBtn;

		private GameObject doubleEXPBtn;
		private GameObject quadEXPBtn;
		private GameObject unlimitedBtn;
		private GameObject unlockLocationsBtn;
		private GameObject unlockBoardsBtn;
		private GameObject unlockRidersBtn;

		private UIStateToggleBtn expTab;
		private UIStateToggleBtn itemsTab;

		private SpriteText expSubTextExt;
		private SpriteText expText;

		int achievementCount = 0;

		long UIExpGain = 0;
		long expToGain;
		List<int> expToAdd = new List<int>();

		UIButtonNavigation m_lastNav = null;

		private SecuredInt m_cashGainAmount = 0;

		public SkateShopHandler() : base()
		{
		}

		public override void Awake()
		{
			SnowboardConst.GAME_STATE = GameState.UI;
			prefabName = "SKATE_SHOP_";
			base.Awake();
		}

		public override void Start()
		{
			base.Start();

			SnowboardPluginHandler.GetInstance.IAPPopupEnabled = true;
			currentProfile = RR_GameplayFramework.RRWorldInfo.Instance.GetMainPlayer().SavedProfile as SnowboardPlayerProfile;

			//
			// we need to cache this off so we can animate shit
			//

			profileGO = Utils.FindChildByName(prefabGO,"PROFILE_INFO");
			buttonsGO = Utils.FindChildByName(prefabGO,"BUTTONS");
			expPageGO = Utils.FindChildByName(prefabGO,"PAGE_EXP");
			itemsPageGO = Utils.FindChildByName(prefabGO,"PAGE_ITEMS");
			bgLayerGO = Utils.FindChildByName(prefabGO,"BG_LAYER");

			ConfigProfile();
			ConfigButtons();
			ConfigBuyExp();
			ConfigExpPage();
			ConfigItemsPage();
			 
			shopPageDefaultPos = expPageGO.transform.localPosition;
			buttonsDefaultPos = buttonsGO.transform.localPosition;


			//nav
			AddNavButton(backBtn, null, new GameObject[]{proBtn,unlockLocationsBtn}, new GameObject[]{proBtn,unlockLocationsBtn}, null, "OnBack"
			             , NavigationAction.HighLightItem, NavigationAction.HighLightItem);

			AddNavButton(itemsTabBtn, new GameObject[]{expTabBtn}, null, null, new GameObject[]{offerBtn,unlimitedBtn}, "OnItemsTab"
			             , NavigationAction.HighLightItem, NavigationAction.HighLightItem);

			AddNavButton(expTabBtn, null, new GameObject[]{itemsTabBtn}, null, new GameObject[]{offerBtn,semiproBtn}, "OnExpTab"
			             , NavigationAction.HighLightItem, NavigationAction.HighLightItem);

			AddNavButton(offerBtn, null, null, new GameObject[]{itemsTabBtn,expTabBtn}, new GameObject[]{unlimitedBtn, semiproBtn}, "OnMoreExp"
			             , NavigationAction.HighLightItem, NavigationAction.HighLightItem);

			AddNavButton(poseurBtn, null, new GameObject[]{amateurBtn}, new GameObject[]{offerBtn,expTabBtn}, new GameObject[]{proBtn}, "OnBuyExp1"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);
			AddNavButton(amateurBtn, new GameObject[]{poseurBtn}, new GameObject[]{noviceBtn}, new GameObject[]{offerBtn,expTabBtn}, new GameObject[]{masterBtn}, "OnBuyExp2"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);
			AddNavButton(noviceBtn, new GameObject[]{amateurBtn}, new GameObject[]{semiproBtn}, new GameObject[]{offerBtn,expTabBtn}, new GameObject[]{legendBtn}, "OnBuyExp3"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);
			AddNavButton(semiproBtn, new GameObject[]{noviceBtn}, null, new GameObject[]{offerBtn,expTabBtn}, new GameObject[]{hofBtn}, "OnBuyExp4"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);
			AddNavButton(proBtn, new GameObject[]{backBtn}, new GameObject[]{masterBtn}, new GameObject[]{poseurBtn}, new GameObject[]{backBtn}, "OnBuyExp5"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);
			AddNavButton(masterBtn, new GameObject[]{proBtn}, new GameObject[]{legendBtn}, new GameObject[]{amateurBtn}, new GameObject[]{backBtn}, "OnBuyExp6"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);
			AddNavButton(legendBtn, new GameObject[]{masterBtn}, new GameObject[]{hofBtn}, new GameObject[]{noviceBtn}, new GameObject[]{backBtn}, "OnBuyExp7"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);
			AddNavButton(hofBtn, new GameObject[]{legendBtn}, null, new GameObject[]{semiproBtn}, new GameObject[]{backBtn}, "OnBuyExp8"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);



			AddNavButton(doubleEXPBtn, null, new GameObject[]{quadEXPBtn}, new GameObject[]{offerBtn,itemsTabBtn}, new GameObject[]{unlockLocationsBtn}, "OnBuyItem1"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);
			AddNavButton(quadEXPBtn, new GameObject[]{doubleEXPBtn}, new GameObject[]{unlimitedBtn}, new GameObject[]{offerBtn,itemsTabBtn}, new GameObject[]{unlockBoardsBtn}, "OnBuyItem2"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);
			AddNavButton(unlimitedBtn, new GameObject[]{quadEXPBtn}, null, new GameObject[]{offerBtn,itemsTabBtn}, new GameObject[]{unlockRidersBtn}, "OnBuyItem3"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);
			AddNavButton(unlockLocationsBtn, new GameObject[]{backBtn}, new GameObject[]{unlockBoardsBtn}, new GameObject[]{doubleEXPBtn}, new GameObject[]{backBtn}, "OnBuyItem4"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);
			AddNavButton(unlockBoardsBtn, new GameObject[]{unlockLocationsBtn}, new GameObject[]{unlockRidersBtn}, new GameObject[]{quadEXPBtn}, new GameObject[]{backBtn}, "OnBuyItem5"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);
			AddNavButton(unlockRidersBtn, new GameObject[]{unlockBoardsBtn}, null, new GameObject[]{unlimitedBtn}, new GameObject[]{backBtn}, "OnBuyItem6"
			             , NavigationAction.HighLightItem,NavigationAction.HighLightItem);

			if (LegacyInput.RRInput_Old.AnyActiveController())
			{
				Invoke("FindNextNav", 0.3f);
			}

			ShopPageSlideIn();
			SetState(eState.page_exp);

			//little more reward
			if(currentProfile.HasPurchasedFirstBundle == false)
				PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_shop_doubleexp_tip"),Language.Get(EN_LANG.TIPS_TITLE), null, null, false);

			UpdateItemButtonLocks();
		}
		
		public void ShopPageSlideIn()
		{
			
			expPageGO.transform.localPosition = new Vector3(expPageGO.transform.localPosition.x, 20, expPageGO.transform.localPosition.z);
			iTween.MoveTo( expPageGO, iTween.Hash("y", shopPageDefaultPos.y, "islocal", true, "time", simulationTime, "easeType", "spring") );
			
			
			expTabBtn.gameObject.transform.localPosition = new Vector3(expTabBtn.gameObject.transform.localPosition.x, 20, expTabBtn.gameObject.transform.localPosition.z);
			iTween.MoveTo( expTabBtn.gameObject, iTween.Hash("y", buttonsDefaultPos.y, "islocal", true, "time", simulationTime, "easeType", "spring") );
			
			itemsTabBtn.gameObject.gameObject.transform.localPosition = new Vector3(itemsTabBtn.gameObject.transform.localPosition.x, 20, itemsTabBtn.gameObject.transform.localPosition.z);
			iTween.MoveTo( itemsTabBtn.gameObject, iTween.Hash("y", buttonsDefaultPos.y, "islocal", true, "time", simulationTime, "easeType", "spring") );
			
			offerBtn.transform.localPosition = new Vector3(offerBtn.transform.localPosition.x, 20, offerBtn.transform.localPosition.z);
			iTween.MoveTo( offerBtn, iTween.Hash("y", buttonsDefaultPos.y, "islocal", true, "time", simulationTime, "easeType", "spring") );
		}

		private void SetState(eState state)
		{
			m_state = state;
			
			itemsPageGO.SetActive(m_state == eState.page_items);
			itemsTab.SetToggleState(m_state == eState.page_items ? "ON" : "OFF");
			itemsTab.GetComponent<UIButtonExtention>().SetHover();
			
			if (m_state == eState.page_items) {
				itemsTab.GetComponent<UIButtonExtention>().SetHover();
			} else {
				itemsTab.GetComponent<UIButtonExtention>().SetNormal();
			}
			
			expPageGO.SetActive(m_state == eState.page_exp);
			expTab.SetToggleState((m_state == eState.page_exp) ? "ON" : "OFF");
			if (m_state == eState.page_exp) {
				expTab.GetComponent<UIButtonExtention>().SetHover();
			} else {
				expTab.GetComponent<UIButtonExtention>().SetNormal();
			}

			//update prices/items
			UpdateItemButtonLocks();

			//desc panel
			if (m_state == eState.page_exp)
			{
				if (offerBtn.activeInHierarchy)
				{
					expPanelText.SetActive(false);
					expPanelTextOffer.SetActive(true);
				} else
				{
					expPanelText.SetActive(true);
					expPanelTextOffer.SetActive(false);
				}
			}
			else if (m_state == eState.page_items)
			{
				if (offerBtn.activeInHierarchy)
				{
					itemPanelText.SetActive(false);
					itemPanelTextOffer.SetActive(true);
				} else
				{
					itemPanelText.SetActive(true);
					itemPanelTextOffer.SetActive(false);
				}
			}
		}

		protected override void OnEnableImpl()
		{
			EldaDor.LegacyInput.RRInput_Old.Instance.BindNavigateEvent(OnChangeNavigation);
			EldaDor.LegacyInput.RRInput_Old.Instance.BindOkEvent(OnItemSelect);
			EldaDor.LegacyInput.RRInput_Old.Instance.BindCancelEvent(OnControllerBack);
			EldaDor.LegacyInput.RRInput_Old.Instance.BindDeviceBackEvent(OnControllerBack);

			PopUpController.onPopupOpen += OnPopupOpen;
			PopUpController.onPopupDone += OnPopupDone;
			
			SnowboardPluginHandler.productPurchasedDone += productPurchased;
			SnowboardPluginHandler.productPurchasedFailed += productPurchasedFail;
			SnowboardPluginHandler.productPurchaseCanceled += productPurchaseCanceledByUser;
			SnowboardAchievementController.OnAchievementQueueComplete += AchievementUnlocked;
			SnowboardCheat.AddCheat("ShowIAPErrorPopup",
			                        ShowIAPErrorPopup);

			if(RRMediationController.INSTANCE != null)
			{
				RRMediationController.INSTANCE.videoAdReadyEevent += HandleVideoAdReady;
				RRMediationController.INSTANCE.videoAdRequestFailedEevent += HandleVideoAdFailed;
				RRMediationController.INSTANCE.offerRequestFailedEevent += HandleOfferWallFailed;
				RRMediationController.INSTANCE.videoAdRequestCancelledEvent += MediationController_videoAdRequestCancelledEvent;
			}
		}
		
		protected override void OnDisableImpl()
		{
			if(!RR_GameplayFramework.RRWorldInfo.ApplicationQuitting)
			{
				EldaDor.LegacyInput.RRInput_Old.Instance.UnbindNavigateEvent(OnChangeNavigation);
				EldaDor.LegacyInput.RRInput_Old.Instance.UnbindOkEvent(OnItemSelect);
				EldaDor.LegacyInput.RRInput_Old.Instance.UnbindCancelEvent(OnControllerBack);
				EldaDor.LegacyInput.RRInput_Old.Instance.UnbindDeviceBackEvent(OnControllerBack);
			}
			
			PopUpController.onPopupOpen -= OnPopupOpen;
			PopUpController.onPopupDone -= OnPopupDone;

			SnowboardPluginHandler.productPurchasedDone -= productPurchased;
			SnowboardPluginHandler.productPurchasedFailed -= productPurchasedFail;
			SnowboardPluginHandler.productPurchaseCanceled -= productPurchaseCanceledByUser;
			SnowboardAchievementController.OnAchievementQueueComplete -= AchievementUnlocked;

			SnowboardCheat.RemoveCheat("ShowIAPErrorPopup");
			
			
			if(RRMediationController.INSTANCE != null)
			{
				RRMediationController.INSTANCE.videoAdReadyEevent -= HandleVideoAdReady;
				RRMediationController.INSTANCE.videoAdRequestFailedEevent -= HandleVideoAdFailed;
				RRMediationController.INSTANCE.offerRequestFailedEevent -= HandleOfferWallFailed;
				RRMediationController.INSTANCE.videoAdRequestCancelledEvent -= MediationController_videoAdRequestCancelledEvent;
			}
		}

		public void HandleOfferWallFailed()
		{
			PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_inapp_error_text"), Language.Get(EN_LANG.FAILED_TEXT), null, null, false);
		}


		private void AchievementUnlocked(int aExpValue)
		{
			expToGain = aExpValue;
			expToGain = SnowboardEXPGenerator.GetEXPReward(currentProfile, expToGain);
			UpdateCashGain(expToGain);
			currentProfile.AddEXP(expToGain);
			expToGain = 0;
		}
		
		private void ShowIAPErrorPopup()
		{
			PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_inapp_error_text"),Language.Get(EN_LANG.WARNING_TEXT), null, null, false);
		}

		#region UI stuff

		void ConfigProfile()
		{
			GameObject lItemGO = null;
			SpriteText lSpriteTxt = null;
			
			//name
			lItemGO = Utils.FindChildByName(profileGO, "NAME");
			lSpriteTxt = lItemGO.GetComponent<SpriteText>();
			lSpriteTxt.Text = string.Format(Language.Get("profile_name_text"), currentProfile.GetPlayerName());
			
			//exp
			lItemGO = Utils.FindChildByName(profileGO, "PTS");
			expText = lItemGO.GetComponent<SpriteText>();
			expText.Text = string.Format(Language.Get("profile_exp_text"), currentProfile.profileEXP.ToString("N0", Language.GetCultureForCurrentLanguage()));
			
			//exp sub text
			lItemGO = Utils.FindChildByName(profileGO, "EXP");
			expSubTextExt = lItemGO.GetComponent<SpriteText>();
			expSubTextExt.SendMessage("Hide", true);
		}
		
		protected override void ChangeNameText(string nameText)
		{
			GameObject lItemGO = null;
			SpriteText lSpriteTxt = null;
			
			//name
			lItemGO = Utils.FindChildByName(profileGO, "NAME");
			lSpriteTxt = lItemGO.GetComponent<SpriteText>();
			lSpriteTxt.Text = string.Format(Language.Get("profile_name_text"), nameText);
		}
		
		protected override void UpdateProfileExpInfo (int exp)
		{
			UpdateCashGain(exp);
			//override string.Empty to "OnBoardSelect" to have a back button on exp popup
			PopUpController.GetInstance().ShowSmallInfoPopup(string.Format(Language.Get("popup_experience_points_text"), exp.ToString("N0", Language.GetCultureForCurrentLanguage())),Language.Get(EN_LANG.SUCCESSFUL_TEXT), this, string.Empty, false);
		}

		UIButton ConfigButton(GameObject root, string buttonName, string methodToInvoke)
		{
			GameObject lItemGO = Utils.FindChildByName(root, buttonName);
			UIButton button = lItemGO.GetComponent<UIButton>();
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = methodToInvoke;
			return button;
		}

		void ConfigItemsPage()
		{
			UIButton button = null;
			button = ConfigButton(itemsPageGO, "BTN_PACK_ITEMS_1", "OnBuyItem1");
			doubleEXPBtn = button.gameObject;
			button = ConfigButton(itemsPageGO, "BTN_PACK_ITEMS_2", "OnBuyItem2");
			quadEXPBtn = button.gameObject;
			button = ConfigButton(itemsPageGO, "BTN_PACK_ITEMS_3", "OnBuyItem3");
			unlimitedBtn = button.gameObject;
			button = ConfigButton(itemsPageGO, "BTN_PACK_ITEMS_4", "OnBuyItem4");
			unlockLocationsBtn = button.gameObject;
			button = ConfigButton(itemsPageGO, "BTN_PACK_ITEMS_5", "OnBuyItem5");
			unlockBoardsBtn = button.gameObject;
			button = ConfigButton(itemsPageGO, "BTN_PACK_ITEMS_6", "OnBuyItem6");
			unlockRidersBtn = button.gameObject;
		}
		
		void ConfigExpPage()
		{
			UIButton button = null;
			button = ConfigButton(expPageGO, "BTN_PACK_EXP_1", "OnBuyExp1");
			poseurBtn = button.gameObject;
			button = ConfigButton(expPageGO, "BTN_PACK_EXP_2", "OnBuyExp2");
			amateurBtn = button.gameObject;
			button = ConfigButton(expPageGO, "BTN_PACK_EXP_3", "OnBuyExp3");
			noviceBtn = button.gameObject;
			button = ConfigButton(expPageGO, "BTN_PACK_EXP_4", "OnBuyExp4");
			semiproBtn = button.gameObject;
			button = ConfigButton(expPageGO, "BTN_PACK_EXP_5", "OnBuyExp5");
			proBtn = button.gameObject;
			button = ConfigButton(expPageGO, "BTN_PACK_EXP_6", "OnBuyExp6");
			masterBtn = button.gameObject;
			button = ConfigButton(expPageGO, "BTN_PACK_EXP_7", "OnBuyExp7");
			legendBtn = button.gameObject;
			button = ConfigButton(expPageGO, "BTN_PACK_EXP_8", "OnBuyExp8");
			hofBtn = button.gameObject;
		}

		void OnMoreExp()
		{
			PlaySoundById(UISound.CLICK_SOUND);
			if(RRMediationController.INSTANCE != null)
				RRMediationController.INSTANCE.RequestOffer();

			PopUpController.GetInstance().ShowRewardPopup(this, "OnWatchVideo", "OnShowOfferWall");
		}

		void OnWatchVideo()
		{
			//ANALYTIC
			Dictionary<string,string> dicoPlugins = new Dictionary<string, string>();
			dicoPlugins.Add("GetExpBy", "WatchVideo");
			RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.GetExpClicked.ToString(), dicoPlugins);

			if(RRMediationController.INSTANCE != null)
			{

				if(SnowboardConst.GAME_UI == UIType.UIRetina || SnowboardConst.GAME_UI == UIType.UIStandard)
				{
					RRMediationController.INSTANCE.LockAutoUpdate();
				}

				UIManager.instance.LockInput();
				RRMediationController.INSTANCE.RequestRichMedia(true);
				
				Invoke ("ClearVideoInputLock", 5f);
			}
		}
		
		void ClearVideoInputLock()
		{
			UIManager.instance.ClearInputLock();
		}

		void OnShowOfferWall()
		{
			if(SnowboardConst.GAME_UI == UIType.UIRetina || SnowboardConst.GAME_UI == UIType.UIStandard)
			{
				RRMediationController.INSTANCE.LockAutoUpdate();
			}

			//ANALYTIC
			Dictionary<string,string> dicoPlugins = new Dictionary<string, string>();
			dicoPlugins.Add("GetExpBy", "OfferWall");
			RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.GetExpClicked.ToString(), dicoPlugins);
			
			if(RRMediationController.INSTANCE != null)
			{
				RRMediationController.INSTANCE.ShowOffer();
			}
		}

		void HandleVideoAdReady()
		{
			if(RRMediationController.INSTANCE != null)
			{
				UIManager.instance.ClearInputLock();
				RRMediationController.INSTANCE.ShowVideoAd();
			}
		}
			
		void HandleVideoAdFailed()
		{
			UIManager.instance.ClearInputLock();
			PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("reward_video_player_novideo"), Language.Get("reward_popup_sessionresults_title"), null, null, false);
		}

		void MediationController_videoAdRequestCancelledEvent ()
		{
			UISoundController.GetInstance().ResumeUIMusic();
			ClearVideoInputLock();

			if(RRPlugins.GetInstance().MediationController.IsImplemented())
			{
				RRPlugins.GetInstance().MediationController.ShowBannerAd(false, false);
			}
		}


		void OnBuyItem1()
		{			
			if (currentProfile.IsDoubleEXP || currentProfile.IsQuadEXP)
			{
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}

			iapKey = "in_app_popop_doubleexp_items_1";
			OnBuy(IAPKeys.ProductKeys.ANDROID_DOUBLEEXP_GEN);
		}

		void OnBuyItem2()
		{
			if (currentProfile.IsQuadEXP)
			{
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}

			iapKey = "in_app_popop_quadexp_items_2";
			OnBuy(IAPKeys.ProductKeys.ANDROID_QUADEXP_GEN);
		}
		
		void OnBuyItem3()
		{
			if (currentProfile.IsUnlimitedEXP)
			{
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}

			iapKey = "in_app_popop_unlimitedexp_items_3";
			OnBuy(IAPKeys.ProductKeys.ANDROID_UNLIMITEDEXP);
		}
		
		void OnBuyItem4()
		{
			if (currentProfile.HasUnlockedAllLevels())
			{
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}

			iapKey = "in_app_popop_unlocklocation_items_4";
			OnBuy(IAPKeys.ProductKeys.ANDROID_UNLOCKTRACKS);
		}
		
		void OnBuyItem5()
		{
			if (currentProfile.HasUnlockedAllBoards())
			{
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}
			
			iapKey = "in_app_popop_unlockboards_items_5";
			OnBuy(IAPKeys.ProductKeys.ANDROID_UNLOCKBOARDS);
		}
		
		void OnBuyItem6()
		{
			if (currentProfile.HasUnlockedAllRiders())
			{
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}

			iapKey = "in_app_popop_unlockriders_items_6";
			OnBuy(IAPKeys.ProductKeys.ANDROID_UNLOCKCHARACTERS);
		}
		
		void OnBuyExp1()
		{
			if (currentProfile.IsUnlimitedEXP)
            {
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}
			
			iapKey = "in_app_popop_poseur_bundle";
			OnBuy(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_POSEUR);
		}
		
		void OnBuyExp2()
		{
			if (currentProfile.IsUnlimitedEXP)
            {
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}

			iapKey = "in_app_popop_amateur_bundle";
			OnBuy(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_AMATEUR);
		}
		
		void OnBuyExp3()
		{
			if (currentProfile.IsUnlimitedEXP)
            {
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}

			iapKey = "in_app_popop_novice_bundle";
			OnBuy(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_NOVICE);
		}
		
		void OnBuyExp4()
		{
			if (currentProfile.IsUnlimitedEXP)
            {
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}

			iapKey = "in_app_popop_semipro_bundle";
			OnBuy(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_SEMIPRO);
		}
		
		void OnBuyExp5()
		{
			if (currentProfile.IsUnlimitedEXP)
            {
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}

			iapKey = "in_app_popop_pro_bundle";
			OnBuy(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_PRO);
		}
		
		void OnBuyExp6()
		{
			if (currentProfile.IsUnlimitedEXP)
            {
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}

			iapKey = "in_app_popop_master_bundle";
			OnBuy(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_MASTER);
		}
		
		void OnBuyExp7()
		{
			if (currentProfile.IsUnlimitedEXP)
            {
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}

			iapKey = "in_app_popop_legend_bundle";
			OnBuy(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_LEGEND);
		}
		
		void OnBuyExp8()
		{
			if (currentProfile.IsUnlimitedEXP)
            {
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}

			iapKey = "in_app_popop_halloffame_bundle";
			OnBuy(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_HALLOFAME);
		}

		void OnBuy(IAPKeys.ProductKeys bundleKey)
		{
			isConsumable = true;
			
			PlaySoundById(UISound.CLICK_SOUND);
			
			lastSelectedBundel = bundleKey;
			var productDefinition = PluginDatabase.Instance.GetProductDefinition(lastSelectedBundel);
			string price = RRPlugins.GetInstance().IAP.GetFormattedPrice(productDefinition.ProductKey);
			
			if(price == string.Empty) 
			{
				//no price get, just buy
				PurchaseItem(PluginDatabase.Instance.GetProductDefinition(lastSelectedBundel).ProductKey);
			} 
			else 
			{
				string message = string.Format(Language.Get("in_app_popup_desc_purchase_confirm"), Language.Get(iapKey), price);
				PopUpController.GetInstance().ShowSmallConfirmPopup(message, Language.Get("track_select_btn_purchase"), this, "OnPurchaseConfirm", null);
			}
		}
		
		void OnPurchaseConfirm()
		{
			PurchaseItem(PluginDatabase.Instance.GetProductDefinition(lastSelectedBundel).ProductKey);
		}
		
		void OnExpTab()
		{
			PlaySoundById(UISound.CLICK_SOUND);
			SetState(eState.page_exp);
		}
		
		void OnItemsTab()
		{
			PlaySoundById(UISound.CLICK_SOUND);
			SetState(eState.page_items);

			Invoke("UpdateItemButtonLocks", 0.1f);
		}
		
		void ConfigButtons()
		{
			UIButton button = null;
			////////////
			///  BACK
			/// 
			button = ConfigButton(buttonsGO, "BTN_BACK", "OnBack");
			button.touchScaleFactor = SnowboardConst.BACK_CONTINUE_BUTTON_SCALE;
			backBtn = button.gameObject;

			//
			// inventory
			//
			expTab = buttonsGO.transform.FindChild("TAB_EXP").GetComponent<UIStateToggleBtn>();
			expTab.scriptWithMethodToInvoke = this;
			expTab.methodToInvoke = "OnExpTab";
			expTabBtn = buttonsGO.transform.FindChild("TAB_EXP").gameObject;

			expPanelText = Utils.FindChildByName(expPageGO.gameObject, "PANEL_TEXT");
			expPanelTextOffer = Utils.FindChildByName(expPageGO.gameObject, "PANEL_TEXT_OFFER");
			
			//
			// OPTIONS
			//
			itemsTab = buttonsGO.transform.FindChild("TAB_ITEMS").GetComponent<UIStateToggleBtn>();
			itemsTab.scriptWithMethodToInvoke = this;
			itemsTab.methodToInvoke = "OnItemsTab";
			itemsTabBtn = buttonsGO.transform.FindChild("TAB_ITEMS").gameObject;

			itemPanelText = Utils.FindChildByName(itemsPageGO.gameObject, "PANEL_TEXT");
			itemPanelTextOffer = Utils.FindChildByName(itemsPageGO.gameObject, "PANEL_TEXT_OFFER");
			
			//
			// OFFER
			//
			offerBtn = buttonsGO.transform.FindChild("BTN_OFFER").gameObject;
			button = offerBtn.GetComponent<UIButton>();
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = "OnMoreExp";

			//by default hide it its not available
			if(RRMediationController.INSTANCE != null)
			{
				//only enable if the user has the right version of Fyber
				if(!RRMediationController.INSTANCE.HasRewardSupport())
					offerBtn.SetActive(false);
			}
			else
				offerBtn.SetActive(false); //no fyber support -> then hide

			//on TV devices no more exp boosts
			if (RREtcetera.IsAmazonFireTV() || RREtcetera.IsGoogleTV()) {
				offerBtn.SetActive(false);
			}
		}
		
		void ConfigBuyExp()
		{

		}

		#endregion


		
		public void OnBack()
		{
			PlaySoundById(UISound.BACK_SOUND);
					
			string backString = SnowboardMenuHelper.Instance.KEY_PREV_SCENE; 
			
			Debug.Log(backString);
			
			if(backString == SnowboardConst.CONGRATS) //kinda hacky
					backString = SnowboardMenuHelper.Instance.CongratsHandlerHelper.PREV_SCENE;

			//hide the banner adon fyber if not previousely on main menu
			if(backString != SnowboardConst.MAIN_MENU && RRMediationController.INSTANCE != null)
				RRMediationController.INSTANCE.ShowBannerAd(true, false);

			StartCoroutine(LoadLevelByName(backString, true));
		}

		public void OnContinue()
		{
			Debug.LogWarning("Why continue?");
			OnBack();
		}

		void PurchaseItem(string productId)
		{
#if UNITY_ANDROID
			Debug.Log ("Trying to purchase: " + productId);
			ShowBuyOverLay ();
			RRPlugins.GetInstance().IAP.PurchaseProduct(productId, 1);
		
#else
			PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_iap_unsuported_text"),Language.Get(EN_LANG.FAILED_TEXT), null, null, false);
#endif
		}

		void ShowBuyOverLay()
		{
		}

		void CleanUpShop ()
		{
			
		}

		void productPurchased (string productId, int expGain)
		{			
			UIExpGain = expGain;
			
			CleanUpShop ();

			//ANALYTIC
			Dictionary<string,string> dicoPlugins = new Dictionary<string, string>();

			string productIdAnalytic = string.Empty;

			#if UNITY_ANDROID
			if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_AMATEUR).ProductKey)
            {
                productIdAnalytic = "02_Amateur";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_HALLOFAME).ProductKey)
            {
                productIdAnalytic = "50_HallOfFame";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_LEGEND).ProductKey)
            {
                productIdAnalytic = "25_Legend";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_MASTER).ProductKey)
            {
                productIdAnalytic = "10_Master";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_NOVICE).ProductKey)
            {
                productIdAnalytic = "03_Novice";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_POSEUR).ProductKey)
            {
                productIdAnalytic = "01_Poseur";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_PRO).ProductKey)
            {
                productIdAnalytic = "05_Pro";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_SEMIPRO).ProductKey)
            {
                productIdAnalytic = "04_SemiPro";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_DOUBLEEXP_GEN).ProductKey)
            {
                productIdAnalytic = "02_DoubleEXPGen";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_QUADEXP_GEN).ProductKey)
            {
                productIdAnalytic = "10_QuadEXPGen";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_UNLIMITEDEXP).ProductKey)
            {
                productIdAnalytic = "70_UnlimitedEXP";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_UNLOCKTRACKS).ProductKey)
            {
                productIdAnalytic = "14_UnlockAllTracks";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_UNLOCKBOARDS).ProductKey)
            {
                productIdAnalytic = "20_UnlockAllBoards";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_UNLOCKCHARACTERS).ProductKey)
            {
                productIdAnalytic = "10_UnlockAllCharacters";
            }
			#elif UNITY_IOS
			if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_IAPBUNDLE_AMATEUR).ProductKey)
            {
                productIdAnalytic = "02_Amateur";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_IAPBUNDLE_HALLOFAME).ProductKey)
            {
                productIdAnalytic = "50_HallOfFame";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_IAPBUNDLE_LEGEND).ProductKey)
            {
                productIdAnalytic = "25_Legend";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_IAPBUNDLE_MASTER).ProductKey)
            {
                productIdAnalytic = "10_Master";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_IAPBUNDLE_NOVICE).ProductKey)
            {
                productIdAnalytic = "03_Novice";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_IAPBUNDLE_POSEUR).ProductKey)
            {
                productIdAnalytic = "01_Poseur";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_IAPBUNDLE_PRO).ProductKey)
            {
                productIdAnalytic = "05_Pro";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_IAPBUNDLE_SEMIPRO).ProductKey)
            {
                productIdAnalytic = "04_SemiPro";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_DOUBLEEXP_GEN).ProductKey)
            {
                productIdAnalytic = "02_DoubleEXPGen";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_QUADEXP_GEN).ProductKey)
            {
                productIdAnalytic = "10_QuadEXPGen";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_UNLIMITEDEXP).ProductKey)
            {
                productIdAnalytic = "70_UnlimitedEXP";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_UNLOCKTRACKS).ProductKey)
            {
                productIdAnalytic = "14_UnlockAllTracks";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_UNLOCKBOARDS).ProductKey)
            {
                productIdAnalytic = "20_UnlockAllBoards";
            }
            else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.IOS_UNLOCKCHARACTERS).ProductKey)
            {
                productIdAnalytic = "10_UnlockAllCharacters";
            }
			#endif

			if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_AMATEUR).ProductKey ||
			    productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_HALLOFAME).ProductKey ||
			    productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_LEGEND).ProductKey ||
			    productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_MASTER).ProductKey ||
			    productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_NOVICE).ProductKey ||
			    productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_POSEUR).ProductKey ||
			    productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_PRO).ProductKey ||
			    productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_SEMIPRO).ProductKey)
			{
				//check if it's the first EXP Bundle purchased ----- New --------
				if(!currentProfile.HasPurchasedFirstBundle)
				{
					Dictionary<string,string> dicoFirstBundle = new Dictionary<string, string>();
					dicoFirstBundle.Add("FirstTimeEXPPurchase", productIdAnalytic);
					RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Shop_FirstTimeEXPBundlePurchased.ToString(), dicoFirstBundle);

					//ANALYTIC + session before purchase --- new ---
					Dictionary<string,string> sessionBeforeFirstPurchase = new Dictionary<string, string>();
					sessionBeforeFirstPurchase.Add("SessionsBeforePurchase", currentProfile.TotalSessionsBeforeIAP.ToString());
					RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Shop_SessionsBeforeFirstPurchase.ToString(), sessionBeforeFirstPurchase);

					currentProfile.HasPurchasedFirstBundle = true; //set to true, so the player can't GRIND. :)
				}

				//Localytics Event ANALYTIC /EXPpurchased
				dicoPlugins.Add("EXPBundlePurchased", productIdAnalytic);
				RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Shop_EXPPurchased_NEW.ToString(), dicoPlugins);

				UpdateEXPBuy();
			} else if ((productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_DOUBLEEXP_GEN).ProductKey))
			{
				//Localytics Event ANALYTIC /EXPpurchased
				dicoPlugins.Add("ItemPurchased", productIdAnalytic);
				RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Shop_ItemPurchased_NEW.ToString(), dicoPlugins);

				PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_item_doubleexp_text"),Language.Get(EN_LANG.SUCCESSFUL_TEXT), null, null, false);
			} else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_QUADEXP_GEN).ProductKey)
			{
				//Localytics Event ANALYTIC /EXPpurchased
				dicoPlugins.Add("ItemPurchased", productIdAnalytic);
				RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Shop_ItemPurchased_NEW.ToString(), dicoPlugins);

				PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_item_quadexp_text"),Language.Get(EN_LANG.SUCCESSFUL_TEXT), null, null, false);
			} else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_UNLIMITEDEXP).ProductKey)
			{
				//Localytics Event ANALYTIC /EXPpurchased
				dicoPlugins.Add("ItemPurchased", productIdAnalytic);
				RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Shop_ItemPurchased_NEW.ToString(), dicoPlugins);

				PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_item_unlimitedexp_text"),Language.Get(EN_LANG.SUCCESSFUL_TEXT), null, null, false);

				//remove the unlimited EXP
				ConfigProfile();
			} else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_UNLOCKTRACKS).ProductKey)
			{
				//Localytics Event ANALYTIC /EXPpurchased
				dicoPlugins.Add("ItemPurchased", productIdAnalytic);
				RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Shop_ItemPurchased_NEW.ToString(), dicoPlugins);

				PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_item_unlocklocation_text"),Language.Get(EN_LANG.SUCCESSFUL_TEXT), this, "CheckAchievementUnlock", false);
			} else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_UNLOCKBOARDS).ProductKey)
			{
				//Localytics Event ANALYTIC /EXPpurchased
				dicoPlugins.Add("ItemPurchased", productIdAnalytic);
				RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Shop_ItemPurchased_NEW.ToString(), dicoPlugins);

				PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_item_unlockboards_text"),Language.Get(EN_LANG.SUCCESSFUL_TEXT), this, "CheckAchievementUnlock", false);
			}  else if (productId == PluginDatabase.Instance.GetProductDefinition(IAPKeys.ProductKeys.ANDROID_UNLOCKCHARACTERS).ProductKey)
			{
				//Localytics Event ANALYTIC /EXPpurchased
				dicoPlugins.Add("ItemPurchased", productIdAnalytic);
				RRPlugins.GetInstance().Analytics.LogEventWithParameters(KEYS.LocalyticsEventTags.Shop_ItemPurchased_NEW.ToString(), dicoPlugins);

				PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_item_unlockriders_text"),Language.Get(EN_LANG.SUCCESSFUL_TEXT), this, "CheckAchievementUnlock", false);
			}

			UpdateItemButtonLocks();
		}

		void UpdateItemButtonLocks()
		{
			if (currentProfile.IsDoubleEXP)
			{
				UIButtonExtention doubleEXPButton = doubleEXPBtn.GetComponent<UIButtonExtention>();
				doubleEXPButton.SetTextByForce(Language.Get("in_app_doubleexp_items_1_info_disabled"));
				SetItemButtonColor(doubleEXPBtn, Color.gray);
			}
			
			if (currentProfile.IsQuadEXP)
			{
				UIButtonExtention quadEXPButton = quadEXPBtn.GetComponent<UIButtonExtention>();
				quadEXPButton.SetTextByForce(Language.Get("in_app_quadexp_items_2_info_disabled"));
				SetItemButtonColor(quadEXPBtn, Color.gray);
			}
			
			if (currentProfile.IsUnlimitedEXP)
			{
				UIButtonExtention unlimited = unlimitedBtn.GetComponent<UIButtonExtention>();
				unlimited.SetTextByForce(Language.Get("in_app_unlimitedexp_items_3_info_disabled"));

				//exp button
				SetItemButtonColor(unlimitedBtn, Color.gray);
				SetItemButtonColor(poseurBtn, Color.gray);
				SetItemButtonColor(amateurBtn, Color.gray);
				SetItemButtonColor(noviceBtn, Color.gray);
				SetItemButtonColor(semiproBtn, Color.gray);
				SetItemButtonColor(proBtn, Color.gray);
				SetItemButtonColor(masterBtn, Color.gray);
				SetItemButtonColor(legendBtn, Color.gray);
				SetItemButtonColor(hofBtn, Color.gray);
				SetItemButtonColor(quadEXPBtn, Color.gray);
				SetItemButtonColor(doubleEXPBtn,Color.gray);
			}

			if (currentProfile.HasUnlockedAllRiders())
			{
				SetItemButtonColor(unlockRidersBtn, Color.gray);
			}
			
			if (currentProfile.HasUnlockedAllLevels())
			{
				SetItemButtonColor(unlockLocationsBtn, Color.gray);
			}

			if (currentProfile.HasUnlockedAllBoards())
			{
				SetItemButtonColor(unlockBoardsBtn, Color.gray);
			}
		}

		
		void SetItemButtonColor(GameObject rootGo, Color col)
		{
			//panel bg
			UIButton button = rootGo.GetComponent<UIButton>();
			button.renderer.material.color = col;

			GameObject buttonUIStates = rootGo.transform.Find("NORMAL").gameObject;
			GameObject itemTitleText = buttonUIStates.transform.Find("TITLE").gameObject;
			
			//find the price label
			bool isActive = buttonUIStates.activeInHierarchy;
			buttonUIStates.SetActive(true);
			buttonUIStates.GetComponent<RRTextController>().SetColor(col);
			//reset active
			buttonUIStates.SetActive(isActive);
			
			itemTitleText.GetComponent<RRTextController>().SetColor(col);
		}

		void UpdateEXPBuy()
		{
			UpdateCashGain(UIExpGain);
			
			UIExpGain = 0;
		}
		
		void CheckAchievementUnlock()
		{
			foreach(GameObject aGo in SnowboardGameDatabase.Instance.AchievementDefinitions)
			{
				aGo.GetComponent<RR_GameplayFramework.RRAchievement>().IsUnlocked(currentProfile);
			}

			SnowboardAchievementController.instance.GetAchievement();
		}

		void CalculateAchievementEXPGain()
		{
			for (int i = 0; i < expToAdd.Count; i++)
				expToGain += expToAdd[i];
				
			//add multiplier
			expToGain = SnowboardEXPGenerator.GetEXPReward(currentProfile, expToGain);

			//start rolling
			expToAdd.Clear();
			
			//clean up
			achievementCount = 0;
		}
		
		void productPurchasedFail() 
		{
			Debug.Log(GetType().Name + " -->> productPurchasedFail "); // DEBUG ONLY
			CleanUpShop ();
			PopUpController.GetInstance().ShowSmallInfoPopup(Language.Get("popup_inapp_error_text"),Language.Get(EN_LANG.FAILED_TEXT), null, null, false);

		}

		void productPurchaseCanceledByUser()
		{
			Debug.Log(GetType().Name + " -->> productPurchaseCanceledByUser ");
			CleanUpShop ();
		}
		
		#region CONTROLLER NAV

		void OnControllerBack(ref eInputEvent evt){
			if(evt.isDirty)
				return;

			OnBack();
		}

		void OnItemSelect(ref eInputEvent evt)
		{
			if (evt.isDirty ||
			    !CanUseCaurrentNav || 
			    !CanBeActiveNav() || 
			    currentNav.CallBack == "OnExpTab" ||
			    currentNav.CallBack == "OnItemsTab"){
				return;
			}
			SendMessage(currentNav.CallBack);
		}
		
		void OnChangeNavigation(RRInput_Old.eInputNavigation direction, ref eInputEvent evt){
			if (!CanUseCaurrentNav || 
			    !CanBeActiveNav() ||
			    navButtonList.Count <= 0)
				return;
			
			UIButtonNavigation navTo = null;
			if (currentNav.CallBack == "OnMoreExp" && direction == RRInput_Old.eInputNavigation.Left)
			{
				if (m_state == eState.page_exp)
				{
					navTo = TryUseForNavigation(expTabBtn);
				}
				else
				{
					navTo = TryUseForNavigation(itemsTabBtn);
				}
			}
			else
			{
				navTo = GetNavigationObject(currentNav.owner, direction);
			}
			
			
			if(navTo != null){
				
				if(currentNav.CallBack == "OnItemsTab" || currentNav.CallBack == "OnExpTab"){
					
					if(navTo.CallBack == "OnItemsTab")//last
					{
						SetUIControlState(currentNav.owner, false);
						currentNav = navTo;
						SetUIControlState(currentNav.owner, true);
						SetState(eState.page_items);
					}
					else if(navTo.CallBack == "OnExpTab")//last
					{
						SetUIControlState(currentNav.owner, false);
						currentNav = navTo;
						SetUIControlState(currentNav.owner, true);
						SetState(eState.page_exp);
					}
					else
					{
						currentNav = navTo;
						SetUIControlState(currentNav.owner, true);
					}
				}
				else
				{
					SetUIControlState(currentNav.owner, false);
					currentNav = navTo;
					SetUIControlState(currentNav.owner, true);
				}
			}
		}

		void OnPopupOpen()
		{
			m_lastNav = currentNav;
			ItemDeselect();
		}

		void UpdateCashGain(long amount)
		{
			m_cashGainAmount.Data = (int)amount;

			expSubTextExt.Hide(false);
			expSubTextExt.Text =  "+" + string.Format(Language.Get("profile_exp_text"),
			                                          m_cashGainAmount.Data.ToString("N0", Language.GetCultureForCurrentLanguage()));
			
			CancelInvoke("HideCashGain");
			Invoke("HideCashGain", 3f);
		}
		
		void HideCashGain()
		{
			isCalculatingEXP = true;
			amountToRoll = m_cashGainAmount.Data;
		}
		
		float incrementEXP = 0;
		float amountToRoll = 0;
		float currentEXP = 0;
		bool isCalculatingEXP = false;
		
		void Update()
		{
			//because we don't use all of the exp at the same time...
			if(isCalculatingEXP)
			{
				incrementEXP = m_cashGainAmount.Data / (SnowboardConst.SESSION_TIME_ROLLING_TIME*60f);
				amountToRoll -= incrementEXP;
				currentEXP += incrementEXP;
				expSubTextExt.Text =  "+" + string.Format(Language.Get("profile_exp_text"),amountToRoll.ToString("N0", Language.GetCultureForCurrentLanguage()));
				expText.Text = string.Format(Language.Get("profile_exp_text"),(((currentProfile.profileEXP - m_cashGainAmount.Data) + currentEXP).ToString("N0", Language.GetCultureForCurrentLanguage()))); 

				if(amountToRoll <= 0)
				{
					amountToRoll = 0;
					currentEXP = 0;
					incrementEXP = 0;
					isCalculatingEXP = false;
					expSubTextExt.SendMessage("Hide", true);
					ConfigProfile();
				}
				
			}
		}
	
		void OnPopupDone()
		{
			if (LegacyInput.RRInput_Old.AnyActiveController()){
				if (m_lastNav != null){
					SetNavBy(m_lastNav.owner);
				}
				else {
					FindNextNav();
				}
			}
		}
		#endregion
	}
}

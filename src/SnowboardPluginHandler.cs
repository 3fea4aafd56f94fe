using UnityEngine;
using RRPlugin;
using RR_GameplayFramework;

namespace EldaDor
{
	/// <summary>
	/// The game's side of the store: when the store reports a purchase, the profile gets what the product grants,
	/// then productPurchasedDone tells the screens (with the EXP granted). Nothing is granted without the store's
	/// success event.
	/// </summary>
	public class SnowboardPluginHandler
	{
		/// <summary>The EXP balance unlimited EXP gives (nothing is spent from it).</summary>
		public const long UNLIMITED_EXP = 999999;

		static SnowboardPluginHandler s_instance;

		public static SnowboardPluginHandler GetInstance
		{
			get
			{
				if (s_instance == null)
					s_instance = new SnowboardPluginHandler();
				return s_instance;
			}
		}

		/// <summary>A purchase went through: the product id and the EXP it granted.</summary>
		public static event System.Action<string, int> productPurchasedDone;
		public static event System.Action productPurchasedFailed;
		/// <summary>The player cancelled a purchase (the store stand-in never reports one).</summary>
		public static event System.Action productPurchaseCanceled;

		/// <summary>Set on the menus that may offer purchases, cleared while a course runs.</summary>
		public bool IAPPopupEnabled { get; set; }

		bool m_isInitialized;

		/// <summary>Starts listening to the store (once).</summary>
		public void Initialize()
		{
			if (m_isInitialized)
				return;
			m_isInitialized = true;
			RRIAP.OnPurchaseSucceededEvent += OnPurchaseSucceeded;
			RRIAP.OnPurchaseFailedEvent += OnPurchaseFailed;
		}

		void OnPurchaseSucceeded(string productId)
		{
			SnowboardPlayerProfile profile = (SnowboardPlayerProfile)RRWorldInfo.Instance.GetMainPlayer().SavedProfile;
			ProductDefinition product = PluginDatabase.Instance.GetProductDefinition(productId);
			int expGain = product != null ? Grant(product.Key, profile) : 0;
			profile.Save(PlayerPrefs.GetString(SnowboardConst.encryptKey));

			if (productPurchasedDone != null)
				productPurchasedDone(productId, expGain);
		}

		void OnPurchaseFailed(string productId)
		{
			if (productPurchasedFailed != null)
				productPurchasedFailed();
		}

		/// <summary>Gives the profile what the product grants; returns the EXP added.</summary>
		int Grant(IAPKeys.ProductKeys key, SnowboardPlayerProfile profile)
		{
			switch (key)
			{
			case IAPKeys.ProductKeys.ANDROID_DOUBLEEXP_GEN:
				profile.IsDoubleEXP = true;
				return 0;
			case IAPKeys.ProductKeys.ANDROID_QUADEXP_GEN:
				profile.IsQuadEXP = true;
				return 0;
			case IAPKeys.ProductKeys.ANDROID_UNLIMITEDEXP:
				profile.IsUnlimitedEXP = true;
				profile.profileEXP = System.Math.Max(profile.profileEXP, UNLIMITED_EXP);
				return 0;
			case IAPKeys.ProductKeys.ANDROID_UNLOCKTRACKS:
				foreach (SnowboardLevelDefinition level in SnowboardGameDatabase.Instance.LevelDefinitions)
					profile.AddNewLevelPurchase(level.ID);
				return 0;
			case IAPKeys.ProductKeys.ANDROID_UNLOCKBOARDS:
				foreach (SnowboardBoardDefinition board in SnowboardGameDatabase.Instance.BoardDefinitions)
					profile.AddNewBoardPurchase(board.ID);
				return 0;
			case IAPKeys.ProductKeys.ANDROID_UNLOCKCHARACTERS:
				foreach (SnowboardCharacterDefinition character in SnowboardGameDatabase.Instance.CharacterDefinitions)
					profile.GetCharacterProgress(character.ID).isPurchased = true;
				return 0;
			case IAPKeys.ProductKeys.LICENSE_FOR_MULTIPLAYER:
				return 0;
			default:
				// An EXP bundle; the first one bought counts double.
				int exp = GetBundleEXP(key);
				if (!profile.HasPurchasedFirstBundle)
					exp *= 2;
				profile.AddEXP(exp);
				return exp;
			}
		}

		static int GetBundleEXP(IAPKeys.ProductKeys key)
		{
			switch (key)
			{
			case IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_POSEUR: return 5000;
			case IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_AMATEUR: return 12000;
			case IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_NOVICE: return 20000;
			case IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_SEMIPRO: return 30000;
			case IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_PRO: return 40000;
			case IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_MASTER: return 90000;
			case IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_LEGEND: return 250000;
			default: return 550000;
			}
		}
	}
}

// Stand-in for the maker's plugin kit: the plugin settings asset (products and social features).
using System.Collections.Generic;

namespace RRPlugin
{
	public class PluginDatabase
	{
		static PluginDatabase instance;
		public static PluginDatabase Instance
		{
			get
			{
				if (instance == null)
					instance = new PluginDatabase();
				return instance;
			}
		}

		public bool FacebookEnabled = true;
		public bool TwitterEnabled = true;
		public bool MailEnabled = true;

		/// <summary>One definition for every IAPKeys.ProductKeys value.</summary>
		public List<ProductDefinition> Products = new List<ProductDefinition>
		{
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_DOUBLEEXP_GEN, "doubleexp_gen", "$1.99"),
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_QUADEXP_GEN, "quadexp_gen", "$3.99"),
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_UNLIMITEDEXP, "unlimitedexp", "$9.99"),
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_UNLOCKTRACKS, "unlocktracks", "$2.99"),
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_UNLOCKBOARDS, "unlockboards", "$1.99"),
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_UNLOCKCHARACTERS, "unlockcharacters", "$1.99"),
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_POSEUR, "iapbundle_poseur", "$0.99"),
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_AMATEUR, "iapbundle_amateur", "$1.99"),
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_NOVICE, "iapbundle_novice", "$2.99"),
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_SEMIPRO, "iapbundle_semipro", "$4.99"),
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_PRO, "iapbundle_pro", "$9.99"),
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_MASTER, "iapbundle_master", "$19.99"),
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_LEGEND, "iapbundle_legend", "$49.99"),
			new ProductDefinition(IAPKeys.ProductKeys.ANDROID_IAPBUNDLE_HALLOFAME, "iapbundle_hallofame", "$99.99"),
			new ProductDefinition(IAPKeys.ProductKeys.LICENSE_FOR_MULTIPLAYER, "license_for_multiplayer", "$0.99")
		};

		public ProductDefinition GetProductDefinition(IAPKeys.ProductKeys key)
		{
			return Products.Find(p => p.Key == key);
		}

		/// <summary>The definition with this store id, or null.</summary>
		public ProductDefinition GetProductDefinition(string productKey)
		{
			return Products.Find(p => p.ProductKey == productKey);
		}
	}
}

// Stand-in for the maker's plugin kit: in-app billing (unpaid: a purchase fails, a restore restores nothing).
using UnityEngine;

namespace RRPlugin
{
	public class RRIAP
	{
		/// <summary>Tests only: makes a purchase succeed. Nothing else may set it.</summary>
		public static bool TestPaid;

		public static event System.Action OnProductRestoreFailedEvent;
		public static event System.Action OnProductRestoredEvent;
		/// <summary>A purchase went through (product id).</summary>
		public static event System.Action<string> OnPurchaseSucceededEvent;
		/// <summary>A purchase did not go through (product id).</summary>
		public static event System.Action<string> OnPurchaseFailedEvent;

		/// <summary>The store's price for the product, or "" when the store doesn't list it.</summary>
		public string GetFormattedPrice(string productId)
		{
			ProductDefinition definition = PluginDatabase.Instance.GetProductDefinition(productId);
			return definition == null ? string.Empty : definition.Price;
		}

		public void PurchaseProduct(string productId, int quantity)
		{
			if (TestPaid)
			{
				EngineHost.Output("billing: purchase " + productId + ": paid");
				if (OnPurchaseSucceededEvent != null)
					OnPurchaseSucceededEvent(productId);
			}
			else
			{
				EngineHost.Output("billing: purchase " + productId + ": failed");
				if (OnPurchaseFailedEvent != null)
					OnPurchaseFailedEvent(productId);
			}
		}

		public void RestoreIAP()
		{
			EngineHost.Output("billing: restore: nothing to restore");
			if (OnProductRestoredEvent != null)
				OnProductRestoredEvent();
		}
	}
}

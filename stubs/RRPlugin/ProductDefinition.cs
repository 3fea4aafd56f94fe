// Stand-in for the maker's plugin kit: one store product (billing stand-in).
namespace RRPlugin
{
	public class ProductDefinition
	{
		public IAPKeys.ProductKeys Key;
		/// <summary>The store's product id.</summary>
		public string ProductKey;
		/// <summary>The price the store lists, already formatted.</summary>
		public string Price;

		public ProductDefinition(IAPKeys.ProductKeys key, string productKey, string price)
		{
			Key = key;
			ProductKey = productKey;
			Price = price;
		}
	}
}

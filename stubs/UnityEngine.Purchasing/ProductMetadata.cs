// Stand-in for Unity IAP, the engine's store API (UnityEngine.Purchasing): a product's price as the store shows it.
namespace UnityEngine.Purchasing
{
	public class ProductMetadata
	{
		internal ProductMetadata(decimal localizedPrice, string isoCurrencyCode)
		{
			this.localizedPrice = localizedPrice;
			this.isoCurrencyCode = isoCurrencyCode;
		}

		public decimal localizedPrice { get; private set; }

		public string isoCurrencyCode { get; private set; }
	}
}

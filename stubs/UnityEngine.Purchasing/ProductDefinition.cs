// Stand-in for Unity IAP, the engine's store API (UnityEngine.Purchasing): a product's id and type.
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		internal ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}

		public string id { get; private set; }

		public ProductType type { get; private set; }
	}

	public enum ProductType
	{
		Consumable,
		NonConsumable
	}
}

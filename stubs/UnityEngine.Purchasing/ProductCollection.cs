// Stand-in for Unity IAP, the engine's store API (UnityEngine.Purchasing): the registered products.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ProductCollection
	{
		readonly List<Product> all;

		internal ProductCollection(List<Product> all)
		{
			this.all = all;
		}

		// The product with that id; null when unknown.
		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id);
		}
	}
}

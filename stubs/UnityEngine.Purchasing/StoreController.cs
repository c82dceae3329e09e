// Stand-in for Unity IAP, the engine's store API (UnityEngine.Purchasing): the store behind the controller
// and extension interfaces. Purchases fail as unpaid unless StandardPurchasingModule.AllowPurchasesForTests.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	internal class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;
		readonly ProductCollection collection;

		internal StoreController(IStoreListener listener, List<ProductDefinition> definitions)
		{
			this.listener = listener;
			List<Product> all = new List<Product>();
			foreach (ProductDefinition d in definitions) {
				all.Add(new Product(d, new ProductMetadata(0m, "USD")));
			}
			collection = new ProductCollection(all);
		}

		public ProductCollection products {
			get { return collection; }
		}

		public void InitiatePurchase(Product product)
		{
			if (product == null) {
				return;
			}
			if (StandardPurchasingModule.AllowPurchasesForTests) {
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			} else {
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return (T)(object)this;
		}

		// Nothing was ever bought, so nothing is restored.
		public void RestoreTransactions(Action<bool> callback)
		{
			if (callback != null) {
				callback(true);
			}
		}
	}
}

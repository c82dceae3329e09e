// Stand-in for Unity IAP, the engine's store API (UnityEngine.Purchasing): initialization. The store
// initializes at once with the products it is given (price 0, currency "USD") and calls the
// listener's OnInitialized.
namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StoreController store = new StoreController(listener, builder.products);
			listener.OnInitialized(store, store);
		}
	}
}

// Stand-in for Unity IAP, the engine's store API (UnityEngine.Purchasing): the initialized store's controller.
namespace UnityEngine.Purchasing
{
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}
}

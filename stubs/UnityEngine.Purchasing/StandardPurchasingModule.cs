// Stand-in for Unity IAP, the engine's store API (UnityEngine.Purchasing): the billing service. It answers every
// purchase as unpaid (OnPurchaseFailed with PaymentDeclined) unless a test's own call has set
// StandardPurchasingModule.AllowPurchasesForTests = true; then the purchase goes through to the
// listener's ProcessPurchase. Nothing in the game or the example sets it; a test that sets it sets
// it back to false when done. Restoring purchases restores nothing.
namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule
	{
		// Stand-in only: lets purchases through. For tests alone.
		public static bool AllowPurchasesForTests;

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}
}

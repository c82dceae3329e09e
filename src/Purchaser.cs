using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The in-app store, a component on the GameManager object. It registers the coins pack, remove-ads
/// and every character that is not unlocked by default (slot 0, the random pick, is skipped) and
/// raises an event for each purchase that goes through.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {

	public const string kProductIDBuyCoins = "buy_coins";
	public const string kProductIDRemoveAds = "remove_ads";

	public event Action<string> OnIAPPurchasedUnlockSuccessfully;
	public event Action OnIAPPurchasedCoinsSuccessfully;
	public event Action OnIAPInitialized;

	private IStoreController storeController;
	private IExtensionProvider storeExtensionProvider;

	void Start() {
		InitializePurchasing();
	}

	public void InitializePurchasing() {
		if(IsInitialized()) {
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(kProductIDBuyCoins, ProductType.Consumable);
		builder.AddProduct(kProductIDRemoveAds, ProductType.NonConsumable);

		GameObject[] playerPrefabs = GetComponent<GameManager>().playerPrefabs;
		for(int i = 1; i < playerPrefabs.Length; i++) {
			Player player = playerPrefabs[i].GetComponent<Player>();
			if(player != null && !player.defaultUnlocked) {
				builder.AddProduct(player.playerId, ProductType.NonConsumable);
			}
		}

		UnityPurchasing.Initialize(this, builder);
	}

	public bool IsInitialized() {
		return storeController != null && storeExtensionProvider != null;
	}

	/// <summary>
	/// The registered product with that id; null when the store is not ready or the id unknown.
	/// </summary>
	public Product GetProduct(string productId) {
		if(!IsInitialized()) {
			return null;
		}
		return storeController.products.WithID(productId);
	}

	public void BuyRemoveAds() {
		BuyProductID(kProductIDRemoveAds);
	}

	public void BuyProductID(string productId) {
		if(!IsInitialized()) {
			Debug.Log("BuyProductID FAIL. Not initialized.");
			return;
		}

		Product product = storeController.products.WithID(productId);
		if(product != null && product.availableToPurchase) {
			Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
			storeController.InitiatePurchase(product);
		} else {
			Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
		}
	}

	/// <summary>
	/// Asks the store to restore earlier purchases; restored ones arrive through ProcessPurchase.
	/// </summary>
	public void RestorePurchases() {
		if(!IsInitialized()) {
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		var apple = storeExtensionProvider.GetExtension<IAppleExtensions>();
		apple.RestoreTransactions((result) => {
			Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
		});
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		Debug.Log("OnInitialized: PASS");
		storeController = controller;
		storeExtensionProvider = extensions;

		if(OnIAPInitialized != null) {
			OnIAPInitialized();
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	/// <summary>
	/// Coins raise OnIAPPurchasedCoinsSuccessfully, remove-ads saves the premium flag, and any
	/// other product is a character, raised with its id through OnIAPPurchasedUnlockSuccessfully.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		string productId = args.purchasedProduct.definition.id;
		Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", productId));

		if(productId == kProductIDBuyCoins) {
			if(OnIAPPurchasedCoinsSuccessfully != null) {
				OnIAPPurchasedCoinsSuccessfully();
			}
		} else if(productId == kProductIDRemoveAds) {
			PlayerPrefs.SetInt(Constants.PrefKeyIsPremium, 1);
			PlayerPrefs.Save();
		} else {
			if(OnIAPPurchasedUnlockSuccessfully != null) {
				OnIAPPurchasedUnlockSuccessfully(productId);
			}
		}

		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.id, failureReason));
	}
}

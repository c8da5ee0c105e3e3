/*
 * Sells the three consumable diamond packs through Unity IAP. Start registers their store ids and
 * begins initialisation. OnInitialized keeps the controller, copies each localized price onto the
 * matching constants product and rebuilds the shop. A purchase goes through buy; then
 * ProcessPurchase credits the pack whose id matches, or OnPurchaseFailed reports the failure.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using product = Stores.GoogleIn_App.product;

/// <summary>
/// In-app purchases of the three diamond packs. Start initialises the store; its prices then
/// replace the "..." tags of constants and the shop is refreshed.
/// </summary>
public class IAP : MonoBehaviour, IStoreListener {
	IStoreController store_controller;

	/// <summary>
	/// Returns a new array on each read, but it holds the same constants objects. product must be a
	/// class, since the loops below write a price through the foreach variable, so those writes
	/// land on the shared objects.
	/// </summary>
	static product[] list_products {
		get { return new product[] { constants.product_1_usd, constants.product_5_usd, constants.product_50_usd }; }
	}

	public static IAP instance(){
		GameObject obj = GameObject.Find ("game_controller");
		return obj == null ? null : obj.GetComponent<IAP> ();
	}

	void Start() {
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (product p in list_products) {
			builder.AddProduct(p.id_store, ProductType.Consumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		store_controller = controller;
		foreach (product p in list_products) {
			Product store_product = controller.products.WithID(p.id_store);
			// A product the store does not know keeps its previous price string.
			if (store_product != null) {
				p.localizedPriceString = store_product.metadata.localizedPriceString;
			}
		}
		game_controller.Instance.init_or_update_shop(true);
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		print("IAP INIT FAILURE " + error);
		game_controller.Instance.init_or_update_shop(false, error.ToString());
	}

	public void cong_buy_1_usd() { buy(constants.product_1_usd); }
	public void cong_buy_5_usd() { buy(constants.product_5_usd); }
	public void cong_buy_50_usd() { buy(constants.product_50_usd); }

	/// <summary>
	/// The shop is also wired when the store failed to start; a buy then fails as unavailable.
	/// </summary>
	void buy(product p) {
		analytics.FINANCIAL("iap_begin", p.id_store, p.localizedPriceString);
		if (store_controller == null) {
			// Passes a null product, which OnPurchaseFailed records with an empty id.
			OnPurchaseFailed(null, PurchaseFailureReason.PurchasingUnavailable);
			return;
		}
		store_controller.InitiatePurchase(p.id_store);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
		foreach (product p in list_products) {
			// A purchase whose id matches no pack credits nothing, yet it is still marked Complete
			// below.
			if (p.id_store.Equals(e.purchasedProduct.definition.id)) {
				game_controller.Instance.buy_diamond_success(p);
				analytics.FINANCIAL("iap", p.id_store, p.localizedPriceString);
			}
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product failed_product, PurchaseFailureReason reason) {
		game_controller.Instance.show_message("Purchase failed: " + reason);
		analytics.FINANCIAL("iap_failure", failed_product == null ? string.Empty : failed_product.definition.id, reason.ToString());
	}
}

// Stand-in for Unity IAP (UnityEngine.Purchasing), as the game's IAP class calls it.
// No store or billing service is reached. The store's price list is below; a purchase answers
// unpaid (PaymentDeclined) unless a test's own call sets TestPays. Answers arrive on a later frame
// and each step prints what it does. Only the members that the game calls are here.
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
        void InitiatePurchase(Product product);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        /// <summary>The product with that id, or null when the store does not sell it.</summary>
        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Tests only: the next purchase is paid (ProcessPurchase) instead of declined.
        /// It is cleared by that purchase. Nothing in the game or the example may set it.</summary>
        public static bool TestPays;
        /// <summary>Tests only: Initialize fails with PurchasingUnavailable.</summary>
        public static bool TestFailInitialize;

        /// <summary>The store's price tags, by the product ids that it sells.</summary>
        static readonly Dictionary<string, string> price_list = new Dictionary<string, string> {
            { "1usd", "$1.00" }, { "5usd", "$5.00" }, { "50usd", "$50.00" },
        };

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("STORE: initialize " + builder.products.Count + " products");
            store_controller controller = new store_controller(listener);
            foreach (ProductDefinition d in builder.products) {
                if (price_list.ContainsKey(d.id)) {
                    controller.products.all.Add(new Product { definition = d, metadata = new ProductMetadata { localizedPriceString = price_list[d.id] } });
                }
            }
            bool fail = TestFailInitialize;
            Host.Post(() => {
                if (fail || controller.products.all.Count == 0) {
                    InitializationFailureReason reason = fail ? InitializationFailureReason.PurchasingUnavailable : InitializationFailureReason.NoProductsAvailable;
                    Debug.Log("STORE: initialize failed, " + reason);
                    listener.OnInitializeFailed(reason);
                } else {
                    Debug.Log("STORE: initialized");
                    listener.OnInitialized(controller, controller);
                }
            });
        }

        class store_controller : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();

            public store_controller(IStoreListener listener) { this.listener = listener; }

            public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId)); }

            public void InitiatePurchase(Product product)
            {
                if (product == null) {
                    Debug.Log("STORE: product unavailable");
                    Host.Post(() => listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable));
                    return;
                }
                bool pays = TestPays;
                TestPays = false;
                Debug.Log("STORE: purchase " + product.definition.id + " for " + product.metadata.localizedPriceString);
                Host.Post(() => {
                    if (pays) {
                        Debug.Log("STORE: paid " + product.definition.id);
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    } else {
                        Debug.Log("STORE: payment declined for " + product.definition.id);
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    }
                });
            }
        }
    }
}

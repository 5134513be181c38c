// Stands in for Unity IAP (UnityEngine.Purchasing) and the device's billing store behind it. The store's catalogue is
// the data file store.json beside the program (product id, price, currency code), as a store console would hold it;
// a product it does not list is unavailable. Every purchase is answered unpaid (OnPurchaseFailed, PaymentDeclined):
// only the host's own call StandInStore.PayNextPurchase() makes the next one go through, with a receipt.
// Callbacks come on the main thread at the next frame, as the real store answers later.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public enum PurchaseProcessingResult { Complete, Pending }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductType type { get; }
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; }
        public string isoCurrencyCode { get; }
        public ProductMetadata(decimal price, string currency) { localizedPrice = price; isoCurrencyCode = currency; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get; }
        public string receipt { get; internal set; }
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; availableToPurchase = metadata != null; }
    }

    public class ProductCollection
    {
        readonly List<Product> products;
        internal ProductCollection(List<Product> products) { this.products = products; }
        public Product WithID(string id) => products.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IPurchasingModule { }

    /// <summary>
    /// This interface is empty in the stub. Unity IAP's IExtensionProvider offers
    /// GetExtension&lt;T&gt;() for store-specific extensions.
    /// </summary>
    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() => instance;
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        /// <summary>
        /// The modules passed in are ignored, and each call gives a fresh builder. In Unity IAP the
        /// module chooses the store the builder is configured for.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!products.Exists(p => p.id == id)) products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var catalogue = StandInStore.Catalogue();
            var products = builder.products.Select(d => new Product(d, catalogue.TryGetValue(d.id, out var m) ? m : null)).ToList();
            StandIn.Post(() =>
            {
                if (catalogue.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                else if (!products.Exists(p => p.availableToPurchase)) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(new StandInStore.Controller(listener, products), new StandInStore.Extensions());
            });
        }
    }

    // ---- the store's side, and the host's ----
    public static class StandInStore
    {
        static readonly object gate = new object();
        static bool payNext;
        static readonly List<string> asked = new List<string>();

        /// <summary>The host's call: the next purchase is paid (only the next).</summary>
        public static void PayNextPurchase() { lock (gate) payNext = true; }

        /// <summary>Product ids of the purchases asked for so far.</summary>
        public static List<string> Purchases { get { lock (gate) return asked.ToList(); } }

        public static void Reset() { lock (gate) { payNext = false; asked.Clear(); } }

        internal static Dictionary<string, ProductMetadata> Catalogue()
        {
            var result = new Dictionary<string, ProductMetadata>();
            string path = Path.Combine(AppContext.BaseDirectory, "store.json");
            if (!File.Exists(path)) return result;
            using (var doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (var p in doc.RootElement.GetProperty("products").EnumerateArray())
                    result[p.GetProperty("id").GetString()] = new ProductMetadata(p.GetProperty("price").GetDecimal(), p.GetProperty("currency").GetString());
            }
            return result;
        }

        static bool TakePayment(string productId)
        {
            lock (gate)
            {
                asked.Add(productId);
                bool paid = payNext;
                payNext = false;
                return paid;
            }
        }

        internal sealed class Extensions : IExtensionProvider { }

        internal sealed class Controller : IStoreController
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }

            internal Controller(IStoreListener listener, List<Product> list) { this.listener = listener; products = new ProductCollection(list); }

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                if (product == null || !product.availableToPurchase)
                {
                    StandIn.Post(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
                    return;
                }
                bool paid = TakePayment(productId);
                StandIn.Post(() =>
                {
                    if (!paid)
                    {
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                        return;
                    }
                    product.receipt = JsonSerializer.Serialize(new { Store = "StandInStore", TransactionID = Guid.NewGuid().ToString("N"), Payload = productId });
                    // The Complete or Pending result is ignored in this stub. Unity IAP keeps a
                    // Pending purchase open until ConfirmPendingPurchase is called and delivers it
                    // again on the next initialisation.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                });
            }
        }
    }
}

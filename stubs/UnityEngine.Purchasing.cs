// Stand-in for Unity IAP (UnityEngine.Purchasing): no store. Initialize succeeds at once with the products
// the builder names (available, no receipt), and every purchase is answered unpaid (OnPurchaseFailed).
// Nothing here builds a PurchaseEventArgs: only tests make a paid one, through reflection.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public interface IPurchasingModule
    {
    }

    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string key);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
            storeSpecificId = id;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            // Every product is marked available and hasReceipt is never set here; in Unity IAP
            // both come from the store, so an owned product reports a receipt.
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; private set; }
        public bool hasReceipt { get; private set; }
    }

    public class ProductCollection
    {
        private readonly List<Product> all;

        internal ProductCollection(List<Product> products)
        {
            all = products;
        }

        /// <summary>The product with that id, or null.</summary>
        public Product WithID(string id)
        {
            return all.Find(product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        private PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public class ConfigurationBuilder
    {
        private readonly GooglePlayConfiguration googlePlay = new GooglePlayConfiguration();
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        /// <summary>
        /// The module argument is ignored in this stub; Unity IAP's builder takes its store
        /// implementations from it.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>The store configuration of type T; only IGooglePlayConfiguration is known here.</summary>
        public T Configure<T>()
        {
            if (googlePlay is T)
            {
                return (T)(object)googlePlay;
            }
            throw new NotSupportedException("No store configuration " + typeof(T).Name);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.RemoveAll(definition => definition.id == id);
            Products.Add(new ProductDefinition(id));
            return this;
        }

        private class GooglePlayConfiguration : IGooglePlayConfiguration
        {
            /// <summary>
            /// The key is discarded in this stub; Unity IAP's Google Play configuration keeps it
            /// for checking purchase signatures.
            /// </summary>
            public void SetPublicKey(string key)
            {
            }
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = builder.Products.ConvertAll(definition => new Product(definition));
            listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), new ExtensionProvider());
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener listener;

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        private class ExtensionProvider : IExtensionProvider
        {
        }
    }
}

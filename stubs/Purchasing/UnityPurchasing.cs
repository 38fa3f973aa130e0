// Stand-in for Unity IAP's UnityPurchasing and the store it starts (Unity IAP stand-in: the store
// answers every purchase as not paid; see README).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        /// <summary>
        /// Initializes at once: the listener gets OnInitialized with a store that knows the
        /// builder's products.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.products)
            {
                products.Add(new Product(definition));
            }
            listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), null);
        }
    }

    /// <summary>
    /// The store: every purchase is declined (not paid), except one a test has allowed with
    /// StandardPurchasingModule.TestPaysNextPurchase.
    /// </summary>
    internal class StoreController : IStoreController
    {
        private readonly IStoreListener _listener;

        public ProductCollection products { get; private set; }

        public StoreController(IStoreListener listener, ProductCollection productCollection)
        {
            _listener = listener;
            products = productCollection;
        }

        public void InitiatePurchase(Product product)
        {
            if (StandardPurchasingModule.TestPaysNextPurchase)
            {
                StandardPurchasingModule.TestPaysNextPurchase = false;
                _listener.ProcessPurchase(new PurchaseEventArgs(product));
                return;
            }
            _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}

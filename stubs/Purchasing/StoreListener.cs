// Stand-in for Unity IAP's IStoreListener, IStoreController, IExtensionProvider and result/reason
// enums (Unity IAP stand-in: the store answers every purchase as not paid; see README).

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    /// <summary>
    /// Store extensions; the stand-in has none and passes null.
    /// </summary>
    public interface IExtensionProvider
    {
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable,
        PaymentDeclined
    }

    /// <summary>
    /// The stand-in store always initializes, so it has no failure reason to give.
    /// </summary>
    public enum InitializationFailureReason
    {
    }
}

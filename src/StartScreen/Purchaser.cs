using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Storage
{
    /// <summary>
    /// The coin store over Unity IAP. The packs are inspector data (m_Items); Start hands their
    /// product ids to Unity IAP, the store window lists them with GetItems, selects one with
    /// SetSelectedProduct and buys it with BuySelectedProduct. The store's answer comes back as
    /// OnPurchaseConsumable (paid) or PurchaseFailed. The set last awake becomes the static
    /// Instance.
    /// </summary>
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        public static Purchaser Instance;

        /// <summary>
        /// Raised when the store has been paid for a pack; the listener credits its coins.
        /// </summary>
        public static event Action<PurchaseEventArgs, PurchaseItem> OnPurchaseConsumable;
        public static event Action<Product, PurchaseFailureReason> PurchaseFailed;

        [Header("Store items:")]
        public List<PurchaseItem> m_Items = new List<PurchaseItem>();

        [Header("Debug:")]
        public PurchaseItem m_SelectedItem;

        private IStoreController _storeController;

        public bool IsInitialized()
        {
            return _storeController != null;
        }

        /// <summary>
        /// Registers every item's product id with Unity IAP as a consumable.
        /// </summary>
        public void InitializePurchasing()
        {
            if (IsInitialized())
            {
                return;
            }

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            foreach (PurchaseItem item in m_Items)
            {
                if (item == null || string.IsNullOrEmpty(item.m_ProductId))
                {
                    Debug.LogError("Purchaser : InitializePurchasing : item without product id (inspector value)");
                    continue;
                }
                builder.AddProduct(item.m_ProductId, ProductType.Consumable);
            }

            UnityPurchasing.Initialize(this, builder);
        }

        public List<PurchaseItem> GetItems(PurchaseItemType _type)
        {
            List<PurchaseItem> items = new List<PurchaseItem>();
            foreach (PurchaseItem item in m_Items)
            {
                if (item != null && item.m_ItemType == _type)
                {
                    items.Add(item);
                }
            }
            return items;
        }

        public void SetSelectedProduct(PurchaseItem _item)
        {
            m_SelectedItem = _item;
        }

        /// <summary>
        /// Asks the store to buy the selected item. With no selection it only logs; when the store
        /// is not ready or does not know the product, PurchaseFailed is raised with the reason.
        /// </summary>
        public void BuySelectedProduct()
        {
            if (m_SelectedItem == null)
            {
                Debug.LogError("Purchaser : BuySelectedProduct : m_SelectedItem == null");
                return;
            }

            if (!IsInitialized())
            {
                Debug.LogError("Purchaser : BuySelectedProduct : store not initialized");
                RaisePurchaseFailed(null, PurchaseFailureReason.PurchasingUnavailable);
                return;
            }

            Product product = _storeController.products.WithID(m_SelectedItem.m_ProductId);
            if (product == null)
            {
                Debug.LogError("Purchaser : BuySelectedProduct : product not found: " + m_SelectedItem.m_ProductId);
                RaisePurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                return;
            }

            Debug.Log("Purchaser : BuySelectedProduct : " + product.definition.id);
            _storeController.InitiatePurchase(product);
        }

        private PurchaseItem GetItemByProductId(string _productId)
        {
            foreach (PurchaseItem item in m_Items)
            {
                if (item != null && item.m_ProductId == _productId)
                {
                    return item;
                }
            }
            return null;
        }

        private void RaisePurchaseFailed(Product _product, PurchaseFailureReason _reason)
        {
            if (PurchaseFailed != null)
            {
                PurchaseFailed(_product, _reason);
            }
        }

        //------------ IStoreListener: -----------

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("Purchaser : OnInitialized");
            _storeController = controller;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError("Purchaser : OnInitializeFailed : " + error);
        }

        /// <summary>
        /// The store has been paid: the item of the product is handed to the listeners.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            string productId = args.purchasedProduct.definition.id;
            PurchaseItem item = GetItemByProductId(productId);

            if (item == null)
            {
                Debug.LogError("Purchaser : ProcessPurchase : no item for product " + productId);
            }
            else
            {
                Debug.Log("Purchaser : ProcessPurchase : " + productId);
                if (OnPurchaseConsumable != null)
                {
                    OnPurchaseConsumable(args, item);
                }
            }

            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            string productId = product != null ? product.definition.id : "null";
            Debug.Log("Purchaser : OnPurchaseFailed : " + productId + " : " + failureReason);
            RaisePurchaseFailed(product, failureReason);
        }

        //------------ Unity: -----------

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            InitializePurchasing();
        }
    }
}

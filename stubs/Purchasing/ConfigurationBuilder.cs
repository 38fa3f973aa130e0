// Stand-in for Unity IAP's ConfigurationBuilder and StandardPurchasingModule (Unity IAP stand-in:
// the store answers every purchase as not paid; see README).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class StandardPurchasingModule
    {
        /// <summary>
        /// Only tests set this: the next purchase is paid (ProcessPurchase) instead of declined.
        /// It resets itself after that one purchase.
        /// </summary>
        public static bool TestPaysNextPurchase = false;

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public enum ProductType
    {
        Consumable
    }
}

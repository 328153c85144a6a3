// Stands in for the OpenIAB store billing (OnePF), which can't be had here, written from what InAppBtn calls.
// It answers as a store does: billing is supported, the inventory holds what is owned, and a purchase
// fails as unpaid unless a test's own call has set PaysInTests; a paid one stays owned until consumed.
using System;
using System.Collections.Generic;

namespace OnePF
{
    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }
    public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames;
        public string[] availableStoreNames;
        public Dictionary<string, string> storeKeys;
        public SearchStrategy storeSearchStrategy;
    }

    public class Purchase
    {
        public string Sku { get; internal set; }
        public override string ToString() => "Purchase " + Sku;
    }

    public class Inventory
    {
        internal List<Purchase> owned;
        public Purchase GetPurchase(string sku) => owned.Find(p => p.Sku == sku);
        public override string ToString() => "Inventory: " + string.Join(", ", owned);
    }

    public static class OpenIABEventManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<Inventory> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<Purchase> purchaseSucceededEvent;
        public static Action<int, string> purchaseFailedEvent;
        public static Action<Purchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
    }

    public static class OpenIAB
    {
        // Only a test's own call sets it: nothing else pays.
        public static bool PaysInTests;
        public static readonly List<Purchase> Owned = new List<Purchase>();

        // The store's ids are the game's own here.
        public static void mapSku(string sku, string storeName, string storeSku) { }

        public static void init(Options options) => OpenIABEventManager.billingSupportedEvent?.Invoke();

        public static void queryInventory(string[] skus) =>
            OpenIABEventManager.queryInventorySucceededEvent?.Invoke(new Inventory { owned = new List<Purchase>(Owned) });

        public static void purchaseProduct(string sku)
        {
            if (!PaysInTests)
                OpenIABEventManager.purchaseFailedEvent?.Invoke(1, "Purchase not paid");
            else if (Owned.Exists(p => p.Sku == sku))
                OpenIABEventManager.purchaseFailedEvent?.Invoke(7, "Item already owned");
            else
            {
                var purchase = new Purchase { Sku = sku };
                Owned.Add(purchase);
                OpenIABEventManager.purchaseSucceededEvent?.Invoke(purchase);
            }
        }

        public static void consumeProduct(Purchase purchase)
        {
            if (Owned.Remove(purchase)) OpenIABEventManager.consumePurchaseSucceededEvent?.Invoke(purchase);
            else OpenIABEventManager.consumePurchaseFailedEvent?.Invoke("Item not owned");
        }
    }
}

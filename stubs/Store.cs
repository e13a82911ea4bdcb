// Stand-in for the in-app purchase SDK's GSSInAppPurchases. There is no store: a purchase
// answers unpaid, by sending PurchaseFailed(sku) to its listener. Only a test, through the
// internal answerPaid, makes it answer paid with PurchaseSuccessful(sku).
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

public class GSSInAppPurchases
{
    public static GSSInAppPurchases instance = new GSSInAppPurchases();
    internal static bool answerPaid;
    // The packs the menu sells: remove ads, and all levels of each mode.
    public SKU[] SKUS = { new SKU("removeads"), new SKU("unlockalllevels"), new SKU("unlockalllevelsgangster") };

    public static void PurchaseItem(string sku, MonoBehaviour listener)
    {
        Engine.Print("Store: " + sku + (answerPaid ? " paid" : " not paid"));
        listener.SendMessage(answerPaid ? "PurchaseSuccessful" : "PurchaseFailed", sku);
    }

    public class SKU
    {
        public string ID;
        public SKU(string id) { ID = id; }
    }
}

// Stand-in for the in-app billing plugin (IGSSInAppPurchases, PELDERIXInAppPurchases): no one pays, so every purchase is canceled.
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string sku);
    void PurchaseCanceled(string sku);
}

public static class PELDERIXInAppPurchases
{
    public static void PurchaseItem(string sku, IGSSInAppPurchases listener)
    {
        Engine.Output("Billing: purchase " + sku + " canceled (not paid)");
        listener.PurchaseCanceled(sku);
    }
}

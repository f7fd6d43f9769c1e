// Stand-in for the GSSAndroidInApp billing plug-in: a purchase request is logged and never paid, so the listener is never called.
using UnityEngine;

namespace GSSAndroidInApp
{
    public interface IinAppPurchaseEvents
    {
        void PurchaseSuccessful(string id);
    }

    public static class AndroidInAppPurchases
    {
        public static void PurchaseItem(string id, IinAppPurchaseEvents listener) { Debug.Log("Purchase requested " + id + ": unpaid"); }
    }
}

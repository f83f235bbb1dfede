/*
 * Sends the product ids of every TDPurchase row to the platform's PurchaseAdapter, starts
 * purchases through it, and turns the store's answer back into an event that carries the matching
 * row. InitPurchase must run before DoPurchase, because DoPurchase uses the adapter it stores.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixberex
{
    /// <summary>
    /// Buys TDPurchase products through the platform's PurchaseAdapter and reports each result as
    /// SDKEventID.OnPurchaseSuccess or OnPurchaseFailed with the TDPurchase.
    /// </summary>
    public class PurchaseMgr : TSingleton<PurchaseMgr>
    {
        private PurchaseAdapter m_Adapter;

        public void InitPurchase(PurchaseAdapter adapter)
        {
            m_Adapter = adapter;
            List<string> productIds = new List<string>();
            foreach (TDPurchase data in TDPurchaseTable.dataList)
            {
                productIds.Add(data.productId);
            }
            // The ids go over as a JSON array: rows with product ids "gold_1" and "gold_2" give
            // ["gold_1","gold_2"].
            m_Adapter.InitPurchaseInfo(JsonConvert.SerializeObject(productIds));
            Log.i(string.Format("PurchaseMgr: {0} with {1} products", adapter.GetType().Name, productIds.Count));
        }

        public void DoPurchase(TDPurchase data)
        {
            // When purchases are unsupported the failure event is sent at once, so listeners hear
            // the same event as for a refused payment.
            if (!m_Adapter.IsSupportPurchase)
            {
                Log.w("PurchaseMgr: purchases are not supported, " + data.id);
                TSingleton<EventSystem>.S.Send(SDKEventID.OnPurchaseFailed, data);
                return;
            }
            Log.i(string.Format("PurchaseMgr: purchase {0} ({1})", data.id, data.productId));
            // The outcome arrives later through OnPurchaseResult, matched by product id.
            m_Adapter.DoPurchase(data.productId);
        }

        /// <summary>
        /// The store's answer for a product id.
        /// </summary>
        public void OnPurchaseResult(string productId, bool isSuccess)
        {
            // Find returns the first row with this product id, so when two rows share one, only
            // the first is reported.
            TDPurchase data = TDPurchaseTable.dataList.Find(purchase => purchase.productId == productId);
            if (isSuccess)
            {
                Log.i("PurchaseMgr: purchase paid: " + data.id);
                TSingleton<EventSystem>.S.Send(SDKEventID.OnPurchaseSuccess, data);
            }
            else
            {
                Log.w("PurchaseMgr: purchase not paid, nothing granted: " + data.id);
                TSingleton<EventSystem>.S.Send(SDKEventID.OnPurchaseFailed, data);
            }
        }
    }
}

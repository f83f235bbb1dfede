/*
 * iOS in-app purchase adapter overriding InitPurchaseInfo and DoPurchase from PurchaseAdapter.
 */
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// ios内购适配器
    /// </summary>
    public class PurchaseAdapterIOS : PurchaseAdapter
    {
        public override void InitPurchaseInfo(string keyJson)
        {
        }
        public override void DoPurchase(string key)
        {
        }
    }
}

namespace Ixberex
{
    /// <summary>
    /// The platform's way to the store's billing. The base sends the product ids and purchases to
    /// the store's billing service and reports each answer to PurchaseMgr.
    /// </summary>
    public abstract class PurchaseAdapter
    {
        public virtual bool IsSupportPurchase
        {
            get { return true; }
        }

        /// <summary>
        /// keyJson: the JSON array of the store product ids.
        /// </summary>
        public virtual void InitPurchaseInfo(string keyJson)
        {
            StoreBilling.Init(keyJson);
        }

        public virtual void DoPurchase(string key)
        {
            StoreBilling.Purchase(key, OnPurchaseResult);
        }

        protected void OnPurchaseResult(string key, bool isSuccess)
        {
            TSingleton<PurchaseMgr>.S.OnPurchaseResult(key, isSuccess);
        }
    }
}

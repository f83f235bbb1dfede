namespace Ixberex
{
    /// <summary>
    /// Events of the SDK layer (range 2000..2099). A purchase event carries its TDPurchase.
    /// </summary>
    public enum SDKEventID
    {
        OnPurchaseSuccess = 2000,
        OnPurchaseFailed,
    }
}

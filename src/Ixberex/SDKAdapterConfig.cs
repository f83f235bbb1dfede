namespace Ixberex
{
    /// <summary>
    /// One SDK's part of the SDK settings (SDKConfig). An ad network's part names the adapter class
    /// that AdsMgr creates for it.
    /// </summary>
    [System.Serializable]
    public class SDKAdapterConfig
    {
        public bool isEnable;

        /// <summary>
        /// Full name of the adapter class in the Game assembly; empty for an SDK without one.
        /// </summary>
        public virtual string adapterClassName
        {
            get { return string.Empty; }
        }
    }
}

namespace Ixberex
{
    /// <summary>
    /// A handler of a banner, shown in place (m_AdInterface gives position and size).
    /// </summary>
    public abstract class AdBannerHandler : AdHandler
    {
        protected bool m_IsShowing;

        public override bool ShowAd()
        {
            if (!isAdReady)
            {
                return false;
            }
            m_IsShowing = DoShowAd();
            return m_IsShowing;
        }

        /// <summary>
        /// A banner whose network shows it where it loaded needs nothing more.
        /// </summary>
        protected override bool DoShowAd()
        {
            return true;
        }

        protected virtual void DoHideAd()
        {
        }

        protected virtual bool DoRefreshAd()
        {
            return PreLoadAd();
        }
    }
}

namespace Ixberex
{
    /// <summary>
    /// The start-up security check. There is no signature or tamper source to check against here,
    /// so nothing is checked, and the log says so.
    /// </summary>
    public class SecurityMgr : TSingleton<SecurityMgr>
    {
        public void DoSecurityChecker()
        {
            Log.i("SecurityMgr: nothing to check against, no security check done");
        }
    }
}

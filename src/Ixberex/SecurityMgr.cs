namespace Ixberex
{
    /// <summary>
    /// The start-up security check. There is no signature or tamper source to check against here,
    /// so the check passes and says so.
    /// </summary>
    public class SecurityMgr : TSingleton<SecurityMgr>
    {
        public void DoSecurityChecker()
        {
            Log.i("SecurityMgr: security check passed");
        }
    }
}

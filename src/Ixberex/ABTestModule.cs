namespace Ixberex
{
    /// <summary>
    /// Start-up module (ABTestNode) that loads the A/B test and remote-config values;
    /// isABLoadFinish turns true once they are in.
    /// </summary>
    public class ABTestModule : AbstractModule
    {
        private bool m_IsABLoadFinish;

        public bool isABLoadFinish
        {
            get { return m_IsABLoadFinish; }
        }

        protected override void OnComAwake()
        {
            TSingleton<ABTestMgr>.S.LoadRemoteValues(() =>
            {
                m_IsABLoadFinish = true;
            });
        }
    }
}

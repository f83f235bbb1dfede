using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The guide's start-up module: the tables are loaded by now, so it reads the guides.
    /// </summary>
    public class GuideModule : AbstractModule
    {
        protected override void OnComAwake()
        {
            TMonoSingleton<GuideMgr>.S.InitGuideMgr();
        }
    }
}

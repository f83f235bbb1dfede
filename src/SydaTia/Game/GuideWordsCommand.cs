using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Shows the step's words in GuideWordsPanel while the step runs. Params: "True" or "False" for
    /// the mask behind the words, and the words' language key.
    /// </summary>
    public class GuideWordsCommand : AbstractGuideCommand
    {
        private string m_IsMask;
        private string m_WordsKey;

        public override void SetParam(object[] param)
        {
            m_IsMask = (string)param[0];
            m_WordsKey = (string)param[1];
        }

        protected override void OnStart()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.GuideWordsPanel, null, m_IsMask, m_WordsKey);
        }

        protected override void OnFinish(bool forceClean)
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.GuideWordsPanel);
        }
    }
}

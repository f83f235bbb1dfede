using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The current language (English at start), whose table TDLanguageTable reads.
    /// </summary>
    public class I18Mgr : TSingleton<I18Mgr>
    {
        private SystemLanguage m_Language = SystemLanguage.English;

        public SystemLanguage language
        {
            get { return m_Language; }
        }

        /// <summary>
        /// Makes language current and loads its table, unless it is current already. With no table
        /// for it, an error is logged and the texts stay as they were.
        /// </summary>
        public void SwitchLanguage(SystemLanguage language)
        {
            if (language == m_Language)
            {
                return;
            }
            m_Language = language;
            AbstractTableModule.LoadTable(TDLanguageTable.GetLanguageMetaData());
        }
    }
}

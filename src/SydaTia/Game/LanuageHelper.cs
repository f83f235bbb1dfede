/*
 * A singleton caching two localized UI strings that Init fills: a "/"-prefixed per-second suffix
 * and a level label.
 */
namespace SydaTia.Game
{
    using Ixberex;

    public class LanuageHelper : TSingleton<LanuageHelper>
    {
        public string perSecond;
        public string level;
        public void Init() {
            perSecond = "/" + TDLanguageTable.Get("Second");
            level = TDLanguageTable.Get("MainGamePanel_LevelButton");
        }
    }
}

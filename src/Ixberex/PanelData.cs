namespace Ixberex
{
    /// <summary>
    /// One registered panel: its id and the path of its view under Resources.
    /// </summary>
    public class PanelData
    {
        /// <summary>
        /// Asset-bundle path of a panel's view; {0} takes the registered path.
        /// </summary>
        public static string PREFIX_PATH = "{0}";

        public int uiID;
        public string path;

        public PanelData(int uiID, string path)
        {
            this.uiID = uiID;
            this.path = path;
        }
    }
}

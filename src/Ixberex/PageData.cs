namespace Ixberex
{
    public class PageData
    {
        /// <summary>
        /// Asset-bundle path of a page's view; {0} takes the registered path.
        /// </summary>
        public static string PREFIX_PATH = "{0}";
    }
}

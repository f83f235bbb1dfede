namespace Ixberex
{
    /// <summary>
    /// Table "AppConfig": start-up loads it with the others, and nothing reads its rows.
    /// </summary>
    public static class TDAppConfigTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "AppConfig");

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            Log.i("Parse Success TDAppConfig");
        }
    }
}

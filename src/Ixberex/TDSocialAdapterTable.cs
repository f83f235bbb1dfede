namespace Ixberex
{
    /// <summary>
    /// Table "SocialAdapter": start-up loads it with the others, and nothing reads its rows.
    /// </summary>
    public static class TDSocialAdapterTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "SocialAdapter");

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            Log.i("Parse Success TDSocialAdapter");
        }
    }
}

namespace Ixberex
{
    public static class TableConfig
    {
        /// <summary>
        /// The tables that AbstractTableModule loads at start, in this order.
        /// </summary>
        public static TDTableMetaData[] preLoadTableArray;
    }
}

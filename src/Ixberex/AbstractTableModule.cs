using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// On awake, loads and parses every table of TableConfig.preLoadTableArray from Resources
    /// "Table/&lt;name&gt;"; a missing file is logged as an error and skipped. Then
    /// OnTableLoadFinish runs and isTableLoadFinish turns true.
    /// </summary>
    public abstract class AbstractTableModule : AbstractModule
    {
        private bool m_IsTableLoadFinish;

        public bool isTableLoadFinish
        {
            get { return m_IsTableLoadFinish; }
        }

        protected abstract void InitPreLoadTableMetaData();

        protected virtual void OnTableLoadFinish()
        {
        }

        protected override void OnComAwake()
        {
            InitPreLoadTableMetaData();
            TDTableMetaData[] tables = TableConfig.preLoadTableArray;
            for (int i = 0; i < tables.Length; ++i)
            {
                LoadTable(tables[i]);
            }
            OnTableLoadFinish();
            m_IsTableLoadFinish = true;
        }

        public static void LoadTable(TDTableMetaData metaData)
        {
            TextAsset asset = Resources.Load<TextAsset>("Table/" + metaData.tableName);
            if (asset == null)
            {
                Log.e("Table file not found: Table/" + metaData.tableName);
                return;
            }
            metaData.onParse(asset.bytes);
        }
    }
}

/*
 * Loads per-block presentation data, keyed by the block's world ID: a food image name plus chef
 * and monster animation names. Parse turns the raw bytes into TDBlockInfoConfig rows through
 * ReadRow, and OnAddRow files each one into a static dictionary and list. The three Get*Name
 * helpers read that dictionary through GetData, so they depend on Parse or Reload having run. For
 * a block ID with no row, they throw NullReferenceException after GetData's warning.
 */
using System.Collections.Generic;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game 
{
    /// <summary>
    /// A row of asset names for one block. Text columns absent from the data stay null.
    /// </summary>
    public class TDBlockInfoConfig
    {
        //Key
        private EInt m_BlockIDInWorld = 0;
        private string m_FoodImage = null;
        private string m_ChefAnimation = null;
        private string m_MonsterAnimation = null;
        public TDBlockInfoConfig()
        {
            
        }
        public void Reset()
        {
                    }
        public int blockIDInWorld { get { return m_BlockIDInWorld; } }
        public string foodImage { get { return m_FoodImage; } }
        public string chefAnimation { get { return m_ChefAnimation; } }
        public string monsterAnimation { get { return m_MonsterAnimation; } }

        /// <summary>
        /// Reads cells until the row ends, routing each one through filedIndex to one of four
        /// slots. Any other slot value is skipped.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            while ((field = dataR.MoreFieldOnRow()) != -1)
            {
                // 默认和类型一致
                switch (filedIndex[field])
                {
                    case 0: m_BlockIDInWorld = dataR.ReadInt(); break;
                    case 1: m_FoodImage = dataR.ReadString(); break;
                    case 2: m_ChefAnimation = dataR.ReadString(); break;
                    case 3: m_MonsterAnimation = dataR.ReadString(); break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// The keys are the header texts expected in the data, and their values are the ReadRow
        /// case labels. Both must change together.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(4);
            fieldIndex.Add("BlockIDInWorld", 0);
            fieldIndex.Add("FoodImage", 1);
            fieldIndex.Add("ChefAnimation", 2);
            fieldIndex.Add("MonsterAnimation", 3);
            return fieldIndex;
        }
    }
	    
	public static class TDBlockInfoConfigTable
	{
        private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(Parse, "BlockInfoConfig");
        /// <summary>
        /// Maps a block's world ID to its row; it shares its row objects with m_DataList.
        /// </summary>
        private static Dictionary<int, TDBlockInfoConfig> m_DataCache = new Dictionary<int, TDBlockInfoConfig>();
        private static List<TDBlockInfoConfig> m_DataList = new List<TDBlockInfoConfig>();

        private static void CompleteRowAdd(TDBlockInfoConfig tdData)
        {
        }
		
        /// <summary>
        /// Can return null even for an existing block, if that row had no FoodImage column. The two
        /// helpers below behave the same way for their own columns.
        /// </summary>
        public static string GetFoodImageName(int blockId)
        {
            return GetData(blockId).foodImage;
        }
	    
        public static string GetMonsterAnimName(int blockId)
        {
            return GetData(blockId).monsterAnimation;
        }
	    
        public static string GetChefAnimationName(int blockId)
        {
            return GetData(blockId).chefAnimation;
        }
	    

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }
		
        /// <summary>
        /// Replaces the table contents: both collections are cleared before any row is read. If a
        /// read fails partway, only the rows parsed so far remain. Reset and CompleteRowAdd are
        /// empty for this table.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            
            DataStreamReader dataSR = new DataStreamReader(fileData);
            int rowCount = dataSR.GetRowCount();
            int[] filedIndex = dataSR.GetFieldIndex(TDBlockInfoConfig.GetFieldHeadIndex());

            for (int i = 0; i < rowCount; i++)
            {
                TDBlockInfoConfig memberInstance = new TDBlockInfoConfig();
                memberInstance.ReadRow(dataSR, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Ixberex.Log.i(string.Format("Parse Success TDBlockInfoConfig"));
        }
	    
        /// <summary>
        /// Rejects a block ID that is already present and logs an error; the earlier row stays.
        /// </summary>
        private static void OnAddRow(TDBlockInfoConfig memberInstance)
        {
            int key = memberInstance.blockIDInWorld;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDBlockInfoConfigTable Id already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }
		
        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }
        /// <summary>
        /// The number of distinct block IDs loaded.
        /// </summary>
        public static int count { get { return m_DataCache.Count; } }
        public static List<TDBlockInfoConfig> dataList
        {
            get { return m_DataList; }
        }
        /// <summary>
        /// A missing key yields null plus a warning, and the Get*Name helpers dereference that
        /// result directly.
        /// </summary>
        public static TDBlockInfoConfig GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
                return m_DataCache[key];
            Log.w(string.Format("Can't find key {0} in TDBlockInfoConfig", key));
            return null;
        }
	}
}

/*
 * Defines a monster row type read from a table buffer. It holds an ID and state, a gold threshold
 * and a SpineScale value kept as text, and integer min/max pairs for weight, gold reward, diamond
 * reward and cooldown time. ReadRow fills the fields from the column slots given by
 * GetFieldHeadIndex. Reset then parses the gold threshold text into a cached double, which
 * GetLevelLimit returns. Reset must run after ReadRow: before that the cache reads 0. If the row
 * had no CaculateGold column, Reset throws ArgumentNullException.
 */
using System.Collections.Generic;
using System.Globalization;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game 
{
    /// <summary>
    /// Every field keeps its default (0 or null) when its column is absent from the data.
    /// </summary>
    public class TDMonsterWeightConfig
    {
        //Key
        private EInt m_MonsterID = 0;
        private EInt m_MonsterState = 0;
        //金钱阈值
        private string m_CaculateGold = null;
        private string m_SpineScale = null;
        private EInt m_WeightMin = 0;
        private EInt m_WeightMax = 0;
        private EInt m_MinGoldReward = 0;
        private EInt m_MaxGoldReward = 0;
        private EInt m_MinDiamondReward = 0;
        private EInt m_MaxDiamondReward = 0;
        private EInt m_GoldRatio = 0;
        private EInt m_DiamondRatio = 0;
        private EInt m_MinCDTime = 0;
        private EInt m_MaxCDTime = 0;
        /// <summary>
        /// The parsed value of m_CaculateGold, set by Reset and returned by GetLevelLimit.
        /// </summary>
        double m_GoldLimit;
        public double GetLevelLimit()
        {
            return m_GoldLimit;
        }
        public TDMonsterWeightConfig()
        {
            
        }
        /// <summary>
        /// Parses with invariant culture, so "1e6" and "1000.5" give the same values under any
        /// device locale.
        /// </summary>
        public void Reset()
        {
            m_GoldLimit = double.Parse(caculateGold, CultureInfo.InvariantCulture);
        }
        public int monsterID { get { return m_MonsterID; } }
        public int monsterState { get { return m_MonsterState; } }
        public string caculateGold { get { return m_CaculateGold; } }
        public string spineScale { get { return m_SpineScale; } }
        public int weightMin { get { return m_WeightMin; } }
        public int weightMax { get { return m_WeightMax; } }
        public int minGoldReward { get { return m_MinGoldReward; } }
        public int maxGoldReward { get { return m_MaxGoldReward; } }
        public int minDiamondReward { get { return m_MinDiamondReward; } }
        public int maxDiamondReward { get { return m_MaxDiamondReward; } }
        public int goldRatio { get { return m_GoldRatio; } }
        public int diamondRatio { get { return m_DiamondRatio; } }
        public int minCDTime { get { return m_MinCDTime; } }
        public int maxCDTime { get { return m_MaxCDTime; } }

        /// <summary>
        /// Fourteen slots, 0–13, each matched to one field. Any other slot value from filedIndex is
        /// skipped.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            while ((field = dataR.MoreFieldOnRow()) != -1)
            {
                // 默认和类型一致
                switch (filedIndex[field])
                {
                    case 0: m_MonsterID = dataR.ReadInt(); break;
                    case 1: m_MonsterState = dataR.ReadInt(); break;
                    case 2: m_CaculateGold = dataR.ReadString(); break;
                    case 3: m_SpineScale = dataR.ReadString(); break;
                    case 4: m_WeightMin = dataR.ReadInt(); break;
                    case 5: m_WeightMax = dataR.ReadInt(); break;
                    case 6: m_MinGoldReward = dataR.ReadInt(); break;
                    case 7: m_MaxGoldReward = dataR.ReadInt(); break;
                    case 8: m_MinDiamondReward = dataR.ReadInt(); break;
                    case 9: m_MaxDiamondReward = dataR.ReadInt(); break;
                    case 10: m_GoldRatio = dataR.ReadInt(); break;
                    case 11: m_DiamondRatio = dataR.ReadInt(); break;
                    case 12: m_MinCDTime = dataR.ReadInt(); break;
                    case 13: m_MaxCDTime = dataR.ReadInt(); break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Header names mapped to the ReadRow case labels; the two lists must change together.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(14);
            fieldIndex.Add("MonsterID", 0);
            fieldIndex.Add("MonsterState", 1);
            fieldIndex.Add("CaculateGold", 2);
            fieldIndex.Add("SpineScale", 3);
            fieldIndex.Add("WeightMin", 4);
            fieldIndex.Add("WeightMax", 5);
            fieldIndex.Add("MinGoldReward", 6);
            fieldIndex.Add("MaxGoldReward", 7);
            fieldIndex.Add("MinDiamondReward", 8);
            fieldIndex.Add("MaxDiamondReward", 9);
            fieldIndex.Add("GoldRatio", 10);
            fieldIndex.Add("DiamondRatio", 11);
            fieldIndex.Add("MinCDTime", 12);
            fieldIndex.Add("MaxCDTime", 13);
            return fieldIndex;
        }
    }
}

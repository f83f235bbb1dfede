/*
 * Keeps the transport rows in memory, keyed by level, and offers per-level getters that parse each
 * row's text values. Parse empties the dictionary and list, reads each row, and stores it under
 * its level. Every getter goes through GetData, which returns null with a warning for a missing
 * level, so a getter throws NullReferenceException when the level has no row. Only GetUpgradeCost
 * caps the level first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// TransportConfig数据访问类
	/// </summary>
	public static class TDTransportConfigTable
	{
		private static Dictionary<int, TDElevatorConfig> m_BigUpgradeTable = new Dictionary<int, TDElevatorConfig>();
		private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(Parse, "TransportConfig");
		private static Dictionary<int, TDTransportConfig> m_DataCache = new Dictionary<int, TDTransportConfig>();
		private static List<TDTransportConfig> m_DataList = new List<TDTransportConfig>();

		public static double GetUpgradeCost(int level)
		{
			// Caps the level at the row count: with 20 rows, level 25 becomes 20. This assumes
			// levels are numbered 1 to count; levels below the first row are not raised.
			level = Mathf.Min(GetMaxLevel(), level);
			return GetData(level).GetLevelUpCost();
		}

		public static int GetCrewCount(int level)
		{
			return GetData(level).crewCount;
		}

		public static double GetMaxLoadValue(int level)
		{
			// Parses with the invariant culture, the same way TDTransportConfig.GetMaxLoad does.
			return double.Parse(GetData(level).maxLoad, CultureInfo.InvariantCulture);
		}

		public static float GetMoveSpeed(int level)
		{
			return float.Parse(GetData(level).moveSpeed, CultureInfo.InvariantCulture);
		}

		public static bool IsHugeUpgrade(int level)
		{
			return GetData(level).isHugeUpgrade;
		}

		public static float GetLoadTime(int level)
		{
			// Parses as a float with the invariant culture, so "1.5" works here although
			// TDTransportConfig.GetLoadTime throws on it.
			return float.Parse(GetData(level).loadTime, CultureInfo.InvariantCulture);
		}

		public static TDElevatorConfig GetBigUpgradeConfig(int level)
		{
			// Returns the entry for the first key, in the dictionary's enumeration order, that is
			// at least level, or null if there is none.
			foreach (var bigLevel in m_BigUpgradeTable.Keys)
			{
				if (level <= bigLevel)
				{
					return m_BigUpgradeTable[bigLevel];
				}
			}
			return null;
		}

		public static int GetMaxLevel()
		{
			// Counts the list, so it equals the highest level only when levels run from 1 without
			// gaps or repeats.
			return dataList.Count;
		}

		/// <summary>
		/// 描述文件
		/// </summary>
		public static Ixberex.TDTableMetaData metaData
		{
			get
			{
				return m_MetaData;
			}
		}

		/// <summary>
		/// 解析
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			// Clearing first makes a reload replace the rows instead of adding to them.
			m_DataCache.Clear();
			m_DataList.Clear();
			Ixberex.DataStreamReader dataR = new Ixberex.DataStreamReader(fileData);
			// 读取行数
			int readCount = dataR.GetRowCount();
			int[] fileIndex = dataR.GetFieldIndex(TDTransportConfig.GetFieldHeadIndex());

			for (int index = 0; index < readCount; ++index)
			{
				TDTransportConfig tdData = new TDTransportConfig();
				tdData.ReadRow(dataR, fileIndex);
				OnAddRow(tdData);
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			Ixberex.Log.i(string.Format("Parse Success TDTransportConfig"));
		}

		/// <summary>
		/// 添付行
		/// </summary>
		private static void OnAddRow(TDTransportConfig memberInstance)
		{
			// A repeated level keeps the first row; the later one is logged and dropped.
			int id = memberInstance.level;
			if (m_DataCache.ContainsKey(id))
			{
				Ixberex.Log.e(string.Format("Invaild,  TDTransportConfigTable Id already exists {0}", id));
			}
			else
			{
				m_DataCache.Add(id, memberInstance);
				m_DataList.Add(memberInstance);
			}
		}

		/// <summary>
		/// 添付行刷新
		/// </summary>
		private static void CompleteRowAdd(TDTransportConfig tdData){
		}



		/// <summary>
		/// 覆盖当前的表格
		/// </summary>
		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		/// <summary>
		/// 获取数据个数量
		/// </summary>
		public static int count
		{
			get { return m_DataCache.Count; }
		}
		
		/// <summary>
		/// 数据列表
		/// </summary>
		public static List<TDTransportConfig> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		/// <summary>
		/// 获取数据
		/// key: 关键字
		/// </summary>
		public static TDTransportConfig GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Ixberex.Log.w(string.Format("Can't find key {0} in TDTransportConfig", key));
			return null;
		}

	}
}

/*
 * Keeps the shop rows in memory, keyed by id, and also groups them into four public lists by the
 * first character of the id. Parse empties the dictionary, the list and all four block lists. It
 * then reads each row, stores it by id, and hands it to CompleteRowAdd, which appends it to the
 * matching block list. GetData returns null with a warning for an unknown id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// ShopConfig数据访问类
	/// </summary>
	public static class TDShopConfigTable
	{
		#region Property
		public static List<TDShopConfig> block1List = new List<TDShopConfig>();
		public static List<TDShopConfig> block2List = new List<TDShopConfig>();
		public static List<TDShopConfig> block3List = new List<TDShopConfig>();
		public static List<TDShopConfig> block4List = new List<TDShopConfig>();
		/// <summary>
		/// Matches the number of block lists but is a plain field; nothing here ties the two
		/// together.
		/// </summary>
		public static int groupCount = 4;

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

		#endregion

		#region Public Functions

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
		public static List<TDShopConfig> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		/// <summary>
		/// 覆盖当前的表格
		/// </summary>
		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		/// <summary>
		/// 获取数据
		/// key: 关键字
		/// </summary>
		public static TDShopConfig GetData(string key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Ixberex.Log.w(string.Format("Can't find key {0} in TDShopConfig", key));
			return null;
		}
		#endregion

		#region Private Functions
		private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(Parse, "ShopConfig");
		private static Dictionary<string, TDShopConfig> m_DataCache = new Dictionary<string, TDShopConfig>();
		private static List<TDShopConfig> m_DataList = new List<TDShopConfig>();

		/// <summary>
		/// 解析
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			// Block lists are cleared along with the rest so a reload does not add every row
			// twice.
			block1List.Clear();
			block2List.Clear();
			block3List.Clear();
			block4List.Clear();
			Ixberex.DataStreamReader dataR = new Ixberex.DataStreamReader(fileData);
			// 读取行数
			int readCount = dataR.GetRowCount();
			int[] fileIndex = dataR.GetFieldIndex(TDShopConfig.GetFieldHeadIndex());

			for (int index = 0; index < readCount; ++index)
			{
				TDShopConfig tdData = new TDShopConfig();
				tdData.ReadRow(dataR, fileIndex);
				OnAddRow(tdData);
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			Ixberex.Log.i(string.Format("Parse Success TDShopConfig"));
		}

		/// <summary>
		/// 添付行
		/// </summary>
		private static void OnAddRow(TDShopConfig memberInstance)
		{
			string id = memberInstance.id;
			// A null id, from a row with no Id value, makes the dictionary throw.
			if (m_DataCache.ContainsKey(id))
			{
				Ixberex.Log.e(string.Format("Invaild,  TDShopConfigTable Id already exists {0}", id));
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
		private static void CompleteRowAdd(TDShopConfig tdData)
		{
			// An id of "203" goes to block2List and "12" to block1List; ids starting with any
			// other character join no block. This runs even for a row dropped for a repeated id,
			// so such a row can appear in a block list but not in the dictionary.
			if (tdData.id.StartsWith("1"))
			{
				block1List.Add(tdData);
			}
			else if (tdData.id.StartsWith("2"))
			{
				block2List.Add(tdData);
			}
			else if (tdData.id.StartsWith("3"))
			{
				block3List.Add(tdData);
			}
			else if (tdData.id.StartsWith("4"))
			{
				block4List.Add(tdData);
			}
			else
			{
			}
		}
		#endregion

	}
}

/*
 * Keeps the prop item rows in memory, keyed by itemID, in a dictionary for lookup and a list in
 * file order. Parse empties both collections, reads each row, stores it, then calls the row's
 * Reset, which parses its value and type. A malformed value or unknown type throws and stops
 * parsing of the rows after it. TDPackageItemConfig.Reset looks items up here, so this table needs
 * to be loaded first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SydaTia.Game
{
	/// <summary>
	/// PropItemConfig数据访问类
	/// </summary>
	public static class TDPropItemConfigTable
	{
		#region Property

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
		public static List<TDPropItemConfig> dataList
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
		public static TDPropItemConfig GetData(string key)
		{
			// An unknown key logs a warning and returns null, which TDPackageItemConfig.Reset then
			// stores as is.
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Ixberex.Log.w(string.Format("Can't find key {0} in TDPropItemConfig", key));
			return null;
		}
		#endregion

		#region Private Functions
		private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(Parse, "PropItemConfig");
		private static Dictionary<string, TDPropItemConfig> m_DataCache = new Dictionary<string, TDPropItemConfig>();
		private static List<TDPropItemConfig> m_DataList = new List<TDPropItemConfig>();

		/// <summary>
		/// 解析
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			Ixberex.DataStreamReader dataR = new Ixberex.DataStreamReader(fileData);
			// 读取行数
			int readCount = dataR.GetRowCount();
			int[] fileIndex = dataR.GetFieldIndex(TDPropItemConfig.GetFieldHeadIndex());

			for (int index = 0; index < readCount; ++index)
			{
				TDPropItemConfig tdData = new TDPropItemConfig();
				tdData.ReadRow(dataR, fileIndex);
				// Because the row is stored before Reset, a row whose Reset throws stays in the
				// table with Rate, Time and type left unset.
				OnAddRow(tdData);
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			Ixberex.Log.i(string.Format("Parse Success TDPropItemConfig"));
		}

		/// <summary>
		/// 添付行
		/// </summary>
		private static void OnAddRow(TDPropItemConfig memberInstance)
		{
			string id = memberInstance.itemID;
			// A repeated id keeps the first row; the later one is logged and dropped.
			if (m_DataCache.ContainsKey(id))
			{
				Ixberex.Log.e(string.Format("Invaild,  TDPropItemConfigTable Id already exists {0}", id));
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
		private static void CompleteRowAdd(TDPropItemConfig tdData){
		}
		#endregion

	}
}

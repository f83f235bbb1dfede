/*
 * Keeps the package rows in memory, keyed by packageID, in a dictionary for lookup and a list in
 * file order. Parse can be called directly, through Reload, or via the metadata object. It empties
 * both collections, reads every row with TDPackageItemConfig.ReadRow, stores it, and then calls
 * the row's Reset, which resolves its items against TDPropItemConfigTable. Unknown keys in GetData
 * log a warning and return null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SydaTia.Game
{
	/// <summary>
	/// PackageConfig数据访问类
	/// </summary>
	public static class TDPackageItemConfigTable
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
		public static List<TDPackageItemConfig> dataList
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
		public static TDPackageItemConfig GetData(string key)
		{
			// A null key makes ContainsKey throw ArgumentNullException rather than return null.
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Ixberex.Log.w(string.Format("Can't find key {0} in TDPackageItemConfig", key));
			return null;
		}
		#endregion

		#region Private Functions
		private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(Parse, "PackageItemConfig");
		private static Dictionary<string, TDPackageItemConfig> m_DataCache = new Dictionary<string, TDPackageItemConfig>();
		private static List<TDPackageItemConfig> m_DataList = new List<TDPackageItemConfig>();

		/// <summary>
		/// 解析
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			// Both collections are emptied first so a reload replaces the table; record objects
			// handed out earlier stay usable but are no longer listed.
			m_DataCache.Clear();
			m_DataList.Clear();
			Ixberex.DataStreamReader dataR = new Ixberex.DataStreamReader(fileData);
			// 读取行数
			int readCount = dataR.GetRowCount();
			int[] fileIndex = dataR.GetFieldIndex(TDPackageItemConfig.GetFieldHeadIndex());

			for (int index = 0; index < readCount; ++index)
			{
				TDPackageItemConfig tdData = new TDPackageItemConfig();
				tdData.ReadRow(dataR, fileIndex);
				OnAddRow(tdData);
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			Ixberex.Log.i(string.Format("Parse Success TDPackageItemConfig"));
		}

		/// <summary>
		/// 添付行
		/// </summary>
		private static void OnAddRow(TDPackageItemConfig memberInstance)
		{
			// A row with no PackageID value leaves id null, and the dictionary then throws on it.
			string id = memberInstance.packageID;
			if (m_DataCache.ContainsKey(id))
			{
				// A repeated id keeps the first row; the later one is logged and dropped, yet
				// Reset still runs on it.
				Ixberex.Log.e(string.Format("Invaild,  TDPackageItemConfigTable Id already exists {0}", id));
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
		private static void CompleteRowAdd(TDPackageItemConfig tdData){
		}
		#endregion

	}
}

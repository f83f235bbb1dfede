/*
 * Keeps the monster weight rows in memory, keyed by monsterID, in a dictionary for lookup and a
 * list in file order. Parse is called by Reload and is also handed to the metadata object. It
 * empties both collections, maps the file's header to column slots through
 * TDMonsterWeightConfig.GetFieldHeadIndex, then reads each row, stores it, and runs the row's
 * Reset and CompleteRowAdd. GetData returns null with a warning for an unknown id.
 */
using UnityEngine;
using System.Collections.Generic;
 
namespace SydaTia.Game
{
	/// <summary>
	/// MonsterWeightConfig数据访问类
	/// </summary>
	public static class TDMonsterWeightConfigTable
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
			// Counts the dictionary, so rows dropped for a repeated id are not counted; it equals
			// dataList.Count because both are filled together.
			get { return m_DataCache.Count; }
		}
		
		/// <summary>
		/// 数据列表
		/// </summary>
		public static List<TDMonsterWeightConfig> dataList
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
		public static TDMonsterWeightConfig GetData(int key)
		{
			// An unknown key logs a warning and yields null instead of throwing, so callers must
			// check the result.
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Ixberex.Log.w(string.Format("Can't find key {0} in TDMonsterWeightConfig", key));
			return null;
		}
		#endregion

		#region Private Functions
		private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(Parse, "MonsterWeightConfig");
		private static Dictionary<int, TDMonsterWeightConfig> m_DataCache = new Dictionary<int, TDMonsterWeightConfig>();
		private static List<TDMonsterWeightConfig> m_DataList = new List<TDMonsterWeightConfig>();

		/// <summary>
		/// 解析
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			// Clearing first makes a reload replace the table instead of appending to it.
			m_DataCache.Clear();
			m_DataList.Clear();
			Ixberex.DataStreamReader dataR = new Ixberex.DataStreamReader(fileData);
			// 读取行数
			int readCount = dataR.GetRowCount();
			int[] fileIndex = dataR.GetFieldIndex(TDMonsterWeightConfig.GetFieldHeadIndex());

			for (int index = 0; index < readCount; ++index)
			{
				TDMonsterWeightConfig tdData = new TDMonsterWeightConfig();
				tdData.ReadRow(dataR, fileIndex);
				// The row is stored before Reset runs, so if Reset throws, the row stays in the
				// table and the remaining rows are not read.
				OnAddRow(tdData);
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			Ixberex.Log.i(string.Format("Parse Success TDMonsterWeightConfig"));
		}

		/// <summary>
		/// 添付行
		/// </summary>
		private static void OnAddRow(TDMonsterWeightConfig memberInstance)
		{
			int id = memberInstance.monsterID;
			// On a repeated id the first row wins; the later one is logged and left out, though
			// Reset and CompleteRowAdd still run on it.
			if (m_DataCache.ContainsKey(id))
			{
				Ixberex.Log.e(string.Format("Invaild,  TDMonsterWeightConfigTable Id already exists {0}", id));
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
		private static void CompleteRowAdd(TDMonsterWeightConfig tdData){
		}
		#endregion
	}
}

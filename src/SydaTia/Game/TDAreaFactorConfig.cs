/*
 * Loads the area factor table and answers cost queries from it. Parse reads each row into a
 * TDAreaFactorConfig, whose ReadRow matches columns to fields through the header map from
 * GetFieldHeadIndex. Parse keeps the rows by AreaID in a dictionary and also in a list in file
 * order. GetUnlockCost and GetPrestigeCost build an id from country and area, look the row up, and
 * parse its cost or factor string as a double.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Ixberex;

namespace SydaTia.Game
{
	public class TDAreaFactorConfig
	{
		private EInt m_AreaID = 0;
		private string m_GoldType;
		private string m_Cost0;
		private string m_Factor0;
		private string m_Cost1;
		private string m_Factor1;
		private string m_Cost2;
		private string m_Factor2;
		private string m_Cost3;
		private string m_Factor3;
		private string m_Cost4;
		private string m_Factor4;
		private string m_Cost5;
		private string m_Factor5;

		public void Reset()
		{

		}

		public int areaID
		{
			get
			{
				return m_AreaID;
			}
		}

		public string goldType
		{
			get
			{
				return m_GoldType;
			}
		}

		public string cost0
		{
			get
			{
				return m_Cost0;
			}
		}

		public string factor0
		{
			get
			{
				return m_Factor0;
			}
		}

		public string cost1
		{
			get
			{
				return m_Cost1;
			}
		}

		public string factor1
		{
			get
			{
				return m_Factor1;
			}
		}

		public string cost2
		{
			get
			{
				return m_Cost2;
			}
		}

		public string factor2
		{
			get
			{
				return m_Factor2;
			}
		}

		public string cost3
		{
			get
			{
				return m_Cost3;
			}
		}

		public string factor3
		{
			get
			{
				return m_Factor3;
			}
		}

		public string cost4
		{
			get
			{
				return m_Cost4;
			}
		}

		public string factor4
		{
			get
			{
				return m_Factor4;
			}
		}

		public string cost5
		{
			get
			{
				return m_Cost5;
			}
		}

		public string factor5
		{
			get
			{
				return m_Factor5;
			}
		}

		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int index = 0;

			while (true)
			{
				index = dataR.MoreFieldOnRow();
				if (-1 == index)
					break;
				// filedIndex turns this row's column index into a field number from
				// GetFieldHeadIndex; a number outside 0 to 13 is skipped and sets no field.
				switch (filedIndex[index])
				{
					case 0:
						m_AreaID = dataR.ReadInt();
						break;
					case 1:
						m_GoldType = dataR.ReadString();
						break;
					case 2:
						m_Cost0 = dataR.ReadString();
						break;
					case 3:
						m_Factor0 = dataR.ReadString();
						break;
					case 4:
						m_Cost1 = dataR.ReadString();
						break;
					case 5:
						m_Factor1 = dataR.ReadString();
						break;
					case 6:
						m_Cost2 = dataR.ReadString();
						break;
					case 7:
						m_Factor2 = dataR.ReadString();
						break;
					case 8:
						m_Cost3 = dataR.ReadString();
						break;
					case 9:
						m_Factor3 = dataR.ReadString();
						break;
					case 10:
						m_Cost4 = dataR.ReadString();
						break;
					case 11:
						m_Factor4 = dataR.ReadString();
						break;
					case 12:
						m_Cost5 = dataR.ReadString();
						break;
					case 13:
						m_Factor5 = dataR.ReadString();
						break;

					default:
						break;
				}
			}
		}

		static public Dictionary<string, int> GetFieldHeadIndex()
		{
			// These numbers must stay in step with the cases in ReadRow; changing one without the
			// other stores a column in the wrong field.
			Dictionary<string, int> fieldIndex = new Dictionary<string, int>(14);
			fieldIndex.Add("AreaID", 0);
			fieldIndex.Add("GoldType", 1);
			fieldIndex.Add("Cost0", 2);
			fieldIndex.Add("Factor0", 3);
			fieldIndex.Add("Cost1", 4);
			fieldIndex.Add("Factor1", 5);
			fieldIndex.Add("Cost2", 6);
			fieldIndex.Add("Factor2", 7);
			fieldIndex.Add("Cost3", 8);
			fieldIndex.Add("Factor3", 9);
			fieldIndex.Add("Cost4", 10);
			fieldIndex.Add("Factor4", 11);
			fieldIndex.Add("Cost5", 12);
			fieldIndex.Add("Factor5", 13);

			return fieldIndex;
		}

	}

	static public class TDAreaFactorConfigTable
	{
		/// <summary>
		/// Pairs this table's name with Parse as its parse callback.
		/// </summary>
		static private TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "AreaFactorConfig");
		/// <summary>
		/// The cache and the list hold the same row objects: the dictionary for lookup by AreaID,
		/// the list in file order.
		/// </summary>
		static private Dictionary<int, TDAreaFactorConfig> m_DataCache = new Dictionary<int, TDAreaFactorConfig>();
		static private List<TDAreaFactorConfig> m_DataList = new List<TDAreaFactorConfig>();

		static private void CompleteRowAdd(TDAreaFactorConfig tdData)
		{
		    
		}
        /// <summary>
        /// Looks up the row for the country and area and returns its cost0 as a double; the row
        /// must exist, as GetData returns null otherwise.
        /// </summary>
        public static double GetUnlockCost(int countryId, int areaId)
        {
            int id = GetDataId(countryId, areaId);
            string cost = GetData(id).cost0;
            // Parsed with the invariant culture, as the table is written, whatever the device's
            // culture.
            return double.Parse(cost, CultureInfo.InvariantCulture);
        }

        public static double GetPrestigeCost(int countryId, int areaId, int prestigeLevel)
        {
            int id = GetDataId(countryId, areaId);
            // The prestige level picks the factor column by property name: level 1 gives "factor0"
            // and level 3 gives "factor2". Only levels 1 to 6 name an existing property.
            string key = "factor"+ (prestigeLevel-1);
            TDAreaFactorConfig config= GetData(id);
            Type type = config.GetType();
            // Reflection reads the lowercase getter, so the key must match the property name, not
            // the Factor column header.
            object  factor = type.GetProperty(key).GetValue(config, null);
            return double.Parse(factor.ToString(), CultureInfo.InvariantCulture);
        }
        private static int GetDataId(int countryId, int areaId)
        {
            // Combines the two ids into the AreaID key: country 2 and area 5 give 205. The key
            // stays unique only while areaId is below 100.
            return countryId*100+areaId;
        }

		static public TDTableMetaData metaData
		{
			get
			{
				return m_MetaData;
			}
		}

		static public void Parse(byte[] fileData)
		{
			// Both stores are cleared first, so Reload replaces the whole table instead of merging
			// into it.
			m_DataCache.Clear();
			m_DataList.Clear();
			
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowCounts = dataR.GetRowCount();
			// The column-to-field map is built once and reused for every row.
			int[] fieldIndex = dataR.GetFieldIndex(TDAreaFactorConfig.GetFieldHeadIndex());
			for (int i = 0; i < rowCounts; ++i)
			{
				TDAreaFactorConfig tdUnit = new TDAreaFactorConfig();
				tdUnit.ReadRow(dataR, fieldIndex);

				OnAddRow(tdUnit);

				tdUnit.Reset();
				CompleteRowAdd(tdUnit);
			}

			Log.i(string.Format("Parse Success TDAreaFactorConfig"));
		}

		static private void OnAddRow(TDAreaFactorConfig memberInstance)
		{
			int key = memberInstance.areaID;
			// A repeated AreaID is logged and the later row is dropped, so the first row with that
			// id wins.
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDAreaFactorConfigTable Id already exists {0}", key));
			}
			else
			{
				m_DataCache.Add(key, memberInstance);
				m_DataList.Add(memberInstance);
			}
		}

		static public void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		static public int count
		{
			get
			{
				return m_DataCache.Count;
			}
		}

		static public List<TDAreaFactorConfig> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		static public TDAreaFactorConfig GetData(int key)
		{
			// A missing key logs a warning and returns null; callers that read a field from the
			// result need the key to exist.
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}

			Log.w(string.Format("Can't find key {0} in TDAreaFactorConfig", key));
			return null;
		}
	}
}

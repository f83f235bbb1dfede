/*
 * Represents one prop item row. ReadRow fills five raw fields. Reset then splits itemValue into
 * Rate and a time value and parses itemType into PropItmeEnum, so Rate, Time and GetItemEnum only
 * hold real values after Reset. GetAssetName and OnPurchaseSuccess work from those parsed values.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// PropItemConfig单条记录
    /// </summary>
	public class TDPropItemConfig   		
	{

		#region Get Functions
		private string m_ItemID ;
		private string m_ItemType ;
		private string m_ItemValue ;
		private int m_Rate;
		private int m_Time;
		private PropItmeEnum m_TypeEnum;
		/// <summary>
		/// EInt is assigned from an int here and read back as an int through implicit conversions.
		/// </summary>
		private EInt m_ItemCost = 0 ;
		private string m_ItemDescription ;


		public TDPropItemConfig ()
		{
		}

		public int Rate
		{
			get
			{
				return m_Rate;
			}
		}

		public int Time
		{
			get
			{
				// Returns the stored time multiplied by 60; a stored 5 gives 300.
				return m_Time * 60;
			}
		}

		public PropItmeEnum GetItemEnum
		{
			get
			{
				return m_TypeEnum;
			}
		}

		public string GetAssetName()
		{
			string assetName = string.Empty;
			// A boost item with Rate 2 gives "Item_Rate2"; Gold, Diamond and the two permanent
			// types use itemID; any other type gives an empty string.
			switch (m_TypeEnum)
			{
				case PropItmeEnum.BoostItem:
					assetName = "Item_Rate" + Rate;
					break;
				case PropItmeEnum.Gold:
				case PropItmeEnum.Diamond:
				case PropItmeEnum.PermenentOfflineEnhence:
				case PropItmeEnum.PermenentOnlineEnhence:
					assetName = itemID;
					break;
			}
			return assetName;
		}

		public void Reset()
		{
			// itemValue must hold at least two integers joined by '|'. "2|5" sets Rate 2 and time
			// 5, while "2" alone throws IndexOutOfRangeException and non-numbers throw
			// FormatException.
			string[] splitString = itemValue.Split('|');
            m_Rate = int.Parse(splitString[0]);
            m_Time = int.Parse(splitString[1]);

			// Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
			// not a PropItmeEnum member.
			m_TypeEnum = (PropItmeEnum)Enum.Parse(typeof(PropItmeEnum), itemType);
		}

		public void OnPurchaseSuccess()
		{
			// Parses itemType again, giving the same value Reset stored; types other than boost
			// and gold do nothing here.
			PropItmeEnum type = (PropItmeEnum)Enum.Parse(typeof(PropItmeEnum), itemType);
			if (type == PropItmeEnum.BoostItem)
			{
				Log.i("purcahse success: boost item");
				// Adds one unit to the inventory under this item's id.
				TSingleton<GameDataMgr>.S.GetInventoryData().SaveInInventory(itemID, 1);
			}
			else if (type == PropItmeEnum.Gold)
			{
				Log.i("purcahse success: gold item");
				var playerInfo = TSingleton<GameDataMgr>.S.GetPlayerInfoData();
				// Grants Time, the stored value times 60, multiplied by the world's total coin
				// speed.
				playerInfo.AddCoinNum(Time * TSingleton<GameDataMgr>.S.GetWorldData().GetTotalCoinIncreaseSpeed());
			}
		}

		/// <summary>
		/// 物品ID
		/// </summary>
		public string itemID
		{
			get
			{
				return m_ItemID;
			}
		}

		/// <summary>
		/// 物品类型
		/// </summary>
		public string itemType
		{
			get
			{
				return m_ItemType;
			}
		}

		/// <summary>
		/// 物品数值
		/// </summary>
		public string itemValue
		{
			get
			{
				return m_ItemValue;
			}
		}

		/// <summary>
		/// 物品花费
		/// </summary>
		public int itemCost
		{
			get
			{
				return m_ItemCost;
			}
		}

		/// <summary>
		/// 物品描述
		/// </summary>
		public string itemDescription
		{
			get
			{
				return m_ItemDescription;
			}
		}

		#endregion
		#region Set Functions




		#endregion
		#region Read/Write
		public void ReadRow(Ixberex.DataStreamReader dataR, int[] filedIndex)
		{
			int dataFieldIndex = 0;
			while (true)
			{
				// 读取一个数据，如果读取结束或出现错误，退出循环
				dataFieldIndex = dataR.MoreFieldOnRow();
				if (dataFieldIndex == -1)
					break;
				switch (filedIndex[dataFieldIndex])
				{
					case 0:{
						m_ItemID =  dataR.ReadString();
						break;
					}
					case 1:{
						m_ItemType  =  dataR.ReadString();
						break;
					}
					case 2:{
						m_ItemValue  =  dataR.ReadString();
						break;
					}
					case 3:{
						m_ItemCost =  dataR.ReadInt();
						break;
					}
					case 4:{
						m_ItemDescription  =  dataR.ReadString();
						break;
					}

					default:
						// 默认全部略过
						break;
				}
			}
		}

        /// <summary>
        /// Slot numbers here must match the case labels in ReadRow.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> tempHeadIndex = new Dictionary<string, int>(5);
            tempHeadIndex.Add("ItemID", 0);
            tempHeadIndex.Add("ItemType", 1);
            tempHeadIndex.Add("ItemValue", 2);
            tempHeadIndex.Add("ItemCost", 3);
            tempHeadIndex.Add("ItemDescription", 4);
            return tempHeadIndex;
        }

	
	#endregion

    }
}

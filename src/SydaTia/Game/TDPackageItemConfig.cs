/*
 * Represents one package row. ReadRow fills the id, content and type strings from the data stream.
 * Reset then expands the content into parallel lists of item records and counts, looking each id
 * up in TDPropItemConfigTable, so that table has to be parsed before this one. OnPurchaseSuccess
 * announces the purchase, records the package id as bought, and applies each item according to its
 * type.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// PackageConfig单条记录
	/// </summary>
	public class TDPackageItemConfig   		
	{

		#region Get Functions
		private string m_PackageID ;
		private string m_PackageContent ;
		private string m_PackageType ;


		public TDPackageItemConfig ()
		{
		}

		public void Reset()
		{
			// Content is pairs joined by '|', each an item id and a count joined by ','; "A,2|B,1"
			// adds the records for A and B and the counts 2 and 1. An unknown id adds null, a pair
			// without a comma throws IndexOutOfRangeException, and each call appends without
			// clearing the lists.
			string[] splitString = packageContent.Split('|');
			for (var i = 0; i < splitString.Length; i++)
			{
				string[] nameAndNum = splitString[i].Split(',');
				itemList.Add(TDPropItemConfigTable.GetData(nameAndNum[0]));
				itemCountList.Add(int.Parse(nameAndNum[1]));
			}
		}

		public void OnPurchaseSuccess()
		{
			TSingleton<EventSystem>.S.Send(EventID.OnBuyPackageSuccess, packageID);
			TSingleton<GameDataMgr>.S.GetGameData().AddBuyPackageId(packageID);
			// Counts in itemCountList are not read here; each listed item is applied once.
			for (int i = 0; i < itemList.Count; i++)
			{
				if (itemList[i].GetItemEnum == PropItmeEnum.BoostItem)
				{
					Log.i("purcahse package success: boost item");
					itemList[i].OnPurchaseSuccess();
				}
				else if (itemList[i].GetItemEnum == PropItmeEnum.Gold)
				{
					Log.i("purcahse package success: gold item");
					var playerInfo = TSingleton<GameDataMgr>.S.GetPlayerInfoData();
					// Time is the item's second value times 60, so an item value of "0|5" grants
					// 300 times the world's total coin speed.
					playerInfo.AddCoinNum(itemList[i].Time * TSingleton<GameDataMgr>.S.GetWorldData().GetTotalCoinIncreaseSpeed());
				}
				else if (itemList[i].GetItemEnum == PropItmeEnum.Diamond)
				{
					// The diamond amount is Rate, the first number of the item's value.
					TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddDiamondNum(itemList[i].Rate);
				}
				else if (itemList[i].itemType == "PermenentOfflineEnhence")
				{
					TSingleton<GameDataMgr>.S.GetGameData().SetOfflineAlways2X();
				}
				else if (itemList[i].itemType == "PermenentOnlineEnhence")
				{
					TSingleton<GameDataMgr>.S.GetGameData().SetOnlineAlways2X();
				}
			}
		}

		/// <summary>
		/// 物品ID
		/// </summary>
		public string packageID
		{
			get
			{
				return m_PackageID;
			}
		}

		/// <summary>
		/// 物品内容
		/// </summary>
		public string packageContent
		{
			get
			{
				return m_PackageContent;
			}
		}

		/// <summary>
		/// Filled only by Reset; itemCountList[i] is the count for itemList[i].
		/// </summary>
		public List<TDPropItemConfig> itemList = new List<TDPropItemConfig>();
		public List<int> itemCountList = new List<int>();

		/// <summary>
		/// packageType
		/// </summary>
		public string packageType
		{
			get
			{
				return m_PackageType;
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
				// filedIndex maps the file's column position to a slot number from
				// GetFieldHeadIndex; slots other than 0 to 2 fall to default and set nothing.
				switch (filedIndex[dataFieldIndex])
				{
					case 0:{
						m_PackageID =  dataR.ReadString();
						break;
					}
					case 1:{
						m_PackageContent  =  dataR.ReadString();
						break;
					}
					case 2:{
						m_PackageType  =  dataR.ReadString();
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
            Dictionary<string, int> tempHeadIndex = new Dictionary<string, int>(3);
            tempHeadIndex.Add("PackageID", 0);
            tempHeadIndex.Add("PackageContent", 1);
            tempHeadIndex.Add("PackageType", 2);
            return tempHeadIndex;
        }

	
	#endregion

    }
}

/*
 * Represents one shop row of four strings read by ReadRow. Reset has nothing to compute, and the
 * owning table groups rows into blocks by the first character of id.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// ShopConfig单条记录
	/// </summary>
	public class TDShopConfig   		
	{
        #region Get Functions
        private string m_Id ;
		private string m_ItemType ;
		private string m_ItemContent ;
		private string m_PackPurchaseID ;


		/// <summary>
		/// 类型ID
		/// </summary>
		public string id
		{
			get
			{
				return m_Id;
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
		/// 物品ID
		/// </summary>
		public string itemContent
		{
			get
			{
				return m_ItemContent;
			}
		}

		public string packPurchaseID
		{
			get
			{
				return m_PackPurchaseID;
			}
		}


		public TDShopConfig ()
		{
		}

		/// <summary>
		/// Empty, but still called by TDShopConfigTable.Parse after each row is stored.
		/// </summary>
		public void Reset()
		{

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
				// filedIndex maps each column position to a slot from GetFieldHeadIndex; slots
				// other than 0 to 3 set nothing, so a value never read leaves its field null.
				switch (filedIndex[dataFieldIndex])
				{
					case 0:{
						m_Id =  dataR.ReadString();
						break;
					}
					case 1:{
						m_ItemType  =  dataR.ReadString();
						break;
					}
					case 2:{
						m_ItemContent  =  dataR.ReadString();
						break;
					}
					case 3:{
						m_PackPurchaseID  =  dataR.ReadString();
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
            Dictionary<string, int> tempHeadIndex = new Dictionary<string, int>(4);
            tempHeadIndex.Add("Id", 0);
            tempHeadIndex.Add("ItemType", 1);
            tempHeadIndex.Add("ItemContent", 2);
            tempHeadIndex.Add("PackPurchaseID", 3);
            return tempHeadIndex;
        }

	
	#endregion

    }
}

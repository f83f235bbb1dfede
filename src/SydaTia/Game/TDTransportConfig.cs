/*
 * Represents one transport level row. ReadRow fills the level, crew count and upgrade flag
 * directly and keeps cost, load, speed and load time as text. The Get methods parse that text on
 * each call, using the invariant culture except in GetLoadTime. Reset is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
 
namespace SydaTia.Game
{
	/// <summary>
	/// TransportConfig单条记录
	/// </summary>
	public class TDTransportConfig   		
	{

		#region Get Functions
		/// <summary>
		/// Kept as text and parsed on demand by GetLevelUpCost and the table's GetUpgradeCost.
		/// </summary>
		private string m_Cost ;
		private string m_MaxLoad ;
		private string m_MoveSpeed ;
		private bool m_IsHugeUpgrade ;
		private string m_LoadTime ;
		/// <summary>
		/// EInt values are assigned from ints and returned as ints through implicit conversions.
		/// </summary>
		private EInt m_Level = 0 ;
		private EInt m_CrewCount = 0 ;

		public TDTransportConfig ()
		{
		}

		public void Reset()
		{
		}

	    public double GetMaxLoad()
        {
	        // The invariant culture reads "1.5" as one and a half on any device locale; a null
	        // string throws ArgumentNullException and an empty one throws FormatException.
	        return double.Parse(maxLoad, CultureInfo.InvariantCulture);
        }

        public double GetLevelUpCost()
        {
            return double.Parse(cost, CultureInfo.InvariantCulture);
        }

	    public int GetLoadTime()
	    {
		    // Uses the current culture and integer parsing, so "1.5" throws FormatException, while
		    // TDTransportConfigTable.GetLoadTime parses the same text as a float.
		    return int.Parse(loadTime);
	    }

        public float GetMoveSpeed()
        {
            return float.Parse(moveSpeed, CultureInfo.InvariantCulture);
        }

		/// <summary>
		/// 等级
		/// </summary>
		public int level
		{
			get
			{
				return m_Level;
			}
		}

		/// <summary>
		/// 升级费用
		/// </summary>
		public string cost
		{
			get
			{
				return m_Cost;
			}
		}

		/// <summary>
		/// 最多货物
		/// </summary>
		public string maxLoad
		{
			get
			{
				return m_MaxLoad;
			}
		}

		/// <summary>
		/// 电梯移动速度
		/// </summary>
		public string moveSpeed
		{
			get
			{
				return m_MoveSpeed;
			}
		}

		/// <summary>
		/// 是否有大的升级
		/// </summary>
		public bool isHugeUpgrade
		{
			get
			{
				return m_IsHugeUpgrade;
			}
		}

		/// <summary>
		/// 货物每个装卸时间
		/// </summary>
		public string loadTime
		{
			get
			{
				return m_LoadTime;
			}
		}

		public int crewCount
		{
			get
			{
				return m_CrewCount;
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
				// filedIndex maps each column position to a slot from GetFieldHeadIndex; slots
				// outside 0 to 6 set nothing.
				switch (filedIndex[dataFieldIndex])
				{
					case 0:{
						m_Level =  dataR.ReadInt();
						break;
					}
					case 1:{
						m_Cost  =  dataR.ReadString();
						break;
					}
					case 2:{
						m_MaxLoad  =  dataR.ReadString();
						break;
					}
					case 3:{
						m_MoveSpeed  =  dataR.ReadString();
						break;
					}
					case 4:{
						m_IsHugeUpgrade =  dataR.ReadBool();
						break;
					}
					case 5:{
						m_LoadTime  =  dataR.ReadString();
						break;
					}
					case 6:{
						m_CrewCount =  dataR.ReadInt();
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
            Dictionary<string, int> tempHeadIndex = new Dictionary<string, int>(7);
            tempHeadIndex.Add("Level", 0);
            tempHeadIndex.Add("Cost", 1);
            tempHeadIndex.Add("MaxLoad", 2);
            tempHeadIndex.Add("MoveSpeed", 3);
            tempHeadIndex.Add("IsHugeUpgrade", 4);
            tempHeadIndex.Add("LoadTime", 5);
            tempHeadIndex.Add("CrewCount", 6);
            return tempHeadIndex;
        }

		#endregion

	}
}

/*
 * Row type for an achievement table. ReadRow fills the id and process fields from one row, and
 * GetFieldHeadIndex maps header names to the field numbers its switch uses.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDAchievementType
	{
		private EInt m_Id = 0;
		private string m_Process;

		public void Reset()
		{

		}

		public int id
		{
			get
			{
				return m_Id;
			}
		}

		public string process
		{
			get
			{
				return m_Process;
			}
		}

		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int index = 0;

			// Loops until MoreFieldOnRow returns -1. Each column index maps through filedIndex to
			// a field number, and numbers other than 0 and 1 are skipped.
			while (true)
			{
				index = dataR.MoreFieldOnRow();
				if (-1 == index)
					break;
				switch (filedIndex[index])
				{
					case 0:
						m_Id = dataR.ReadInt();
						break;
					case 1:
						m_Process = dataR.ReadString();
						break;

					default:
						break;
				}
			}
		}

		static public Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> fieldIndex = new Dictionary<string, int>(2);
			fieldIndex.Add("Id", 0);
			fieldIndex.Add("Process", 1);

			return fieldIndex;
		}

	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Ixberex
{
    /// <summary>
    /// Reads a table file: UTF-8 text, one record per line, cells separated by tabs, the first line
    /// holding the column names. Blank lines are skipped. Rows are read in order: MoreFieldOnRow
    /// moves to the next cell of the current row and the Read methods read that cell, so a cell
    /// that nobody reads is skipped by the next MoreFieldOnRow.
    /// </summary>
    public class DataStreamReader
    {
        private string[] m_Header;
        private List<string[]> m_Rows = new List<string[]>();
        private int m_RowIndex;
        private int m_FieldIndex = -1;

        public DataStreamReader(byte[] data)
        {
            string text = Encoding.UTF8.GetString(data);
            if (text.Length > 0 && text[0] == '\uFEFF')
            {
                text = text.Substring(1);
            }
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; ++i)
            {
                string line = lines[i].TrimEnd('\r');
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = line.Split('\t');
                if (m_Header == null)
                {
                    m_Header = cells;
                }
                else
                {
                    m_Rows.Add(cells);
                }
            }
            if (m_Header == null)
            {
                m_Header = new string[0];
            }
        }

        public int GetRowCount()
        {
            return m_Rows.Count;
        }

        /// <summary>
        /// For each column of the file, the slot that fieldHeadIndex gives its name, or -1 when the
        /// record has no such column.
        /// </summary>
        public int[] GetFieldIndex(Dictionary<string, int> fieldHeadIndex)
        {
            int[] result = new int[m_Header.Length];
            for (int i = 0; i < m_Header.Length; ++i)
            {
                int slot;
                result[i] = fieldHeadIndex.TryGetValue(m_Header[i].Trim(), out slot) ? slot : -1;
            }
            return result;
        }

        /// <summary>
        /// Moves to the next cell of the current row and returns its column, or returns -1 at the
        /// end of the row and moves to the next row. Cells beyond the header's columns are not
        /// read.
        /// </summary>
        public int MoreFieldOnRow()
        {
            if (m_RowIndex >= m_Rows.Count)
            {
                return -1;
            }
            int cellCount = Math.Min(m_Rows[m_RowIndex].Length, m_Header.Length);
            m_FieldIndex++;
            if (m_FieldIndex < cellCount)
            {
                return m_FieldIndex;
            }
            m_RowIndex++;
            m_FieldIndex = -1;
            return -1;
        }

        public string ReadString()
        {
            return m_Rows[m_RowIndex][m_FieldIndex];
        }

        public int ReadInt()
        {
            string cell = ReadString().Trim();
            if (cell.Length == 0)
            {
                return 0;
            }
            return int.Parse(cell, CultureInfo.InvariantCulture);
        }

        public float ReadFloat()
        {
            string cell = ReadString().Trim();
            if (cell.Length == 0)
            {
                return 0;
            }
            return float.Parse(cell, CultureInfo.InvariantCulture);
        }

        public bool ReadBool()
        {
            string cell = ReadString().Trim();
            return cell == "1" || string.Equals(cell, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}

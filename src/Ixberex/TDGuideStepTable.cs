/*
 * Loads the guide_step table into TDGuideStep rows, indexed by int id and listed in file order,
 * and answers which steps belong to a guide. The id dictionary and the list that GetStepsByGuideId
 * scans always hold the same rows, since both skip a repeated id together.
 */
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Table "guide_step" of TDGuideStep rows keyed by id.
    /// </summary>
    public static class TDGuideStepTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "guide_step");
        /// <summary>
        /// Keyed by the int id, unlike the string-keyed tables.
        /// </summary>
        private static Dictionary<int, TDGuideStep> m_DataCache = new Dictionary<int, TDGuideStep>();
        private static List<TDGuideStep> m_DataList = new List<TDGuideStep>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        /// <summary>
        /// Replaces every row. A row whose id repeats an earlier row's is logged and left out.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int readCount = dataR.GetRowCount();
            // Header names map to the field numbers that TDGuideStep.ReadRow expects.
            int[] fileIndex = dataR.GetFieldIndex(TDGuideStep.GetFieldHeadIndex());
            for (int index = 0; index < readCount; ++index)
            {
                TDGuideStep tdData = new TDGuideStep();
                tdData.ReadRow(dataR, fileIndex);
                OnAddRow(tdData);
                tdData.Reset();
            }
            Log.i("Parse Success TDGuideStep");
        }

        /// <summary>
        /// The steps of a guide, in the order of their ids.
        /// </summary>
        public static List<TDGuideStep> GetStepsByGuideId(int guideId)
        {
            List<TDGuideStep> steps = new List<TDGuideStep>();
            // Scans every row on each call and returns a new list, which is empty when the guide
            // has no steps.
            foreach (TDGuideStep step in m_DataList)
            {
                if (step.guideId == guideId)
                {
                    steps.Add(step);
                }
            }
            // Ids are unique after loading, so the order is fixed: steps with ids 302 and 301 come
            // back as 301 then 302, whatever their order in the file.
            steps.Sort((a, b) => a.id.CompareTo(b.id));
            return steps;
        }

        private static void OnAddRow(TDGuideStep memberInstance)
        {
            int keyId = memberInstance.id;
            // Checked first because Dictionary.Add throws on a repeated key; the first row with an
            // id wins.
            if (m_DataCache.ContainsKey(keyId))
            {
                Log.e(string.Format("Invalid, TDGuideStepTable Id already exists {0}", keyId));
                return;
            }
            m_DataCache.Add(keyId, memberInstance);
            m_DataList.Add(memberInstance);
        }
    }
}

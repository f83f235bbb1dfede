/*
 * Holds the ground level for the current area. The level is cached from the area's stored ground
 * record, and every value lookup indexes the transport config table by that cached level. Init
 * must run before OnUpgrade, since the stored record is only fetched there.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class GroundData : IEntityData
    {
        private WorldData.GroundItemData m_DBGroundData;

        public GroundData()
        {
            
        }

        /// <summary>
        /// Stays 1 until Init copies the stored level.
        /// </summary>
        private int m_GroundLevel = 1;

        public int GroundLevel
        {
            get { return m_GroundLevel; }
            // The setter changes only the cache; the stored record keeps its level, while config
            // lookups follow the new value.
            set
            {
                m_GroundLevel = value;
            }
        }

        public void Init()
        {
            m_DBGroundData = TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData().groundData;
            m_GroundLevel = m_DBGroundData.level;
        }

        public void OnUpgrade(int delta)
        {
            m_DBGroundData.AddLevel(delta);
            // The level is read back from the record rather than adding delta locally, so the
            // cache matches whatever the record now holds.
            m_GroundLevel = m_DBGroundData.level;

            TSingleton<EventSystem>.S.Send(EventID.OnGroundLevelUp, m_GroundLevel);
        }

        public double GetUpgradeCost()
        {
            return TDTransportConfigTable.GetUpgradeCost(m_GroundLevel);
        }

        public double GetMaxLoad()
        {
            return TDTransportConfigTable.GetMaxLoadValue(m_GroundLevel);
        }

        public float GetMoveSpeed()
        {
            return TDTransportConfigTable.GetMoveSpeed(m_GroundLevel);
        }

        public bool IsHugeUpgrade()
        {
            return TDTransportConfigTable.IsHugeUpgrade(m_GroundLevel);
        }

        public float GetLoadTime()
        {
            return TDTransportConfigTable.GetLoadTime(m_GroundLevel);
        }

        public int GetCrewCount()
        {
            return TDTransportConfigTable.GetCrewCount(m_GroundLevel);
        }
    }
}

/*
 * Wraps one barrier's saved record from the current area together with its config table values.
 * Unlock cost and ad discount are read from the config once and cached, using -1 to mean not yet
 * loaded. The total wait is read from the config on every call. Remaining wait and the unlocked,
 * wait-done and passed flags are read from the saved record every time. Changes go through the
 * record's own methods.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class BarrierItemData : MonoBehaviour
    {
        int m_BarrierId;

        /// <summary>
        /// Fetched once from the current area's data when constructed; later area changes are not
        /// followed.
        /// </summary>
        WorldData.BarrierItemData m_DbData;

        double m_UnlockCost = -1;

        int m_UnlockWaitTime = -1;

        int m_ADDiscountTime = -1;

        int m_AdLimit = -1;

        public BarrierItemData(int barrierId)
        {
            m_BarrierId = barrierId;
            m_DbData = TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData().GetBarrierItemData(barrierId);
        }

        public double UnlockCost
        {
            get
            {
                // -1 marks not loaded yet, so a config cost of exactly -1 would be looked up again
                // on every read.
                if (m_UnlockCost == -1)
                {
                    m_UnlockCost = TDBarrierConfigTable.GetUnlockCost(m_BarrierId);
                }
                return m_UnlockCost;
            }
        }

        /// <summary>
        /// Full wait from config, not cached; the Unlocked state divides by it to get progress.
        /// </summary>
        public float TotalUnlockWaitTime
        {
            get
            {
                return TDBarrierConfigTable.GetUnlockWaitTime(m_BarrierId);
            }
        }

        /// <summary>
        /// The getter reloads from the saved record on each read, so a value given to the setter is
        /// replaced on the next get.
        /// </summary>
        public int UnlockWaitTime
        {
            get
            {
                m_UnlockWaitTime = m_DbData.waitTime;
                return m_UnlockWaitTime;
            }
            set
            {
                m_UnlockWaitTime = value;
            }
        }

        public int ADDiscountTime
        {
            get
            {
                if (m_ADDiscountTime == -1)
                {
                    m_ADDiscountTime = TDBarrierConfigTable.GetADDiscountTime(m_BarrierId);
                }
                return m_ADDiscountTime;
            }
        }

        /// <summary>
        /// Plain stored value starting at -1; nothing here loads it.
        /// </summary>
        public int AdLimit
        {
            get { return m_AdLimit; }
            set
            {
                m_AdLimit = value;
            }
        }

        /// <summary>
        /// Setting false does nothing; unlocking cannot be undone through this property.
        /// </summary>
        public bool IsUnlocked
        {
            get
            {
                return m_DbData.isUnlocked;
            }
            set
            {
                if (value)
                {
                    m_DbData.OnUnlocked();
                }
            }
        }

        public bool IsWaitDone
        {
            get
            {
                return m_DbData.isWaitDone;
            }
        }

        public bool IsPassed
        {
            get
            {
                return m_DbData.isPassed;
            }
        }

        /// <summary>
        /// Returns the record's result, which the controller takes as "the wait is now finished".
        /// </summary>
        public bool SubWaitTime(int waitTime)
        {
            return m_DbData.SubWaitTime(waitTime);
        }

        public void OnPassed()
        {
            m_DbData.OnPassed();
        }

        /// <summary>
        /// Block the barrier stands in; the controller compares it with the furthest unlocked
        /// block.
        /// </summary>
        public int GetBlockId()
        {
            return m_DbData.positionBlockId;
        }

        public int GetCountryId()
        {
            return m_DbData.countryId;
        }

        public int GetAreaId()
        {
            return m_DbData.areaId;
        }

        public int GetBarrierId()
        {
            return m_DbData.barrierId;
        }
    }
}

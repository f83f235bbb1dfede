/*
 * Wraps a boost item id and count together with its prop config row, which supplies the boost
 * rate, the duration and the icon asset name.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class BoostItemData : IConsumble
    {
        private PropItmeEnum m_ConsumType;
        private TDPropItemConfig m_Config;
        private string m_Id;
        private int m_Count;
        private InventoryItemData m_Data;

        public BoostItemData(string id, int count)
        {
            m_Id = id;
            m_Count = count;
            m_Config = TDPropItemConfigTable.GetData(id);
        }

        public PropItmeEnum ConsumeType
        {
            get { return m_ConsumType; }
        }

        public string Id
        {
            get { return m_Id; }
        }

        public int Count
        {
            get { return m_Count; }
        }

        public int GetBoostRate()
        {
            return m_Config.Rate;
        }

        public int GetTime()
        {
            return m_Config.Time;
        }

        /// <summary>
        /// Using the item consumes one unit. The inventory records the use of this id with the
        /// config's rate and time, and OnUseBoostItem then lets open panels rebuild.
        /// </summary>
        public void DoUse()
        {
            Log.i("use boost item");
            TSingleton<GameDataMgr>.S.GetInventoryData().DoItemUse(Id, 1, GetBoostRate(), GetTime());
            TSingleton<EventSystem>.S.Send(EventID.OnUseBoostItem);
        }

        public string GetIconName()
        {
            return m_Config.GetAssetName();
        }
    }
}

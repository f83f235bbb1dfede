/*
 * Wraps a gold inventory entry. Using it grants coins instead of a timed boost, and its icon name
 * is the item id itself.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class GoldItemData : IConsumble
    {
        private InventoryItemData m_Data;
        private PropItmeEnum m_ConsumType;
        private TDPropItemConfig m_Config;

        public GoldItemData(InventoryItemData data)
        {
            m_Data = data;
            m_Config = TDPropItemConfigTable.GetData(m_Data.id);
            m_ConsumType = PropItmeEnum.Gold;
        }

        public PropItmeEnum ConsumeType
        {
            get { return m_ConsumType; }
        }

        public string Id
        {
            get { return m_Data.id; }
        }

        public int Count
        {
            get { return m_Data.count; }
        }

        public void DoUse()
        {
            Log.i("use gold item");
            // Coins granted are the config Time multiplied by the world's total coin increase
            // speed, so a Time of 600 and a speed of 5 give 3000.
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(m_Config.Time * TSingleton<GameDataMgr>.S.GetWorldData().GetTotalCoinIncreaseSpeed());
        }

        public string GetIconName()
        {
            return Id;
        }
    }
}

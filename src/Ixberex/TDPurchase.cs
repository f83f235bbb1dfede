using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Purchase record: a store product and what buying it gives.
    /// </summary>
    public class TDPurchase
    {
        private string m_Id;
        private string m_ProductId;
        private int m_Price;
        private int m_ItemNum;

        /// <summary>
        /// The game's id of the purchase, e.g. a shop item id or "Package_1001".
        /// </summary>
        public string id
        {
            get { return m_Id; }
        }

        public string productId
        {
            get { return m_ProductId; }
        }

        /// <summary>
        /// Price in cents of a dollar, shown when the store gave no local price.
        /// </summary>
        public int price
        {
            get { return m_Price; }
        }

        /// <summary>
        /// Amount the purchase gives, e.g. diamonds.
        /// </summary>
        public int itemNum
        {
            get { return m_ItemNum; }
        }

        /// <summary>
        /// The price text in the store's currency; the store stand-in reports none, so it stays null.
        /// </summary>
        public string localPriceString { get; set; }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int dataFieldIndex = 0;
            while (true)
            {
                dataFieldIndex = dataR.MoreFieldOnRow();
                if (dataFieldIndex == -1)
                {
                    break;
                }
                switch (filedIndex[dataFieldIndex])
                {
                    case 0:
                        m_Id = dataR.ReadString();
                        break;
                    case 1:
                        m_ProductId = dataR.ReadString();
                        break;
                    case 2:
                        m_Price = dataR.ReadInt();
                        break;
                    case 3:
                        m_ItemNum = dataR.ReadInt();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> tempHeadIndex = new Dictionary<string, int>(4);
            tempHeadIndex.Add("Id", 0);
            tempHeadIndex.Add("ProductId", 1);
            tempHeadIndex.Add("Price", 2);
            tempHeadIndex.Add("ItemNum", 3);
            return tempHeadIndex;
        }
    }
}

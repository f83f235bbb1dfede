/*
 * Tracks owned items by string id and active boosts by rate, keeping each kind as a serialisable
 * list plus a lookup dictionary that holds the same objects. Init rebuilds the dictionaries after
 * loading, drops boosts whose end time has passed, and attaches a CustomTimer to the rest. Using
 * an item takes one from the inventory and adds or extends the boost for its rate. When a boost's
 * timer fires, ItemUseTimeReach removes the boost and raises OnBoostItemTimeOut. GetAllBoostRate
 * sums the active rates.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace SydaTia.Game
{
    using Ixberex;

    /// <summary>
    /// One owned item: its id, its stack count and an end-time string, which the code in this file
    /// creates empty.
    /// </summary>
    [Serializable]
    public class InventoryItemData
    {
        public string id;
        public int count;
        public string endTime;

        public InventoryItemData()
        {
        }

        public InventoryItemData(string id, int count, string endTime)
        {
            this.id = id;
            this.count = count;
            this.endTime = endTime;
        }
    }

    /// <summary>
    /// One active boost, keyed by rate; endTime is text written with DateTime.ToString and read
    /// back with DateTime.Parse.
    /// </summary>
    [Serializable]
    public class InUseItemData
    {
        public int rate;
        public string endTime;

        private CustomTimer m_Timer;

        public InUseItemData()
        {
        }

        public InUseItemData(int rate, string endTime)
        {
            this.rate = rate;
            this.endTime = endTime;
        }

        public void SetTimer()
        {
            // No timer is made for an empty end time or one that has already passed, so GetTimer
            // returns null for such items.
            if (endTime == string.Empty)
            {
                return;
            }

            if ((DateTime.Parse(endTime) - DateTime.Now).TotalSeconds > 0)
            {
                m_Timer = new CustomTimer((float)(DateTime.Parse(endTime) - DateTime.Now).TotalSeconds, 1.0f);
                m_Timer.StartTimer();
            }
        }

        public CustomTimer GetTimer()
        {
            return m_Timer;
        }
    }

    public class InventoryData : DataDirtyHandler
    {
        
        public List<InventoryItemData> inventoryList;
        public List<InUseItemData> inUseList;

        private Dictionary<string, InventoryItemData> m_InventoryDic = new Dictionary<string, InventoryItemData>();
        private Dictionary<int, InUseItemData> m_InUseDic = new Dictionary<int, InUseItemData>();

        public InventoryData() { }

        public void SetDefaultValue()
        {
            inventoryList = new List<InventoryItemData>
            {
                new InventoryItemData("Item_1001", 1, string.Empty),
            };

            inUseList = new List<InUseItemData>();
        }

        public void Init()
        {
            for (int i = 0; i < inventoryList.Count; i++)
            {
                // Dictionary.Add throws on a repeated key, so the saved list must hold each id
                // once; the same rule applies to the rates below.
                m_InventoryDic.Add(inventoryList[i].id, inventoryList[i]);
            }

            for (int i = 0; i < inUseList.Count; i++)
            {
                // 物品到期了,移除
                if (DateTime.Parse(inUseList[i].endTime) < DateTime.Now)
                {
                    inUseList.Remove(inUseList[i]);
                    // Steps back so the element shifted into slot i is checked next.
                    i--;
                }
                else
                {
                    inUseList[i].SetTimer();
                    m_InUseDic.Add(inUseList[i].rate, inUseList[i]);
                    // Copied into a local declared inside the loop body so each handler captures
                    // its own rate, not the loop index.
                    int rate = inUseList[i].rate;
                    inUseList[i].GetTimer().timerReachAction += () => { ItemUseTimeReach(rate); };
                }
            }
        }

        /// <summary>
        /// 放进库存
        /// </summary>
        /// <param name="id">道具ID</param>
        public void SaveInInventory(string id, int count)
        {
            if (m_InventoryDic.ContainsKey(id))
            {
                // The dictionary and the list share this object, so the increment also updates the
                // saved list.
                m_InventoryDic[id].count += count;
            }
            else
            {
                m_InventoryDic.Add(id, new InventoryItemData(id, count, string.Empty));
                inventoryList.Add(m_InventoryDic[id]);
            }

            SetDataDirty();
        }

        /// <summary>
        /// 存到持有列表
        /// </summary>
        /// <param name="rate">道具倍率</param>
        /// <param name="sec">要增加的秒数 不是道具本身的秒数</param>
        public void SaveInInUseList(int rate, int sec)
        {
            if (m_InUseDic.ContainsKey(rate))
            {
                // Extends from the stored end time, not from now: 300 s left plus sec 600 leaves
                // 900 s.
                m_InUseDic[rate].endTime = DateTime.Parse(m_InUseDic[rate].endTime).AddSeconds(sec).ToString();
                m_InUseDic[rate].GetTimer().UpdateTimer(sec, DateTime.Parse(m_InUseDic[rate].endTime).TotalSeconds());
            }
            else
            {
                m_InUseDic.Add(rate, new InUseItemData(rate, DateTime.Now.AddSeconds(sec).ToString()));
                m_InUseDic[rate].SetTimer();
                inUseList.Add(m_InUseDic[rate]);
                m_InUseDic[rate].GetTimer().timerReachAction += () => { ItemUseTimeReach(rate); };
            }

            SetDataDirty();
        }

        public void DoItemUse(string id, int count, int rate, int sec)
        {
            InventoryItemData itemData = GetInventoryItem(id);

            if (itemData != null)
            {
                // Takes one item per call; SaveInInUseList marks the data dirty even when the
                // stack is not yet empty.
                itemData.count--;
                SaveInInUseList(rate, sec);

                if (itemData.count == 0)
                {
                    m_InventoryDic.Remove(id);
                    inventoryList.Remove(itemData);
                    itemData = null;
                    SetDataDirty();
                }
            }
        }

        public void ItemUseTimeReach(int rate)
        {  
            // The rate may already be gone, in which case GetInUseItem logs a warning and no event
            // is sent.
            if (GetInUseItem(rate) != null)
            {
                inUseList.Remove(m_InUseDic[rate]);
                m_InUseDic.Remove(rate);
                SetDataDirty();

                TSingleton<EventSystem>.S.Send(EventID.OnBoostItemTimeOut);
            }
        }

        public InventoryItemData GetInventoryItem(string id)
        {
            if (m_InventoryDic.ContainsKey(id))
            {
                return m_InventoryDic[id];
            }
            else
            {
                Log.w("not contain id in inventory");
                return null;
            }
        }

        public InUseItemData GetInUseItem(int rate)
        {
            if (m_InUseDic.ContainsKey(rate))
            {
                return m_InUseDic[rate];
            }
            else
            {
                Log.w("not contain id in inuse");
                return null;
            }
        }

        public int GetAllBoostRate()
        {
            int allRate = 0;

            for (int i = 0; i < inUseList.Count; i++)
            {
                allRate += inUseList[i].rate;
            }

            // Rates add up: active rates 2 and 3 give 5, and no active boosts give 1.
            return Mathf.Max(1, allRate);
        }
    }
}

/*
 * Base view for one block of the world. It binds to that block's data record by id and listens for
 * upgrade, food-changed and food-collect events. It also keeps a local food amount that is shown
 * in a text label. Init(int, BlockItemView) has to run before the food methods are used, because
 * they read m_BlockItemData. Subclasses hook in through the protected virtual Init,
 * OnBlockUpgraded, OnBlockFoodCollected and OnFoodChanged, and fill m_FellowList with workers
 * spawned through FellowSpawnerMgr. Food moves both ways: events pull the amount from the data
 * record, and OnGetMoney pushes a clamped amount back into it.
 */
using Spine.Unity;
using Ixberex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BlockContent : EventObj
    {
        [SerializeField]
        protected Text m_FoodContainerNumText;

        /// <summary>
        /// Local copy of the block's food amount. It is overwritten from the data record on
        /// OnBlockFoodChanged, and OnGetMoney clamps it at zero.
        /// </summary>
        protected double m_FoodNum;

        protected WorldData.BlockItemData m_BlockItemData;
        public WorldData.BlockItemData BlockItemData
        {
            get
            {
                return m_BlockItemData;
            }
        }

        protected BlockItemView m_FieldItem;
        protected RectTransform m_FieldItemRT;
        /// <summary>
        /// Workers that belong to this block. Subclasses fill it, and OnIncreaseSpeed passes the
        /// speed flag to each one.
        /// </summary>
        protected List<WorkerBase> m_FellowList = new List<WorkerBase>();

        protected override void SetInterestEvent()
        {
            // The event ids this object registers interest in; HandleEvent below branches on
            // exactly these three.
            m_InterestEvents = new int[]
            {
                (int)EventID.OnBlockUpgraded,
                (int)EventID.OnBlockFoodChanged,
                (int)EventID.OnCollectBlockFood
            };
        }

        public override void HandleEvent(int eventId, params object[] param)
        {
            base.HandleEvent(eventId, param);

            // Events that arrive before Init has bound the data record are logged and dropped, so
            // the branches below never see a null record.
            if (null == m_BlockItemData)
            {
                Log.e("m_BlockItemData is null");
                return;
            }

            if ((int)EventID.OnBlockUpgraded == eventId)
            {
                // The payload carries the data of the block that changed. The id check keeps
                // events meant for other blocks from acting here.
                var blockItemData = (WorldData.BlockItemData)param[0];
                if (blockItemData.blockId == m_BlockItemData.blockId)
                {
                    OnBlockUpgraded();
                }
            }
            else if ((int)EventID.OnBlockFoodChanged == eventId)
            {
                var blockItemData = (WorldData.BlockItemData)param[0];
                if (blockItemData.blockId == m_BlockItemData.blockId)
                {
                    // The new amount is read from this block's own record, not from the payload
                    // object.
                    m_FoodNum = m_BlockItemData.GetCurFoodNum();
                    RefreshFoodNum();
                }
            }
            else if ((int)EventID.OnCollectBlockFood == eventId)
            {
                // This event's payload is a container id and a duration, and only the id is
                // compared with this block's id. param[1] must be a boxed float, because unboxing
                // any other type with (float) throws.
                int foodContainerId = (int)param[0];
                float time = (float)param[1];
                if (foodContainerId == m_BlockItemData.blockId)
                {
                    OnBlockFoodCollected(time);
                }
            }
        }

        public void Init(int id, BlockItemView fieldItem)
        {
            // The record is looked up by id. The view's RectTransform is cached so that
            // IsItemVisible can read its anchored position.
            m_BlockItemData = TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(id);

            m_FieldItem = fieldItem;
            m_FieldItemRT = fieldItem.GetComponent<RectTransform>();

            LoadBgImage();
            // Subclass setup runs last, so it can rely on the data record and the field item
            // already being set.
            Init();
        }

        /// <summary>
        /// 该区域是否是可以被看见的，用于判断是否跳过渲染
        /// </summary>
        /// <returns></returns>
        public bool IsItemVisible()
        {
            var itemPos = m_FieldItemRT.anchoredPosition3D;
            //判断其是否在屏幕上方的位置
            bool visible = TSingleton<WorldController>.S.IsFieldItemVisible(itemPos.y);
            return true;
        }

        protected virtual void Init()
        {
        }

        protected void LoadBgImage()
        {

        }

        protected virtual string GetBgName()
        {
            return string.Empty;
        }

        protected virtual void OnBlockUpgraded()
        {
            Log.i("On block upgraded : " + m_BlockItemData.blockId);
        }

        protected virtual void OnBlockReseted()
        {
            Log.i("On block reseted : " + m_BlockItemData.blockId);

            LoadBgImage();
        }

        protected virtual void OnBlockFoodCollected(float time)
        {
        }

        public int GetFellowCount()
        {
            return m_BlockItemData.GetWorkerCount();
        }

        protected List<GameObject> SpawnFellows(SexType sexType, Vector3 spawnPos, Transform parent)
        {
            return TSingleton<FellowSpawnerMgr>.S.SpawnFellows(this, sexType, spawnPos, parent);
        }

        protected GameObject SpawnSingleFellow(SexType sexType, Vector3 spawnPos, Transform parent)
        {
            return TSingleton<FellowSpawnerMgr>.S.SpawnSingleFellow(this, sexType, spawnPos, parent);
        }

        protected virtual void OnIncreaseSpeed(bool increase)
        {
            foreach (var fellow in m_FellowList)
            {
                fellow.IncreaseSpeed(increase);
            }
        }

        /// <summary>
        /// Adds delta, which may be negative, then clamps at zero, redraws the label and writes the
        /// result back to the data record. Example: 5 with delta -8 gives -3, which is clamped to
        /// 0, so 0 is stored.
        /// </summary>
        public void OnGetMoney(double delta)
        {
            m_FoodNum += delta;
            if (m_FoodNum < 0)
            {
                m_FoodNum = 0;
            }

            RefreshFoodNum();
            m_BlockItemData.SetCurFoodNum(m_FoodNum);
        }

        protected virtual void OnFoodChanged()
        {
        }

        /// <summary>
        /// Formats the amount with StringHelper.MinifyFormat for the label, then lets subclasses
        /// react through OnFoodChanged.
        /// </summary>
        private void RefreshFoodNum()
        {
            m_FoodContainerNumText.text = StringHelper.MinifyFormat(m_FoodNum);
            OnFoodChanged();
        }
    }
}

/*
 * Builds and drives the scrolling world screen. Init loads the block and barrier prefabs, spawns a
 * block for each id from 1 to count along with any barrier that follows it, and forces the layout
 * so positions exist. It then registers unlocked floors with FloorMgr and sets up the elevator,
 * robot and ground. After that, Update ticks the robot, ground, barriers and blocks each frame. An
 * OnBarrierPassed event removes that barrier and lays the content out again, and Release tears
 * everything down. LoadContent lets other code instantiate prefabs through one shared loader.
 */
using Ixberex;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
	public class WorldController : TSingleton<WorldController>, IEntityController
	{
        private WorldView m_WorldView;

        private GameObject m_BlockItemPrefab;
        private GameObject m_BarrierItemPrefab;

        //测试用的
        private int m_CurrentCount;
        private WorldData m_WorldData;

        private RectTransform m_ContentRT;
        private ResLoader m_ContentLoader;

        private IEntityController m_RobotController;
        private IEntityController m_GroundController;

        private List<IEntityController> m_BlockItemControllerList = new List<IEntityController>();
        private List<IEntityController> m_BarrierItemControllerList = new List<IEntityController>();

        private bool m_IsInited;

        /// <summary>
        /// Use this overload to build the world, because Init(int) reads m_WorldView and only this
        /// overload sets it.
        /// </summary>
        public void Init(WorldView view, int count)
        {
            m_WorldView = view;
            Init(count);
        }

		public void Init()
		{
            // do nothing
		}

        public void Init(int count)
        {
            m_WorldData = TSingleton<GameDataMgr>.S.GetWorldData();

            // The prefabs must be loaded before InitItems instantiates them.
            LoadPrefab();
            InitItems(count);

            //首次生成物体，强制刷新，避免走scrollRect中的OnValueChanged中更新非常耗时
            m_WorldView.ItemRoot.GetComponent<VerticalLayout>().BuildChild();
            m_WorldView.ItemRoot.GetComponent<ContentSizeFitter>().BuildRect();
            m_WorldView.ContentRoot.GetComponent<ContentSizeFitter>().BuildRect();
            {
                // Runs after the forced layout so the child positions read by InitFloorMgr are
                // settled, and InitFirstFloorPos runs before the other floors are added.
                m_WorldView.Elevator.InitFirstFloorPos();
                InitFloorMgr(count);
            }
            m_WorldView.Elevator.Init();

            m_RobotController = new RobotController(m_WorldView.RobotView);
            m_RobotController.Init();

            m_GroundController = new GroundController(m_WorldView.GroundView);
            m_GroundController.Init();

            // Only from here on does Update start ticking the controllers.
            m_IsInited = true;
        }

        /// <summary>
        /// Each prefab gets its own loader, which is recycled at once when its load returns null.
        /// </summary>
        private void LoadPrefab()
        {
            string prefabBarrierPath = "BarrierItem";
            ResLoader barrierPrefabLoader = ResLoader.Allocate("BarrierPrefabLoader");
            m_BarrierItemPrefab = barrierPrefabLoader.LoadSync(prefabBarrierPath) as GameObject;
            if (m_BarrierItemPrefab == null)
            {
                barrierPrefabLoader.Recycle2Cache();
            }

            string prefabBlockPath = "BlockItem";
            ResLoader blockItemPrefabLoader = ResLoader.Allocate("BlockItemPrefabLoader");
            m_BlockItemPrefab = blockItemPrefabLoader.LoadSync(prefabBlockPath) as GameObject;
            if (m_BlockItemPrefab == null)
            {
                blockItemPrefabLoader.Recycle2Cache();
            }
        }

        private void InitFloorMgr(int count)
        {
            // Adds the local position of each ItemRoot child in order and stops at the first
            // locked entry of block list (1, 1), so one locked block keeps every later one out of
            // FloorMgr.
            for (int i = 0; i < count; ++i)
            {
                // 解锁的Block才需要添加
                if (!m_WorldData.GetBlockItemList(1, 1)[i].isUnlocked)
                {
                    break;
                }

                Vector3 pos = m_WorldView.ItemRoot.GetChild(i).localPosition;
                TSingleton<FloorMgr>.S.AddFloorPos(pos);
            }
        }

        public void InitItems(int count)
        {
            // This loader serves every later LoadContent call and is recycled in Release.
            m_ContentLoader = ResLoader.Allocate("BlockContentLoader");
            RegisterEvent();

            for (int i = 0; i < count; ++i)
            {
                int blockId = i + 1; 
                // Block ids are 1-based, and each block is spawned before its following barrier so
                // the vertical layout shows them in that order.
                SpawnBlockItem(blockId);

                // 本Block后的Barrier
                WorldData.AreaItemData areaData = TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData();
                WorldData.BarrierItemData barrierData = areaData.GetBarrierAfterThisBlock(blockId);

                if (barrierData != null)
                {
                    SpawnBarrierItem(barrierData.barrierId);
                }
            }
        }

        private void SpawnBlockItem(int id)
        {
            GameObject itemGo = GameObject.Instantiate<GameObject>(m_BlockItemPrefab, m_WorldView.ItemRoot);
            BlockItemView view = itemGo.GetComponent<BlockItemView>();
            itemGo.SetActive(true);

            BlockItemController controller = new BlockItemController();
            controller.Init(view, id);

            // Kept so that Update and Release reach the block's controller.
            m_BlockItemControllerList.Add(controller);
        }

        private void SpawnBarrierItem(int barrierId)
        {
            GameObject barrierGo = GameObject.Instantiate<GameObject>(m_BarrierItemPrefab, m_WorldView.ItemRoot);
            barrierGo.SetActive(true);

            BarrierItemController controller = new BarrierItemController();
            controller.Init(barrierGo.GetComponent<BarrierItemView>(), barrierId);
            m_BarrierItemControllerList.Add(controller);
        }

        /// <summary>
        /// Loads synchronously and puts the instance first among root's children. Returns null,
        /// after recycling the loader and taking a new one, when the prefab can't be loaded.
        /// </summary>
        public GameObject LoadContent(int blockId, string prefabName, Transform root)
        {
            UnityEngine.Object prefab = m_ContentLoader.LoadSync(prefabName);

            if (prefab == null)
            {
                m_ContentLoader.Recycle2Cache();
                m_ContentLoader = ResLoader.Allocate("BlockContentLoader");
                return null;
            }

            GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
            go.transform.parent = root;
            // In a UI hierarchy the first sibling is drawn first, behind its siblings.
            go.transform.SetAsFirstSibling();

            return go;
        }

        private void RegisterEvent()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnBarrierPassed, HandleEvent);
        }

        private void UnregisterEvent()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnBarrierPassed, HandleEvent);
        }

        private void HandleEvent(int id, params object[] param)
        {
            if (id == (int)EventID.OnBarrierPassed)
            {
                // The event's first argument is the passed barrier's controller; once it is
                // released and removed, RebuildContent closes the gap it left.
                IEntityController controller = param[0] as IEntityController;
                controller.Release();
                m_BarrierItemControllerList.Remove(controller);
                RebuildContent();
            }
        }

        // -300~Screen.Height
        public bool IsFieldItemVisible(float targetLocalPosY)
        {
            if(m_ContentRT == null)
			{
                m_ContentRT = m_WorldView.ContentRoot.GetComponent<RectTransform>();
            }

            // Example: content scrolled to 1000 and a target at -1200 give a delta of 200, visible
            // on any screen taller than 200; a target at -500 gives -500, below -300, so it is
            // hidden.
            float contentY = m_ContentRT.anchoredPosition3D.y;
            float targetY = Mathf.Abs(targetLocalPosY);

            float delta = targetY - contentY;
            // 上方 300 为Anchor 所以用300判断
            if (delta > -300 && delta < Screen.height)
            {
                return true;
            }

            return false;
        }

        public void Update()
		{
            // Skips ticking until Init(int) has built every controller.
            if(m_IsInited)
			{
                // Robot
                m_RobotController.Update();
                m_GroundController.Update();

                foreach (var item in m_BarrierItemControllerList)
                {
                    item.Update();
                }

                foreach (var item in m_BlockItemControllerList)
                {
                    item.Update();
                }
            }
		}

        public void Release()
        {
            // Expects Init to have run, since the robot, the ground and the content loader
            // released here are created there.
            UnregisterEvent();

            m_RobotController.Release();
            m_RobotController = null;

            m_GroundController.Release();
            m_GroundController = null;

            // Actor
            foreach (var item in m_BlockItemControllerList)
            {
                item.Release();
            }

            foreach (var item in m_BarrierItemControllerList)
            {
                item.Release();
            }

            m_BlockItemControllerList.Clear();
            m_BarrierItemControllerList.Clear();
            m_ContentLoader.Recycle2Cache();
        }

        private void RebuildContent()
        {
            // Lays out the inner items first, then sizes the item root, then the outer content, so
            // each fitter sizes to the one inside it.
            m_WorldView.ItemRoot.GetComponent<VerticalLayout>().BuildChild();
            m_WorldView.ItemRoot.GetComponent<ContentSizeFitter>().BuildRect();
            m_WorldView.ContentRoot.GetComponent<ContentSizeFitter>().BuildRect();
        }
	}
}

/*
 * Root save object that groups the player, world and inventory data with purchased package ids and
 * the always-2X flags, and routes dirty marks to GameDataHandler's shared recorder. A fresh save
 * goes through InitWithEmptyData. A loaded save goes through OnDataLoadFinish, which fills in
 * missing parts and then hands the recorder down to each child.
 */
namespace SydaTia.Game
{
    using Ixberex;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class GameData : IDataClass
    {
        public PlayerInfoData playerInfoData;
        public WorldData worldData;
        public InventoryData inventoryData;

        public List<string> buyPackageIdList;
        public bool onlineAlways2X;
        public bool offlineAlways2X;

        public GameData()
        {
            SetDirtyRecorder(GameDataHandler.s_DataDirtyRecorder);
        }

        public override void InitWithEmptyData()
        {
            playerInfoData = new PlayerInfoData();
            playerInfoData.SetDefaultValue();

            worldData = new WorldData();
            worldData.SetDefaultValue();

            inventoryData = new InventoryData();
            inventoryData.SetDefaultValue();

            buyPackageIdList = new List<string>();
        }

        public override void OnDataLoadFinish()
        {
            // Rebuilds the inventory and the package list with defaults when the loaded data has
            // none, so the recorder calls below have objects to act on.
            if (inventoryData == null)
            {
                inventoryData = new InventoryData();
                inventoryData.SetDefaultValue();
            }

            if (buyPackageIdList == null)
            {
                buyPackageIdList = new List<string>();
            }

            playerInfoData.SetDirtyRecorder(m_Recorder);
            worldData.SetDirtyRecorder(m_Recorder);
            inventoryData.SetDirtyRecorder(m_Recorder);
        }

        public void AddBuyPackageId(string id)
        {
            if(!buyPackageIdList.Contains(id))
            {
                buyPackageIdList.Add(id);
            }

            // Marks the data dirty even when the id was already listed.
            SetDataDirty();
        }

        public void SetOnlineAlways2X()
        {
            onlineAlways2X = true;
            SetDataDirty();
        }

        public void SetOfflineAlways2X()
        {
            offlineAlways2X = true;
            SetDataDirty();
        }
    }
}

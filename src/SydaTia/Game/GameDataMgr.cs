/*
 * Singleton entry point to the save data. Init creates the GameDataHandler and then initialises
 * the player, world and inventory data in that order, and the getters hand out the handler's
 * objects. It also saves through the handler, decides from world progress whether auto-move is on,
 * and records the app version in PlayerPrefs on each SetDataByVersion call.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class GameDataMgr : TSingleton<GameDataMgr>
    {
        private GameDataHandler m_GameDataHandler;

        public GameDataMgr() { }

        public void Init()
        {
            m_GameDataHandler = new GameDataHandler();
            RegisterEvents();

            m_GameDataHandler.GetPlayerInfodata().Init();
            m_GameDataHandler.GetWorldData().Init();
            m_GameDataHandler.GetInventoryData().Init();
        }

        private void RegisterEvents()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnAddCoinNum, HandleEvent);
        }

        private void HandleEvent(int eventId, params object[] param)
        {
            switch (eventId)
            {
            }
        }

        public void Save()
        {
            m_GameDataHandler.Save();
        }

        public GameData GetGameData()
        {
            return m_GameDataHandler.GetGameData();
        }

        public PlayerInfoData GetPlayerInfoData()
        {
            return m_GameDataHandler.GetPlayerInfodata();
        }

        public WorldData GetWorldData()
        {
            return m_GameDataHandler.GetWorldData();
        }

        /// <summary>
        /// 是否设置自动搬运功能开启
        /// </summary>
        public bool IsAutoMoveEnabled()
        {
            // Any country or area beyond the first turns auto-move on; otherwise block 1 must
            // reach Define.AUTO_MOVE_LEVEL.
            if (GetWorldData().curCountryId > 1 || GetWorldData().curAreaId > 1)
            {
                return true;
            }

            return GetWorldData().GetBlockItemData(1).level >= Define.AUTO_MOVE_LEVEL;
        }

        public InventoryData GetInventoryData()
        {
            return m_GameDataHandler.GetInventoryData();
        }

        public void SetDataByVersion()
        {
            // 获取游戏版本
            string version = Application.version;

            // 从PlayerPrefs中读取上次游戏版本
            string lastVersion = PlayerPrefs.GetString("LastVersion", string.Empty);

            // 存储上次玩家游戏版本
            PlayerPrefs.SetString("LastVersion", version);

            // 判断玩家是不是首次进入游戏
            if (string.IsNullOrEmpty(lastVersion))
            {
                // The new version is already stored above, so even this first-run return leaves it
                // for the next launch to compare against.
                return;
            }

            // 拆分版本号 
            string[] versionNumList = lastVersion.Split('.');

            // 解析版本号
            if (versionNumList.Length != 3)
            {
                Log.e("Version code pattern error!");
                return;
            }

            // Expects three numeric parts separated by dots; int.Parse throws a FormatException on
            // any part that is not a number.
            int firstVersionNum = int.Parse(versionNumList[0]);
            int secondVersionNum = int.Parse(versionNumList[1]);
            int thirdVersionNum = int.Parse(versionNumList[2]);
        }
    }
}

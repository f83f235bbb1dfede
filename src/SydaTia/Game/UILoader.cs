using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Loads the small UI pieces that the game spawns often, once at start.
    /// </summary>
    public class UILoader : TSingleton<UILoader>
    {
        private ResLoader m_Loader;
        private Object m_CoinRewardPrefab;

        public void Init()
        {
            m_Loader = ResLoader.Allocate("UILoader");
            m_CoinRewardPrefab = m_Loader.LoadSync(Define.UI_COIN_EFFECT);
        }

        /// <summary>
        /// A new coin label (view CoinRewardEffect, with its CoinReward); the caller places it.
        /// </summary>
        public GameObject SpawnCoinReward()
        {
            return Object.Instantiate(m_CoinRewardPrefab) as GameObject;
        }
    }
}

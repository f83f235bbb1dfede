using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Loads assets by name (Resources path, e.g. "ShopItem" for src/Resources/ShopItem.prefab)
    /// through ResMgr and remembers what it loaded. Loaders come from a pool: Allocate takes one,
    /// Recycle2Cache forgets its assets and gives it back.
    /// </summary>
    public class ResLoader
    {
        private static Stack<ResLoader> s_Cache = new Stack<ResLoader>();

        private string m_Name;
        private Dictionary<string, Object> m_LoadedMap = new Dictionary<string, Object>();

        /// <summary>
        /// name labels the loader in logs; strategy is accepted for the callers that pass one and
        /// not used.
        /// </summary>
        public static ResLoader Allocate(string name, object strategy = null)
        {
            ResLoader loader = s_Cache.Count > 0 ? s_Cache.Pop() : new ResLoader();
            loader.m_Name = name;
            return loader;
        }

        public Object LoadSync(string name)
        {
            Object asset;
            if (m_LoadedMap.TryGetValue(name, out asset))
            {
                return asset;
            }
            asset = ResMgr.S.LoadSync(name);
            if (asset == null)
            {
                Log.e("ResLoader " + m_Name + ": asset not found: " + name);
                return null;
            }
            m_LoadedMap.Add(name, asset);
            return asset;
        }

        /// <summary>
        /// The game queues nothing ahead (it loads each asset by name), so there is nothing to load.
        /// </summary>
        public void LoadSync()
        {
        }

        public void Recycle2Cache()
        {
            m_LoadedMap.Clear();
            m_Name = null;
            s_Cache.Push(this);
        }
    }
}

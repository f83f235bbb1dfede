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
        private List<string> m_WaitLoadList = new List<string>();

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

        public void Add2Load(string name)
        {
            m_WaitLoadList.Add(name);
        }

        /// <summary>
        /// Loads every name queued with Add2Load.
        /// </summary>
        public void LoadSync()
        {
            for (int i = 0; i < m_WaitLoadList.Count; ++i)
            {
                LoadSync(m_WaitLoadList[i]);
            }
            m_WaitLoadList.Clear();
        }

        public void Recycle2Cache()
        {
            m_LoadedMap.Clear();
            m_WaitLoadList.Clear();
            m_Name = null;
            s_Cache.Push(this);
        }
    }
}

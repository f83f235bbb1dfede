using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Loads assets from Resources by name and keeps each one, so every loader shares one copy.
    /// </summary>
    public class ResMgr : TMonoSingleton<ResMgr>
    {
        private Dictionary<string, Object> m_AssetMap = new Dictionary<string, Object>();

        public void InitResMgr()
        {
            m_AssetMap.Clear();
            Log.i("ResMgr init");
        }

        public Object LoadSync(string name)
        {
            Object asset;
            if (m_AssetMap.TryGetValue(name, out asset))
            {
                return asset;
            }
            asset = Resources.Load(name);
            if (asset == null)
            {
                return null;
            }
            m_AssetMap.Add(name, asset);
            return asset;
        }
    }
}

using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// A/B test and remote-config values: the value fetched from the remote config for a key,
    /// else that key's default in TDRemoteConfigTable.
    /// </summary>
    public class ABTestMgr : TSingleton<ABTestMgr>
    {
        private Dictionary<string, string> m_RemoteValueMap = new Dictionary<string, string>();

        public void LoadRemoteValues(Action onFinish)
        {
            RemoteConfig.Fetch(values =>
            {
                m_RemoteValueMap = values;
                Log.i("ABTestMgr: remote values loaded: " + values.Count);
                onFinish();
            });
        }

        public string GetValueString(string key)
        {
            string value;
            if (m_RemoteValueMap.TryGetValue(key, out value))
            {
                return value;
            }
            TDRemoteConfig data = TDRemoteConfigTable.GetData(key);
            return data == null ? string.Empty : data.value;
        }
    }
}

// Stands in for the remote-config service behind the game's ABTestMgr (Firebase Remote Config): there is
// no server, so a fetch answers at once with RemoteConfig.values, which is empty unless a test fills it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class RemoteConfig
{
    public static readonly Dictionary<string, string> values = new Dictionary<string, string>();

    public static void Fetch(Action<Dictionary<string, string>> onFetched)
    {
        Debug.Log("[RemoteConfig] fetched " + values.Count + " values");
        onFetched(new Dictionary<string, string>(values));
    }
}

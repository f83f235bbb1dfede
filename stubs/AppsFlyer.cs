// Stands in for the AppsFlyer Unity SDK (in-app events): each event is printed to standard error.
using System.Collections.Generic;
using UnityEngine;

namespace AppsFlyerSDK
{
    public static class AppsFlyer
    {
        public static void sendEvent(string eventName, Dictionary<string, string> eventValues)
        {
            Debug.Log("[AppsFlyer] " + eventName + global::Analytics.Format(eventValues));
        }
    }
}

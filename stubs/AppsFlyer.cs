// Stands in for the AppsFlyer Unity SDK (in-app events): each event is printed to standard error and its
// name recorded in AppsFlyer.events.
using System.Collections.Generic;
using UnityEngine;

namespace AppsFlyerSDK
{
    public static class AppsFlyer
    {
        public static readonly List<string> events = new List<string>();

        public static void sendEvent(string eventName, Dictionary<string, string> eventValues)
        {
            events.Add(eventName);
            Debug.Log("[AppsFlyer] " + eventName + global::Analytics.Format(eventValues));
        }
    }
}

/*
 * Sends game events to analytics and, for the AppsFlyer variants, to AppsFlyer with the same
 * parameters. The label and extra parameters are copied into a fresh dictionary, so the caller's
 * dictionary is never changed.
 */
using System.Collections.Generic;
using AppsFlyerSDK;

namespace Ixberex
{
    /// <summary>
    /// Hands the game's analytics events to the analytics SDK, and to AppsFlyer where the call says
    /// so. Value events (ad revenue) go to both.
    /// </summary>
    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void CustomEvent(string eventId)
        {
            // No parameters are sent, and nothing goes to AppsFlyer.
            Analytics.LogEvent(eventId, null);
        }

        public void CustomEventWithAppsflyer(string eventId, string label = null, Dictionary<string, string> dic = null)
        {
            Dictionary<string, string> parameters = AddLabel(label, dic);
            Analytics.LogEvent(eventId, parameters);
            AppsFlyer.sendEvent(eventId, parameters);
        }

        public void CustomValueEvent(string eventId, float value, string label, Dictionary<string, string> dic)
        {
            Dictionary<string, string> parameters = AddLabel(label, dic);
            Analytics.LogEvent(eventId, value, parameters);
            // af_revenue is added after the analytics call, so only AppsFlyer gets it; ToString
            // follows the current culture.
            parameters["af_revenue"] = value.ToString();
            AppsFlyer.sendEvent(eventId, parameters);
        }

        private Dictionary<string, string> AddLabel(string label, Dictionary<string, string> dic)
        {
            // A label overrides any "label" key already present in dic.
            Dictionary<string, string> parameters = dic == null ? new Dictionary<string, string>() : new Dictionary<string, string>(dic);
            if (label != null)
            {
                parameters["label"] = label;
            }
            return parameters;
        }
    }
}

// Stands in for the general event-analytics SDK behind the game's DataAnalysisMgr (the game names none):
// each event is printed to standard error.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Analytics
{
    public static void LogEvent(string eventName, Dictionary<string, string> parameters)
    {
        Debug.Log("[Analytics] " + eventName + Format(parameters));
    }

    public static void LogEvent(string eventName, double value, Dictionary<string, string> parameters)
    {
        Debug.Log("[Analytics] " + eventName + " value=" + value + Format(parameters));
    }

    internal static string Format(Dictionary<string, string> parameters)
    {
        if (parameters == null || parameters.Count == 0)
        {
            return string.Empty;
        }
        StringBuilder text = new StringBuilder(" {");
        foreach (KeyValuePair<string, string> pair in parameters)
        {
            text.Append(' ').Append(pair.Key).Append('=').Append(pair.Value);
        }
        return text.Append(" }").ToString();
    }
}

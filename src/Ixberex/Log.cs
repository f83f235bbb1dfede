/*
 * Short names for info, warning and error logging through UnityEngine.Debug.
 */
using UnityEngine;

namespace Ixberex
{
    public static class Log
    {
        public static void i(object msg)
        {
            Debug.Log(msg);
        }

        public static void w(object msg)
        {
            Debug.LogWarning(msg);
        }

        public static void e(object msg)
        {
            Debug.LogError(msg);
        }
    }
}

using System;
using System.Collections;
using UnityEngine;

namespace Ixberex
{
    public static class GameExtensions
    {
        /// <summary>
        /// Whole seconds from 1970-01-01 to now, both on the local clock, as text. Readers add the
        /// value back to a local 1970 epoch, so no time zone shift enters.
        /// </summary>
        public static string GetTimeStamp()
        {
            TimeSpan span = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local);
            return ((long)span.TotalSeconds).ToString();
        }

        /// <summary>
        /// Runs call after delay seconds on obj's coroutines; a delay of 0 or less waits one frame.
        /// </summary>
        public static Coroutine CallWithDelay(this MonoBehaviour obj, Action call, float delay = 0)
        {
            return obj.StartCoroutine(DoCallWithDelay(call, delay));
        }

        private static IEnumerator DoCallWithDelay(Action call, float delay)
        {
            if (delay <= 0)
            {
                yield return null;
            }
            else
            {
                yield return new WaitForSeconds(delay);
            }
            call();
        }
    }
}

// Stands in for the Facebook SDK for Unity (Facebook.Unity): only its DateTime extension that gives the
// seconds since 1970-01-01.
using System;

namespace Facebook.Unity
{
    public static class Utilities
    {
        public static long TotalSeconds(this DateTime dateTime)
        {
            TimeSpan t = dateTime - new DateTime(1970, 1, 1);
            return (long)t.TotalSeconds;
        }
    }
}

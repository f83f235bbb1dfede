// Stands in for UnityEngine.Application: data folder (GAME_DATA_DIR, else ./save), version, platform.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public const string Version = "1.0.0";

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = "save";
                }
                dir = Path.GetFullPath(dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string version
        {
            get { return Version; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }
    }
}

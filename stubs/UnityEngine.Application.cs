// Stands in for UnityEngine.Application: data folder (GAME_DATA_DIR, else ./save), version (bundleVersion
// of the player settings, Resources/Config/PlayerSettings.asset), platform.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        private static string s_Version;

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
            get
            {
                if (s_Version == null)
                {
                    string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "PlayerSettings.asset");
                    using (JsonDocument settings = JsonDocument.Parse(File.ReadAllText(path)))
                    {
                        s_Version = settings.RootElement.GetProperty("bundleVersion").GetString();
                    }
                }
                return s_Version;
            }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }
    }
}

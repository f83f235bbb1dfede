/*
 * Loads the app settings asset once from Resources and exposes whether to dump to file;
 * InitAppConfig only logs that flag.
 */
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The app's settings asset, Resources "Config/AppConfig".
    /// </summary>
    public class AppConfig : ScriptableObject
    {
        private static AppConfig s_Instance;

        [SerializeField]
        private bool m_DumpToFile;

        public static AppConfig S
        {
            get
            {
                if (s_Instance == null)
                {
                    // If the asset is missing, Load returns null and is tried again on the next
                    // access.
                    s_Instance = Resources.Load<AppConfig>("Config/AppConfig");
                }
                return s_Instance;
            }
        }

        public bool dumpToFile
        {
            get { return m_DumpToFile; }
        }

        public void InitAppConfig()
        {
            Log.i("AppConfig: dumpToFile=" + m_DumpToFile);
        }
    }
}

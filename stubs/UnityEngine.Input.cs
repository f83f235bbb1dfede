// Stands in for UnityEngine.Input: keys and mouse buttons that the host presses for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<int> s_PendingButtons = new HashSet<int>();
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        internal static readonly HashSet<int> s_Buttons = new HashSet<int>();
        /// <summary>
        /// The pointer stays wherever the host last stored it, starting at (540, 960, 0), whereas
        /// Unity reports the real pointer position each frame.
        /// </summary>
        internal static Vector3 s_MousePosition = new Vector3(540f, 960f, 0f);

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return s_Buttons.Contains(button);
        }

        internal static void BeginFrame()
        {
            s_Keys.Clear();
            s_Keys.UnionWith(s_PendingKeys);
            s_PendingKeys.Clear();
            s_Buttons.Clear();
            s_Buttons.UnionWith(s_PendingButtons);
            s_PendingButtons.Clear();
        }

        internal static void EndFrame()
        {
            s_Keys.Clear();
            s_Buttons.Clear();
        }
    }
}

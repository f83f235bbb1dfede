using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Finds the first object below the UI root named like the last part of the path whose parents
    /// hold the other parts in order, not necessarily next to each other: "block1/m_BgBtn" finds
    /// block1/m_UpgradeObj/Cook_Content/m_BgBtn.
    /// </summary>
    public class UINodeFinder : IUINodeFinder
    {
        private string[] m_Names;

        public UINodeFinder(string path)
        {
            m_Names = path.Split('/');
        }

        public Transform FindNode(bool activeOnly)
        {
            return Find(TMonoSingleton<UIMgr>.S.uiRoot, activeOnly);
        }

        private Transform Find(Transform parent, bool activeOnly)
        {
            for (int i = 0; i < parent.childCount; ++i)
            {
                Transform child = parent.GetChild(i);
                if (activeOnly && !child.gameObject.activeSelf)
                {
                    continue;
                }
                if (IsMatch(child))
                {
                    return child;
                }
                Transform found = Find(child, activeOnly);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private bool IsMatch(Transform node)
        {
            int index = m_Names.Length - 1;
            if (node.name != m_Names[index])
            {
                return false;
            }
            index--;
            Transform parent = node.parent;
            while (index >= 0 && parent != null)
            {
                if (parent.name == m_Names[index])
                {
                    index--;
                }
                parent = parent.parent;
            }
            return index < 0;
        }
    }
}

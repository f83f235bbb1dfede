using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Registry of the panels UIMgr can open, keyed by the id's int value (UIID, EngineUI or
    /// SDKUI). Views are loaded from Resources by their registered path in either mode (there are no
    /// asset bundles here); loading is always synchronous and the collider level is not used.
    /// </summary>
    public static class UIDataTable
    {
        private static Dictionary<int, PanelData> s_PanelDataMap = new Dictionary<int, PanelData>();

        public static void SetABMode(bool isABMode)
        {
        }

        /// <summary>
        /// panelType is null at every registration: the panel class sits on the view's root.
        /// Registering an id again replaces its data.
        /// </summary>
        public static void AddPanelData<T>(T uiID, Type panelType, string path, bool isSyncLoad, int colliderLevel = (int)PanelColliderLevel.Normal) where T : IConvertible
        {
            int id = Convert.ToInt32(uiID);
            s_PanelDataMap[id] = new PanelData(id, path);
        }

        public static PanelData Get(int uiID)
        {
            PanelData data;
            s_PanelDataMap.TryGetValue(uiID, out data);
            return data;
        }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of every panel. UIMgr instantiates the panel's view under the UI root and opens it:
    /// OnUIInit runs once per instance, OnPanelOpen on every open. Closing runs OnClose, closes the
    /// panels opened with OpenDependPanel, removes the events added with RegisterEvent and destroys
    /// the view.
    /// </summary>
    public class AbstractPanel : MonoBehaviour
    {
        protected int m_SortingOrder;

        private int m_PanelID;
        private bool m_IsUIInit;
        private List<KeyValuePair<int, OnEvent>> m_EventList = new List<KeyValuePair<int, OnEvent>>();
        private List<AbstractPanel> m_DependPanelList = new List<AbstractPanel>();

        public int panelID
        {
            get { return m_PanelID; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
        }

        /// <summary>
        /// Highest sorting order inside this panel's range; effects shown over the panel use it.
        /// </summary>
        public int maxSortingOrder
        {
            get { return m_SortingOrder + UIMgr.PANEL_SORTING_ORDER_STEP - 1; }
        }

        public void CloseSelfPanel()
        {
            TMonoSingleton<UIMgr>.S.ClosePanel(this);
        }

        protected virtual void OnUIInit()
        {
        }

        protected virtual void OnPanelOpen(params object[] args)
        {
        }

        protected virtual void OnClose()
        {
        }

        /// <summary>
        /// Opens a panel (e.g. EngineUI.MaskPanel) that belongs to this one: it sits right under
        /// this panel, its sorting order is this panel's plus sortingOrderOffset, and it closes
        /// with this panel. Opening the same id again reopens the one already there.
        /// </summary>
        protected void OpenDependPanel<T>(T uiID, int sortingOrderOffset = -1, Action<AbstractPanel> callback = null, params object[] args) where T : IConvertible
        {
            TMonoSingleton<UIMgr>.S.OpenDependPanel(this, uiID, sortingOrderOffset, callback, args);
        }

        /// <summary>
        /// Registers with the EventSystem; the handler is removed when the panel closes.
        /// </summary>
        protected void RegisterEvent<T>(T key, OnEvent fun) where T : IConvertible
        {
            int intKey = Convert.ToInt32(key);
            m_EventList.Add(new KeyValuePair<int, OnEvent>(intKey, fun));
            TSingleton<EventSystem>.S.Register(intKey, fun);
        }

        internal void SetPanelData(int panelID, int sortingOrder)
        {
            m_PanelID = panelID;
            m_SortingOrder = sortingOrder;
        }

        internal void OpenPanel(object[] args)
        {
            if (!m_IsUIInit)
            {
                m_IsUIInit = true;
                OnUIInit();
            }
            OnPanelOpen(args);
            BeginShow();
        }

        internal virtual void BeginShow()
        {
        }

        internal List<AbstractPanel> dependPanelList
        {
            get { return m_DependPanelList; }
        }

        internal void ClosePanel()
        {
            OnClose();
            foreach (KeyValuePair<int, OnEvent> pair in m_EventList)
            {
                TSingleton<EventSystem>.S.UnRegister(pair.Key, pair.Value);
            }
            m_EventList.Clear();
        }
    }
}

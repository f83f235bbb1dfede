/*
 * Keeps the list of top-level open panels and the highest sorting order handed out so far. Opening
 * a panel finds it by id in that list, or loads its prefab from Resources at the UIDataTable path,
 * instantiates it under the root, gives it the next order step and calls OpenPanel. Closing
 * removes it, then closes and destroys it together with its depend panels, and each change to the
 * top-level list sends EngineEventID.OnPanelUpdate. Depend panels belong to their owner's
 * dependPanelList, not to this list, and follow the owner's order and lifetime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Opens and closes the panels registered in UIDataTable. Panels live under the GameObject
    /// "UIRoot" (a Canvas whose worldCamera is the UI camera); a newly opened panel is its last
    /// child, so it is on top, and gets the next sorting order range. One instance per id.
    /// The trailing args reach the panel's OnPanelOpen as they are, a null array included.
    /// </summary>
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        /// <summary>
        /// Gap in sorting order between successive top-level panels: the first gets 10, the next
        /// 20.
        /// </summary>
        public const int PANEL_SORTING_ORDER_STEP = 10;

        private Transform m_UIRoot;
        private Canvas m_RootCanvas;
        /// <summary>
        /// Top-level panels only, in opening order; FindPanel and ClosePanel see nothing else.
        /// </summary>
        private List<AbstractPanel> m_PanelList = new List<AbstractPanel>();
        /// <summary>
        /// Only ever increases, including when panels close, so each open or bring-to-top gets a
        /// higher order than any before it.
        /// </summary>
        private int m_TopSortingOrder;

        /// <summary>
        /// Reading this builds the root on first use, so the first CreatePanel also creates the UI
        /// camera and the canvas.
        /// </summary>
        public Transform uiRoot
        {
            get
            {
                CreateUIRootIfNeed();
                return m_UIRoot;
            }
        }

        /// <summary>
        /// Opens the panel, or opens it again (OnPanelOpen with the new args) where it already is.
        /// </summary>
        public void OpenPanel<T>(T uiID, params object[] args) where T : IConvertible
        {
            AbstractPanel panel = FindPanel(uiID);
            if (panel != null)
            {
                // An already open panel keeps its order and place; only OpenTopPanel moves it up.
                panel.OpenPanel(args);
                SendPanelUpdate();
                return;
            }
            CreateAndOpen(uiID, null, args);
        }

        /// <summary>
        /// Opens the panel on top of all others (an open one is brought to the top and opened
        /// again), then calls callback with it.
        /// </summary>
        public void OpenTopPanel<T>(T uiID, Action<AbstractPanel> callback, params object[] args) where T : IConvertible
        {
            AbstractPanel panel = FindPanel(uiID);
            if (panel != null)
            {
                BringToTop(panel);
                panel.OpenPanel(args);
                SendPanelUpdate();
                if (callback != null)
                {
                    callback(panel);
                }
                return;
            }
            CreateAndOpen(uiID, callback, args);
        }

        public AbstractPanel FindPanel<T>(T uiID) where T : IConvertible
        {
            // Convert.ToInt32 accepts an enum or a number, so an enum member and its int value
            // find the same panel.
            int id = Convert.ToInt32(uiID);
            foreach (AbstractPanel panel in m_PanelList)
            {
                if (panel.panelID == id)
                {
                    return panel;
                }
            }
            return null;
        }

        /// <summary>
        /// The open panel that opened depend (e.g. its mask) with OpenDependPanel, or null.
        /// </summary>
        public AbstractPanel FindOwnerPanel(AbstractPanel depend)
        {
            foreach (AbstractPanel panel in m_PanelList)
            {
                // Only the direct depends of top-level panels are searched.
                if (panel.dependPanelList.Contains(depend))
                {
                    return panel;
                }
            }
            return null;
        }

        public void ClosePanelAsUIID<T>(T uiID) where T : IConvertible
        {
            AbstractPanel panel = FindPanel(uiID);
            if (panel != null)
            {
                ClosePanel(panel);
            }
        }

        public void ClosePanel(AbstractPanel panel)
        {
            // Remove fails for a panel that is not top-level, such as a depend panel or one
            // already closed, and then nothing happens.
            if (!m_PanelList.Remove(panel))
            {
                return;
            }
            DestroyPanel(panel);
            SendPanelUpdate();
        }

        internal void OpenDependPanel(AbstractPanel owner, IConvertible uiID, int sortingOrderOffset, Action<AbstractPanel> callback, object[] args)
        {
            int id = Convert.ToInt32(uiID);
            AbstractPanel panel = null;
            // There is no break, so if several depends share the id, the last one is reused.
            foreach (AbstractPanel depend in owner.dependPanelList)
            {
                if (depend.panelID == id)
                {
                    panel = depend;
                }
            }
            if (panel == null)
            {
                panel = CreatePanel(uiID);
                if (panel == null)
                {
                    return;
                }
                // A new depend is kept by its owner, not in the top-level list, so FindPanel
                // cannot find it and it is destroyed along with the owner.
                owner.dependPanelList.Add(panel);
                // Taking the owner's sibling index pushes the owner one place later, so the depend
                // sits just before its owner among the root's children.
                panel.transform.SetSiblingIndex(owner.transform.GetSiblingIndex());
            }
            // The order is relative to the owner: an owner at 20 with offset 5 gives 25. This path
            // sends no OnPanelUpdate.
            panel.SetPanelData(id, owner.sortingOrder + sortingOrderOffset);
            panel.OpenPanel(args);
            if (callback != null)
            {
                callback(panel);
            }
        }

        private void CreateAndOpen(IConvertible uiID, Action<AbstractPanel> callback, object[] args)
        {
            AbstractPanel panel = CreatePanel(uiID);
            if (panel == null)
            {
                return;
            }
            // With the counter at 20, the new panel gets 30.
            m_TopSortingOrder += PANEL_SORTING_ORDER_STEP;
            panel.SetPanelData(panel.panelID, m_TopSortingOrder);
            // Listed before OpenPanel runs, so lookups made during the open already find it.
            m_PanelList.Add(panel);
            panel.OpenPanel(args);
            SendPanelUpdate();
            if (callback != null)
            {
                callback(panel);
            }
        }

        private AbstractPanel CreatePanel(IConvertible uiID)
        {
            PanelData data = UIDataTable.Get(Convert.ToInt32(uiID));
            if (data == null)
            {
                Log.e("UIMgr: panel is not registered: " + uiID);
                return null;
            }
            GameObject prefab = Resources.Load<GameObject>(data.path);
            if (prefab == null)
            {
                Log.e("UIMgr: panel view not found: " + data.path);
                return null;
            }
            GameObject panelObj = Instantiate(prefab, uiRoot, false);
            AbstractPanel panel = panelObj.GetComponent<AbstractPanel>();
            // Order 0 here is temporary; the caller sets the real one.
            panel.SetPanelData(data.uiID, 0);
            return panel;
        }

        private void BringToTop(AbstractPanel panel)
        {
            // Depends keep their offset from the owner: an owner at 10 with a depend at 15, and
            // the counter moving to 30, puts the depend at 35. The owner's order is changed last
            // because each depend's new value is computed from it.
            m_TopSortingOrder += PANEL_SORTING_ORDER_STEP;
            foreach (AbstractPanel depend in panel.dependPanelList)
            {
                // Depends are moved to the end first and the owner after them, so the owner ends
                // up after its depends among the root's children.
                depend.transform.SetAsLastSibling();
                depend.SetPanelData(depend.panelID, depend.sortingOrder - panel.sortingOrder + m_TopSortingOrder);
            }
            panel.transform.SetAsLastSibling();
            panel.SetPanelData(panel.panelID, m_TopSortingOrder);
        }

        private void DestroyPanel(AbstractPanel panel)
        {
            // The owner's ClosePanel runs first, then its depends are closed and destroyed depth
            // first.
            panel.ClosePanel();
            foreach (AbstractPanel depend in panel.dependPanelList)
            {
                DestroyPanel(depend);
            }
            panel.dependPanelList.Clear();
            // Hidden at once, since Destroy only removes the object at the end of the frame.
            panel.gameObject.SetActive(false);
            Destroy(panel.gameObject);
        }

        private void SendPanelUpdate()
        {
            TSingleton<EventSystem>.S.Send(EngineEventID.OnPanelUpdate);
        }

        private void CreateUIRootIfNeed()
        {
            if (m_UIRoot != null)
            {
                return;
            }
            // The camera and root are built only once; later calls return early.
            Camera uiCamera = new GameObject("UICamera").AddComponent<Camera>();
            GameObject rootObj = new GameObject("UIRoot");
            m_RootCanvas = rootObj.AddComponent<Canvas>();
            m_RootCanvas.worldCamera = uiCamera;
            m_UIRoot = rootObj.transform;
        }
    }
}

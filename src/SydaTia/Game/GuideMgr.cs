using System.Collections.Generic;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Runs the guides of the guide table one at a time, in the order of their ids. The triggers of
    /// all unfinished guides are started at once, so an event a later guide waits for is kept while
    /// an earlier guide is still next. When a guide becomes the next one its jump trigger is checked
    /// (ready means the player needs it no more, and it is finished without running), and from then
    /// on each frame the guide starts as soon as its trigger is ready (a guide without a trigger
    /// starts at once). A finished guide is kept in PlayerPrefs, so it never runs again, also after a
    /// restart; the guide observers are told of each finish.
    /// </summary>
    public class GuideMgr : TMonoSingleton<GuideMgr>
    {
        private const string KEY_GUIDE_FINISH = "GuideFinish_";

        private List<Guide> m_GuideList = new List<Guide>();
        private Guide m_CurGuide;
        private bool m_IsStarted;

        public bool IsGuideFinish(int guideId)
        {
            return PlayerPrefs.GetInt(KEY_GUIDE_FINISH + guideId, 0) == 1;
        }

        /// <summary>
        /// Reads the unfinished guides from the guide tables.
        /// </summary>
        public void InitGuideMgr()
        {
            m_GuideList.Clear();
            List<TDGuide> configList = new List<TDGuide>(TDGuideTable.dataList);
            configList.Sort((a, b) => a.id.CompareTo(b.id));
            foreach (TDGuide config in configList)
            {
                if (!IsGuideFinish(config.id))
                {
                    m_GuideList.Add(new Guide(config));
                }
            }
        }

        /// <summary>
        /// Starts the triggers of the unfinished guides; guides start from the next frame on.
        /// </summary>
        public void StartGuide()
        {
            m_IsStarted = true;
            foreach (Guide guide in m_GuideList)
            {
                guide.StartTrigger(OnTriggerReport);
            }
            PrepareNextGuide();
        }

        private void Update()
        {
            if (!m_IsStarted || m_CurGuide != null || m_GuideList.Count == 0)
            {
                return;
            }
            Guide guide = m_GuideList[0];
            if (guide.isReady)
            {
                m_CurGuide = guide;
                Log.i("GuideMgr: start guide " + guide.id);
                guide.Start(OnGuideFinish);
            }
        }

        private void PrepareNextGuide()
        {
            while (m_GuideList.Count > 0 && m_GuideList[0].isJumpReady)
            {
                Guide guide = m_GuideList[0];
                m_GuideList.RemoveAt(0);
                Log.i("GuideMgr: jump guide " + guide.id);
                SetGuideFinish(guide.id);
            }
        }

        private void OnTriggerReport(bool isReady, ITrigger trigger)
        {
            if (isReady)
            {
                Log.i("GuideMgr: trigger ready " + trigger.GetType().Name);
            }
        }

        private void OnGuideFinish(Guide guide)
        {
            m_GuideList.Remove(guide);
            m_CurGuide = null;
            Log.i("GuideMgr: finish guide " + guide.id);
            SetGuideFinish(guide.id);
            PrepareNextGuide();
        }

        private void SetGuideFinish(int guideId)
        {
            PlayerPrefs.SetInt(KEY_GUIDE_FINISH + guideId, 1);
            PlayerPrefs.Save();
            TSingleton<GuideObjectMgr>.S.OnGuideStepChanged();
        }
    }
}

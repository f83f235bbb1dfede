using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Keeps the guide observers and tells them when a guide finishes. An observer added is set up
    /// for the current guide progress (InitObjectByGuideStep) on the next frame update, after the
    /// code that added it has run: TopPanel adds itself first in OnUIInit and only then reads the
    /// labels of the buttons that its set-up hides.
    /// </summary>
    public class GuideObjectMgr : TSingleton<GuideObjectMgr>
    {
        private List<IGuideObserver> m_ObserverList = new List<IGuideObserver>();
        private List<IGuideObserver> m_NewObserverList = new List<IGuideObserver>();

        public void Init()
        {
            m_ObserverList.Clear();
            m_NewObserverList.Clear();
            TMonoSingleton<AppLoopMgr>.S.onUpdate -= InitNewObservers;
            TMonoSingleton<AppLoopMgr>.S.onUpdate += InitNewObservers;
        }

        public void AddObserver(IGuideObserver observer)
        {
            if (m_ObserverList.Contains(observer))
            {
                return;
            }
            m_ObserverList.Add(observer);
            m_NewObserverList.Add(observer);
        }

        public void RemoveObserver(IGuideObserver observer)
        {
            m_ObserverList.Remove(observer);
            m_NewObserverList.Remove(observer);
        }

        public void OnGuideStepChanged()
        {
            foreach (IGuideObserver observer in m_ObserverList.ToArray())
            {
                observer.OnGuideStepChanged();
            }
        }

        private void InitNewObservers()
        {
            if (m_NewObserverList.Count == 0)
            {
                return;
            }
            IGuideObserver[] observers = m_NewObserverList.ToArray();
            m_NewObserverList.Clear();
            foreach (IGuideObserver observer in observers)
            {
                observer.InitObjectByGuideStep();
            }
        }
    }
}

using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// A behaviour that hears the events it lists in SetInterestEvent while it is enabled; each
    /// one arrives in HandleEvent.
    /// </summary>
    public class EventObj : MonoBehaviour
    {
        protected int[] m_InterestEvents;

        protected virtual void Awake()
        {
            SetInterestEvent();
        }

        protected virtual void OnEnable()
        {
            if (m_InterestEvents == null)
            {
                return;
            }

            foreach (int eventId in m_InterestEvents)
            {
                TSingleton<EventSystem>.S.Register(eventId, HandleEvent);
            }
        }

        protected virtual void OnDisable()
        {
            if (m_InterestEvents == null)
            {
                return;
            }

            foreach (int eventId in m_InterestEvents)
            {
                TSingleton<EventSystem>.S.UnRegister(eventId, HandleEvent);
            }
        }

        /// <summary>
        /// Fills m_InterestEvents with the event ids (as ints) this object hears.
        /// </summary>
        protected virtual void SetInterestEvent()
        {
        }

        public virtual void HandleEvent(int key, params object[] param)
        {
        }
    }
}

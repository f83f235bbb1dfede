using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Sends events by int key to the handlers registered for that key, in registration order. A
    /// handler is registered at most once per key. A handler removed while an event is being sent
    /// is not called afterwards in that send.
    /// </summary>
    public class EventSystem : TSingleton<EventSystem>
    {
        private Dictionary<int, List<OnEvent>> m_HandlerMap = new Dictionary<int, List<OnEvent>>();

        public bool Register<T>(T key, OnEvent fun) where T : IConvertible
        {
            return Register(key.ToInt32(null), fun);
        }

        public bool Register(int key, OnEvent fun)
        {
            List<OnEvent> handlers;
            if (!m_HandlerMap.TryGetValue(key, out handlers))
            {
                handlers = new List<OnEvent>();
                m_HandlerMap.Add(key, handlers);
            }
            if (handlers.Contains(fun))
            {
                return false;
            }
            handlers.Add(fun);
            return true;
        }

        public void UnRegister<T>(T key, OnEvent fun) where T : IConvertible
        {
            UnRegister(key.ToInt32(null), fun);
        }

        public void UnRegister(int key, OnEvent fun)
        {
            List<OnEvent> handlers;
            if (m_HandlerMap.TryGetValue(key, out handlers))
            {
                handlers.Remove(fun);
            }
        }

        public bool Send<T>(T key, params object[] param) where T : IConvertible
        {
            return Send(key.ToInt32(null), param);
        }

        public bool Send(int key, params object[] param)
        {
            List<OnEvent> handlers;
            if (!m_HandlerMap.TryGetValue(key, out handlers) || handlers.Count == 0)
            {
                return false;
            }
            OnEvent[] snapshot = handlers.ToArray();
            for (int i = 0; i < snapshot.Length; ++i)
            {
                if (handlers.Contains(snapshot[i]))
                {
                    snapshot[i](key, param);
                }
            }
            return true;
        }
    }
}

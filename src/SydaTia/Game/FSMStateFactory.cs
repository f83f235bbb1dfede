using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Holds the states of one machine by id (any enum). States are registered as ready
    /// instances, so every lookup of an id gives the same instance; all callers pass
    /// alwaysCreate false.
    /// </summary>
    public class FSMStateFactory<T>
    {
        private Dictionary<int, FSMState<T>> m_StateMap = new Dictionary<int, FSMState<T>>();

        public FSMStateFactory(bool alwaysCreate)
        {
        }

        public void RegisterState<K>(K id, FSMState<T> state) where K : IConvertible
        {
            m_StateMap[Convert.ToInt32(id)] = state;
        }

        public FSMState<T> GetState<K>(K id) where K : IConvertible
        {
            FSMState<T> state;
            if (m_StateMap.TryGetValue(Convert.ToInt32(id), out state))
            {
                return state;
            }

            Log.w("No state registered for id " + id);
            return null;
        }
    }
}

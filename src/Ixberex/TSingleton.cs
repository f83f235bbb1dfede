using System;

namespace Ixberex
{
    /// <summary>
    /// Lazily made singleton of a plain class. The instance is made on the first read of S, which
    /// then calls OnSingletonInit once.
    /// </summary>
    public abstract class TSingleton<T> where T : TSingleton<T>
    {
        private static T s_Instance;

        public static T S
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = (T)Activator.CreateInstance(typeof(T), true);
                    s_Instance.OnSingletonInit();
                }
                return s_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }
}

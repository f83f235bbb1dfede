using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Singleton component. The first read of S takes the instance already in the scene, or makes a
    /// GameObject named after the type that carries it and survives scene loads, then calls
    /// OnSingletonInit once.
    /// </summary>
    public abstract class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        private static T s_Instance;

        public static T S
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = Object.FindObjectOfType<T>();
                    if (s_Instance == null)
                    {
                        GameObject obj = new GameObject(typeof(T).Name);
                        Object.DontDestroyOnLoad(obj);
                        s_Instance = obj.AddComponent<T>();
                    }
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

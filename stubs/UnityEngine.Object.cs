// Stands in for UnityEngine.Object: names, Instantiate/Destroy, Unity's null rule for destroyed objects.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceId = 1;

        private string m_Name = "";
        private int m_InstanceId = s_NextInstanceId++;
        internal bool m_Destroyed;
        internal bool m_DestroyQueued;

        /// <summary>
        /// Reading or writing the name still works after the object is destroyed here, whereas
        /// Unity throws a MissingReferenceException.
        /// </summary>
        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_Name;
        }

        internal virtual void SetName(string value)
        {
            m_Name = value;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return Same(this, other as Object) && (other == null || other is Object);
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        private static bool Same(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator ==(Object x, Object y)
        {
            return Same(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !Same(x, y);
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, false);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays);
        }

        public static void Destroy(Object obj)
        {
            EngineLoop.QueueDestroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            EngineLoop.QueueDestroy(obj, t);
        }

        /// <summary>
        /// The body is empty, so the object is not moved anywhere, whereas Unity moves the root
        /// object into its DontDestroyOnLoad scene so that it survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (GameObject root in EngineLoop.GetRootObjects())
            {
                if (root.activeInHierarchy)
                {
                    if (typeof(T) == typeof(GameObject))
                    {
                        CollectActiveObjects(root, result);
                    }
                    else
                    {
                        result.AddRange(root.GetComponentsInChildren<T>());
                    }
                }
            }
            return result.ToArray();
        }

        private static void CollectActiveObjects<T>(GameObject go, List<T> result) where T : Object
        {
            result.Add((T)(Object)go);
            foreach (Transform child in go.transform.m_Children)
            {
                if (child.gameObject.activeSelf)
                {
                    CollectActiveObjects(child.gameObject, result);
                }
            }
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceId = s_NextInstanceId++;
            copy.m_Destroyed = false;
            copy.m_DestroyQueued = false;
            return copy;
        }
    }
}

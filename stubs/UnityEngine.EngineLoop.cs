// Stands in for Unity's player loop: the host drives frames, input and application messages through this
// class; the engine stand-in keeps here the scene's roots, the behaviours' life cycle, coroutines and
// the end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's player loop, a frame here runs only pending Start calls, Update, coroutine
    /// steps, LateUpdate and due destructions, in that order, with no FixedUpdate, physics or
    /// rendering, and each frame takes its time step from the dt the host passes to RunFrame.
    /// </summary>
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 30f;

        internal static int s_Suspend;

        private static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<MonoBehaviour, MethodInfo>> s_Updates = new List<KeyValuePair<MonoBehaviour, MethodInfo>>();
        private static readonly List<KeyValuePair<MonoBehaviour, MethodInfo>> s_LateUpdates = new List<KeyValuePair<MonoBehaviour, MethodInfo>>();
        private static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // For in-process tests: forgets the scene, pending work, time, input and the PlayerPrefs held in memory.
        public static void Reset()
        {
            s_Suspend = 0;
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_Updates.Clear();
            s_LateUpdates.Clear();
            s_PendingStart.Clear();
            s_DestroyQueue.Clear();
            s_Coroutines.Clear();
            Time.s_Time = 0f;
            Time.s_DeltaTime = 0f;
            Time.s_UnscaledTime = 0f;
            Time.s_FrameCount = 0;
            Time.timeScale = 1f;
            Input.s_PendingKeys.Clear();
            Input.s_PendingButtons.Clear();
            Input.EndFrame();
            Input.s_MousePosition = new Vector3(540f, 960f, 0f);
            PlayerPrefs.s_Ints = null;
        }

        public static void RunFrame(float dt)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            RunPendingStarts();
            RunUpdates(s_Updates);
            StepCoroutines();
            RunUpdates(s_LateUpdates);
            ProcessDestroyQueue();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Updates.RemoveAll(entry => entry.Key.m_Destroyed);
            s_LateUpdates.RemoveAll(entry => entry.Key.m_Destroyed);
            Input.EndFrame();
        }

        private static void RunUpdates(List<KeyValuePair<MonoBehaviour, MethodInfo>> updates)
        {
            foreach (KeyValuePair<MonoBehaviour, MethodInfo> entry in updates.ToArray())
            {
                MonoBehaviour behaviour = entry.Key;
                if (!behaviour.m_Destroyed && behaviour.m_Started && behaviour.m_EnableCalled)
                {
                    Invoke(behaviour, entry.Value, new object[0]);
                }
            }
        }

        public static void PressKey(KeyCode key)
        {
            Input.s_PendingKeys.Add(key);
        }

        public static void PressMouseButton(int button, Vector3 screenPosition)
        {
            Input.s_MousePosition = screenPosition;
            Input.s_PendingButtons.Add(button);
        }

        public static void Pause()
        {
            SendToAll("OnApplicationPause", true);
            SendToAll("OnApplicationFocus", false);
        }

        public static void Resume()
        {
            SendToAll("OnApplicationPause", false);
            SendToAll("OnApplicationFocus", true);
        }

        /// <summary>
        /// Unlike quitting in Unity, nothing is destroyed and no OnDisable or OnDestroy is sent;
        /// only the focus and quit messages go out before PlayerPrefs are written.
        /// </summary>
        public static void Quit()
        {
            SendToAll("OnApplicationFocus", false);
            SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        public static GameObject[] GetRootObjects()
        {
            return s_Roots.FindAll(go => !go.m_Destroyed).ToArray();
        }

        internal static void AddRoot(GameObject go)
        {
            if (!s_Roots.Contains(go))
            {
                s_Roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_Roots.Remove(go);
        }

        internal static int RootIndex(GameObject go)
        {
            return s_Roots.IndexOf(go);
        }

        internal static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                if (!behaviour.m_Destroyed && behaviour.m_Awoken && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, message, args);
                }
            }
        }

        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            Dictionary<string, MethodInfo> byName;
            if (!s_Messages.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                s_Messages[type] = byName;
            }
            MethodInfo found;
            if (byName.TryGetValue(name, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name && method.GetParameters().Length == argCount && !method.IsGenericMethodDefinition)
                    {
                        found = method;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            byName[name] = found;
            return found;
        }

        internal static object Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            MethodInfo method = FindMessage(behaviour.GetType(), name, args.Length);
            return method == null ? null : Invoke(behaviour, method, args);
        }

        private static object Invoke(MonoBehaviour behaviour, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        internal static void RegisterBehaviour(MonoBehaviour behaviour)
        {
            if (!behaviour.m_Registered)
            {
                behaviour.m_Registered = true;
                s_Behaviours.Add(behaviour);
                MethodInfo update = FindMessage(behaviour.GetType(), "Update", 0);
                if (update != null)
                {
                    s_Updates.Add(new KeyValuePair<MonoBehaviour, MethodInfo>(behaviour, update));
                }
                MethodInfo lateUpdate = FindMessage(behaviour.GetType(), "LateUpdate", 0);
                if (lateUpdate != null)
                {
                    s_LateUpdates.Add(new KeyValuePair<MonoBehaviour, MethodInfo>(behaviour, lateUpdate));
                }
            }
        }

        internal static void SyncTree(GameObject go)
        {
            if (s_Suspend > 0 || go.m_IsAsset || go.m_Destroyed)
            {
                return;
            }
            foreach (Component component in go.m_Components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null)
                {
                    SyncBehaviour(behaviour);
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.m_Parent == go.transform)
                {
                    SyncTree(child.gameObject);
                }
            }
        }

        internal static void SyncBehaviour(MonoBehaviour behaviour)
        {
            GameObject go = behaviour.gameObject;
            if (s_Suspend > 0 || behaviour.m_Destroyed || go == null || go.m_IsAsset || go.m_Destroyed)
            {
                return;
            }
            if (!go.activeInHierarchy)
            {
                if (behaviour.m_EnableCalled)
                {
                    behaviour.m_EnableCalled = false;
                    Call(behaviour, "OnDisable");
                }
                if (behaviour.m_RunningCoroutines > 0)
                {
                    StopAllCoroutines(behaviour);
                }
                return;
            }
            if (!behaviour.m_Awoken)
            {
                behaviour.m_Awoken = true;
                Call(behaviour, "Awake");
                if (behaviour.m_Destroyed || !go.activeInHierarchy)
                {
                    return;
                }
            }
            if (behaviour.m_Enabled && !behaviour.m_EnableCalled)
            {
                behaviour.m_EnableCalled = true;
                Call(behaviour, "OnEnable");
                if (!behaviour.m_Started && !behaviour.m_StartPending)
                {
                    behaviour.m_StartPending = true;
                    s_PendingStart.Add(behaviour);
                }
            }
            else if (!behaviour.m_Enabled && behaviour.m_EnableCalled)
            {
                behaviour.m_EnableCalled = false;
                Call(behaviour, "OnDisable");
            }
        }

        private static void RunPendingStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                MonoBehaviour[] batch = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (MonoBehaviour behaviour in batch)
                {
                    behaviour.m_StartPending = false;
                    if (behaviour.m_Destroyed || behaviour.m_Started || !behaviour.m_EnableCalled)
                    {
                        continue;
                    }
                    behaviour.m_Started = true;
                    IEnumerator routine = Call(behaviour, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        StartCoroutine(behaviour, routine);
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (owner.gameObject != null && !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine);
            owner.m_RunningCoroutines++;
            s_Coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine running in s_Coroutines.ToArray())
            {
                if (running.m_Owner == owner)
                {
                    Finish(running);
                }
            }
        }

        private static void Finish(Coroutine coroutine)
        {
            if (coroutine.m_Done)
            {
                return;
            }
            coroutine.m_Done = true;
            coroutine.m_Owner.m_RunningCoroutines--;
            s_Coroutines.Remove(coroutine);
        }

        private static void Advance(Coroutine coroutine)
        {
            while (!coroutine.m_Done)
            {
                IEnumerator top = coroutine.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(coroutine);
                    return;
                }
                if (coroutine.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    coroutine.m_Stack.Pop();
                    if (coroutine.m_Stack.Count == 0)
                    {
                        Finish(coroutine);
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    coroutine.m_Stack.Push(nested);
                    continue;
                }
                coroutine.Wait(yielded);
                return;
            }
        }

        private static void StepCoroutines()
        {
            foreach (Coroutine coroutine in s_Coroutines.ToArray())
            {
                if (coroutine.m_Done)
                {
                    continue;
                }
                if (coroutine.m_Owner.m_Destroyed)
                {
                    Finish(coroutine);
                    continue;
                }
                if (coroutine.IsReady())
                {
                    Advance(coroutine);
                }
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (obj == null || obj.m_DestroyQueued)
            {
                return;
            }
            obj.m_DestroyQueued = true;
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, delay > 0f ? Time.time + delay : float.NegativeInfinity));
        }

        private static void ProcessDestroyQueue()
        {
            while (true)
            {
                List<KeyValuePair<Object, float>> due = s_DestroyQueue.FindAll(entry => entry.Value <= Time.time);
                if (due.Count == 0)
                {
                    return;
                }
                s_DestroyQueue.RemoveAll(entry => entry.Value <= Time.time);
                foreach (KeyValuePair<Object, float> entry in due)
                {
                    DestroyNow(entry.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
                return;
            }
            Component component = obj as Component;
            if (component != null)
            {
                DestroyComponent(component);
                return;
            }
            obj.m_Destroyed = true;
        }

        private static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.m_Children)
            {
                CollectTree(child.gameObject, all);
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<GameObject> all = new List<GameObject>();
            CollectTree(go, all);
            foreach (GameObject each in all)
            {
                foreach (Component component in each.m_Components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour.m_EnableCalled)
                    {
                        behaviour.m_EnableCalled = false;
                        Call(behaviour, "OnDisable");
                    }
                }
            }
            foreach (GameObject each in all)
            {
                foreach (Component component in each.m_Components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour.m_Awoken && !behaviour.m_Destroyed)
                    {
                        Call(behaviour, "OnDestroy");
                    }
                }
            }
            Transform parent = go.transform.m_Parent;
            if (parent != null)
            {
                parent.m_Children.Remove(go.transform);
            }
            else
            {
                RemoveRoot(go);
            }
            foreach (GameObject each in all)
            {
                each.m_Destroyed = true;
                foreach (Component component in each.m_Components)
                {
                    MarkComponentDestroyed(component);
                }
            }
        }

        private static void DestroyComponent(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                if (behaviour.m_EnableCalled)
                {
                    behaviour.m_EnableCalled = false;
                    Call(behaviour, "OnDisable");
                }
                if (behaviour.m_Awoken && !behaviour.m_Destroyed)
                {
                    Call(behaviour, "OnDestroy");
                }
            }
            if (component.gameObject != null)
            {
                component.gameObject.m_Components.Remove(component);
            }
            MarkComponentDestroyed(component);
        }

        private static void MarkComponentDestroyed(Component component)
        {
            component.m_Destroyed = true;
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && behaviour.m_RunningCoroutines > 0)
            {
                StopAllCoroutines(behaviour);
            }
        }
    }
}

// Stands in for Unity's object cloning behind Object.Instantiate: an object made from a view is built anew
// from its view; any other object is copied with its children, components and serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : original as GameObject;
            if (source == null)
            {
                return original.ShallowCopy();
            }
            GameObject clone;
            EngineLoop.s_Suspend++;
            try
            {
                if (source.m_ViewPath != null)
                {
                    clone = ViewLoader.Build(source.m_ViewPath, false);
                }
                else
                {
                    Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                    List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
                    clone = Copy(source, null, map, pairs);
                    foreach (KeyValuePair<Component, Component> pair in pairs)
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                    if (parent == null || worldPositionStays)
                    {
                        clone.transform.position = source.transform.position;
                    }
                }
                if (parent != null)
                {
                    clone.transform.SetParent(parent, worldPositionStays);
                }
            }
            finally
            {
                EngineLoop.s_Suspend--;
            }
            EngineLoop.SyncTree(clone);
            if (component == null)
            {
                return clone;
            }
            GameObject counterpart = clone;
            string relative = RelativePath(source, component.gameObject);
            if (relative != null)
            {
                Transform found = clone.transform.Find(relative);
                counterpart = found != null ? found.gameObject : null;
            }
            return counterpart != null ? counterpart.GetComponent(component.GetType()) : null;
        }

        private static string RelativePath(GameObject root, GameObject target)
        {
            string path = null;
            for (Transform t = target.transform; t != root.transform; t = t.parent)
            {
                path = path == null ? t.name : t.name + "/" + path;
            }
            return path;
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name, parent != null);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            RectTransform from = (RectTransform)source.transform;
            RectTransform to = (RectTransform)copy.transform;
            to.m_LocalPosition = from.m_LocalPosition;
            to.m_LocalScale = from.m_LocalScale;
            to.localEulerAngles = from.localEulerAngles;
            to.m_SizeDelta = from.m_SizeDelta;
            to.m_AnchorMin = from.m_AnchorMin;
            to.m_AnchorMax = from.m_AnchorMax;
            to.m_Pivot = from.m_Pivot;
            map[source] = copy;
            map[from] = to;
            if (parent != null)
            {
                to.SetParent(parent, false);
            }
            foreach (Component component in source.m_Components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component made = (Component)Activator.CreateInstance(component.GetType(), true);
                made.m_GameObject = copy;
                copy.m_Components.Add(made);
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null)
                {
                    ((Behaviour)made).m_Enabled = behaviour.m_Enabled;
                }
                if (made is MonoBehaviour)
                {
                    EngineLoop.RegisterBehaviour((MonoBehaviour)made);
                }
                map[component] = made;
                pairs.Add(new KeyValuePair<Component, Component>(component, made));
            }
            foreach (Transform child in source.transform.m_Children)
            {
                Copy(child.gameObject, to, map, pairs);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in ViewLoader.SerializedFields(from.GetType()))
            {
                if (typeof(UnityEventBase).IsAssignableFrom(field.FieldType) || typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    continue;
                }
                field.SetValue(to, MapValue(field.GetValue(from), field.FieldType, map));
            }
        }

        private static object MapValue(object value, Type type, Dictionary<Object, Object> map)
        {
            Object unityObject = value as Object;
            if (unityObject != null)
            {
                Object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : unityObject;
            }
            IList list = value as IList;
            if (list == null)
            {
                return value;
            }
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(type.GetElementType(), list.Count);
                for (int i = 0; i < list.Count; i++)
                {
                    array.SetValue(MapValue(list[i], type.GetElementType(), map), i);
                }
                return array;
            }
            IList copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (object item in list)
            {
                copy.Add(MapValue(item, typeof(object), map));
            }
            return copy;
        }
    }
}

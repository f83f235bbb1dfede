// Stands in for UnityEngine.Resources: loads from <app folder>/Resources: views (.prefab), settings
// (.asset, JSON), table files (.txt, TextAsset); art (Sprite, Texture, AudioClip) is a blank placeholder
// named after the asset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, GameObject> s_Views = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + "|" + path;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && cached != null)
            {
                return cached;
            }
            Object loaded = LoadFromFile(path, systemTypeInstance);
            if (loaded != null)
            {
                s_Cache[key] = loaded;
            }
            return loaded;
        }

        private static Object LoadFromFile(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = path.Substring(path.LastIndexOf('/') + 1);
            bool wantsView = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsView && ViewLoader.Exists(path))
            {
                GameObject view;
                if (!s_Views.TryGetValue(path, out view))
                {
                    view = ViewLoader.Build(path, true);
                    s_Views[path] = view;
                }
                return typeof(Component).IsAssignableFrom(type) ? view.GetComponent(type) : view;
            }
            // Only a requested subclass of ScriptableObject reads a .asset file; Load(path) and
            // Load<ScriptableObject> give null for one, unlike Unity.
            if (typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject) && File.Exists(file + ".asset"))
            {
                return AssetReader.Read(file + ".asset", type, name);
            }
            if ((type == typeof(Object) || type == typeof(TextAsset)) && File.Exists(file + ".txt"))
            {
                return new TextAsset(File.ReadAllBytes(file + ".txt")) { name = name };
            }
            // Art requests get a blank object named after the path's last part even with no file
            // there, where Unity returns null.
            if (type == typeof(Sprite))
            {
                return new Sprite { name = name };
            }
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                return new Texture2D { name = name };
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip { name = name };
            }
            return null;
        }
    }
}

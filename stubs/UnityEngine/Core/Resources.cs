// Stand-in for UnityEngine.Resources: what the host registered under a path (EngineHost.RegisterResource), or the
// component of the asked type on a registered prefab; a texture asked for under an unregistered path is a blank
// placeholder Texture2D.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o;
            if (s_Assets.TryGetValue(path, out o) && o != null)
            {
                if (o is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
                    return go.GetComponent(systemTypeInstance);
                return systemTypeInstance.IsInstanceOfType(o) ? o : null;
            }
            if (!systemTypeInstance.IsAssignableFrom(typeof(Texture2D)) || systemTypeInstance == typeof(Object))
                return null;
            var blank = new Texture2D(2, 2) { name = path.Substring(path.LastIndexOf('/') + 1) };
            s_Assets[path] = blank;
            return blank;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
        public static void UnloadAsset(Object assetToUnload) { }
    }
}

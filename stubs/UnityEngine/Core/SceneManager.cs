// Stand-in for UnityEngine.SceneManagement: Scene, LoadSceneMode and SceneManager.sceneLoaded, over the scene builders
// that the host registers (EngineHost.RegisterScene).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal sealed class Entry
        {
            internal string name;
            internal int index;
            internal Action build;
        }

        internal static readonly List<Entry> s_Scenes = new List<Entry>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        // Inside a frame the load happens at its end (as the engine does); between frames it happens at once.
        internal static void Load(string name, int index, AsyncOperation op)
        {
            Entry e = s_Scenes.Find(s => name != null ? s.name == name : s.index == index);
            if (e == null)
            {
                Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Action load = () =>
            {
                foreach (GameObject go in Engine.s_Objects.ToArray())
                    if (go.m_Transform.m_Parent == null && !go.m_DontDestroy && !go.m_Prefab)
                        Engine.DestroyNow(go);
                Application.loadedLevel = e.index;
                Application.loadedLevelName = e.name;
                Time.LevelLoaded();
                bool inFrame = Engine.s_InFrame;
                Engine.s_InFrame = true;
                Engine.Suspend();
                try
                {
                    e.build?.Invoke();
                }
                finally
                {
                    Engine.Resume();
                    Engine.s_InFrame = inFrame;
                }
                if (op != null)
                    op.isDone = true;
                // The mode passed is always LoadSceneMode.Single, whereas Unity passes the mode
                // that the load was asked with.
                sceneLoaded?.Invoke(new Scene { name = e.name, buildIndex = e.index }, LoadSceneMode.Single);
            };
            if (Engine.s_InFrame)
                Engine.s_PendingLoad = load;
            else
                load();
        }

        internal static void Reset()
        {
            s_Scenes.Clear();
            sceneLoaded = null;
        }
    }
}

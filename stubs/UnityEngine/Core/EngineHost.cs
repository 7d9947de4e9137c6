// Host-side controls of the engine stand-in (not part of the engine's API): reset, frame stepping, input feeding,
// scenes, resources and what the engine recorded. Other engine parts add their pieces in their own files.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public static event Action Resetting;

        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> PlayedMovies = new List<string>();
        // Exceptions thrown by scripts inside engine calls (messages, coroutines, Invoke); the engine logs and goes on.
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested { get; internal set; }

        internal static string HomeFolder
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? Path.GetTempPath(), ".unity-stand-in"); }
        }

        public static void Reset()
        {
            Engine.Clear();
            Time.Reset();
            Input.Reset();
            SceneManager.Reset();
            Resources.s_Assets.Clear();
            PlayerPrefs.Reset();
            Application.loadedLevel = -1;
            Application.loadedLevelName = "";
            OpenedUrls.Clear();
            PlayedMovies.Clear();
            QuitRequested = false;
            Resetting?.Invoke();
            Exceptions.Clear();
        }

        public static void Step() { Engine.Step(); }
        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
                Engine.Step();
        }
        public static void RunSeconds(float seconds) { Step(Mathf.CeilToInt(seconds / 0.02f - 1e-4f)); }

        // Runs build with the Awake/OnEnable of the scripts it creates held back until it returns, as a scene load does.
        public static void Build(Action build)
        {
            Engine.Suspend();
            try
            {
                build();
            }
            finally
            {
                Engine.Resume();
            }
        }

        // Takes a hierarchy out of the scene as a prefab asset: never updated or found, kept over level loads, copied by
        // Instantiate. Build it inside Build (or inactive) so that its scripts are not woken first.
        public static void MakePrefab(GameObject prefab)
        {
            bool before = prefab.activeInHierarchy;
            prefab.m_Prefab = true;
            Engine.ActiveChanged(prefab, before);
        }

        public static void SetMousePosition(Vector3 screenPos) { Input.SetMousePosition(screenPos); }
        public static void SetMouseButton(int button, bool down) { Input.SetMouseButton(button, down); }
        public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }
        public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }
        public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            SceneManager.s_Scenes.Add(new SceneManager.Entry { name = name, index = buildIndex, build = build });
        }

        public static void RegisterResource(string path, Object obj) { Resources.s_Assets[path] = obj; }
    }
}

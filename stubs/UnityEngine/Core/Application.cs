// Stand-in for UnityEngine.Application, Screen and SystemInfo. Scenes come from EngineHost.RegisterScene; the values
// of Screen, SystemInfo, Application.platform and internetReachability are plain settable statics for the host.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static bool isPlaying { get { return true; } }

        public static string dataPath
        {
            get { return Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? Path.GetFullPath("Assets"); }
        }
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(EngineHost.HomeFolder, "persistent")).FullName; }
        }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.Load(name, -1, null); }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.Load(null, index, null); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            SceneManagement.SceneManager.Load(name, -1, op);
            return op;
        }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation();
            SceneManagement.SceneManager.Load(null, index, op);
            return op;
        }

        /// <summary>
        /// Only sets a flag for the host; Unity would close the player.
        /// </summary>
        public static void Quit() { EngineHost.QuitRequested = true; }
        /// <summary>
        /// Records the URL for the host instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Jumps from 0 to 1 when loading finishes; Unity reports progress in between, and this
        /// stub has no allowSceneActivation.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 800;
        public static float dpi { get; set; } = 160f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "Stand-in Device";
        public static string deviceName { get; set; } = "stand-in";
        public static string deviceUniqueIdentifier { get; set; } = "00000000000000000000000000000000";
        public static int graphicsMemorySize { get; set; } = 512;
        public static int systemMemorySize { get; set; } = 2048;
        public static bool supportsAccelerometer { get; set; } = true;
        public static bool supportsGyroscope { get; set; }
        public static bool supportsLocationService { get; set; }
        public static bool supportsVibration { get; set; } = true;
    }
}

// Stand-in for UnityEngine's LayerMask (one fixed layer table), Random, QualitySettings, StaticBatchingUtility (no-op),
// Gizmos (draws nothing), GUIStyle and Handheld (movies are recorded into EngineHost.PlayedMovies).
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        // The engine's built-in layers and the project's own; L_FREEZE and L_INTERACT sit at 11 and 13, the numbers the
        // hotel's scripts compare the floor and the table layers with.
        static readonly string[] s_Layers =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "", "", "", "L_FREEZE", "L_PICK", "L_INTERACT",
        };

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_Layers, layerName);
        }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0)
                    mask |= 1 << l;
            }
            return mask;
        }
    }

    public static class Random
    {
        static System.Random s_Rng = new System.Random();

        public static int seed { set { InitState(value); } }
        public static void InitState(int seed) { s_Rng = new System.Random(seed); }

        /// <summary>
        /// NextDouble stays below 1, so value never returns 1 here, unlike Unity, where both ends
        /// of the range are included.
        /// </summary>
        public static float value { get { return (float)s_Rng.NextDouble(); } }
        /// <summary>
        /// The float Range never returns max here, because NextDouble stays below 1. Unity's float
        /// Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (max - min) * (float)s_Rng.NextDouble(); }
        public static int Range(int min, int max) { return max > min ? s_Rng.Next(min, max) : min; }
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    public enum FullScreenMovieControlMode
    {
        Full = 0,
        Minimal = 1,
        CancelOnInput = 2,
        Hidden = 3,
    }

    public enum FullScreenMovieScalingMode
    {
        None = 0,
        AspectFit = 1,
        AspectFill = 2,
        Fill = 3,
    }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path) { return PlayFullScreenMovie(path, Color.black); }
        public static bool PlayFullScreenMovie(string path, Color bgColor)
        {
            return PlayFullScreenMovie(path, bgColor, FullScreenMovieControlMode.Full);
        }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit);
        }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            EngineHost.PlayedMovies.Add(path);
            return true;
        }
    }
}

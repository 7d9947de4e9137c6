// Stands in for the Unity engine's animation assets on the host side: clip lengths by clip name.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public const float DefaultClipLength = 1f;
        static readonly Dictionary<string, float> clipLengths = new Dictionary<string, float>();
        static readonly bool clipResetHooked = HookClipReset();

        static bool HookClipReset()
        {
            Resetting += () => clipLengths.Clear();
            return true;
        }

        // The length of every animation clip of that name (legacy Animation states and Animator states).
        public static void SetClipLength(string clipName, float seconds)
        {
            clipLengths[clipName] = seconds;
        }

        internal static float ClipLength(string clipName)
        {
            float seconds;
            return clipName != null && clipLengths.TryGetValue(clipName, out seconds) ? seconds : DefaultClipLength;
        }
    }
}

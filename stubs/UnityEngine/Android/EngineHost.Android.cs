// Stands in for the Unity engine's Android side: the host's record of Java calls and the answers it sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AndroidCall
    {
        public string ClassName;
        public string Method;
        public object[] Args;

        public override string ToString()
        {
            return ClassName + "." + Method + "(" + string.Join(", ", Args) + ")";
        }
    }

    public static partial class EngineHost
    {
        public static readonly List<AndroidCall> AndroidCalls = new List<AndroidCall>();
        static readonly Dictionary<string, object> androidAnswers = new Dictionary<string, object>();
        static readonly bool androidResetHooked = HookAndroidReset();

        static bool HookAndroidReset()
        {
            Resetting += () => { AndroidCalls.Clear(); androidAnswers.Clear(); };
            return true;
        }

        // An AndroidJavaObject value lets calls go on through it; calls on an unset object's answer go to
        // the class name "<className>.<method>".
        public static void SetAndroidAnswer(string className, string method, object value)
        {
            androidAnswers[className + "#" + method] = value;
        }

        internal static void RecordAndroidCall(string className, string method, object[] args)
        {
            AndroidCalls.Add(new AndroidCall { ClassName = className, Method = method, Args = args ?? new object[0] });
        }

        internal static T AndroidAnswer<T>(string className, string method)
        {
            object value;
            if (!androidAnswers.TryGetValue(className + "#" + method, out value))
            {
                if (typeof(T) == typeof(AndroidJavaObject))
                {
                    return (T)(object)new AndroidJavaObject(className + "." + method, false);
                }
                return default(T);
            }
            if (value == null || value is T)
            {
                return (T)value;
            }
            return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

// Stands in for the Unity engine's Android bridge (AndroidJavaObject, AndroidJavaClass): no device is emulated;
// each call is recorded into EngineHost.AndroidCalls and answered from EngineHost.SetAndroidAnswer.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            EngineHost.RecordAndroidCall(className, "<init>", args);
        }

        internal AndroidJavaObject(string className, bool record)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            EngineHost.RecordAndroidCall(className, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            EngineHost.RecordAndroidCall(className, methodName, args);
            return EngineHost.AndroidAnswer<T>(className, methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Call(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Call<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Call<T>(fieldName);
        }

        /// <summary>
        /// Does nothing in this stub; in Unity, Dispose releases the Java object reference.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false)
        {
        }
    }
}

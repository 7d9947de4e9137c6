/*
 * Forwards plain messages and exceptions unchanged to Unity's Debug log.
 */
using System;
using UnityEngine;

namespace NorvoRa
{
    public static class DebugUtil
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }

        public static void LogException(Exception e)
        {
            Debug.LogException(e);
        }
    }
}

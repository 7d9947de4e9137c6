// Stand-in for UnityEngine.Assertions (the scripts import the namespace): Assert.IsTrue throws AssertionException.
using System;

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception
    {
        public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage) { }
    }

    public static class Assert
    {
        public static void IsTrue(bool condition) { IsTrue(condition, null); }
        public static void IsTrue(bool condition, string message)
        {
            // Always throws; Unity logs instead unless raiseExceptions is set.
            if (!condition)
                throw new AssertionException("Value was False", message);
        }
    }
}

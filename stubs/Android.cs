// Stand-in for the Android host reached through JNI (UnityEngine.AndroidJavaClass and
// AndroidJavaObject): a static call on the host's helper class prints "host <- TYPE OWNER DATA" and is
// kept in hostEvents, where tests read it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public static readonly List<(string type, string owner, string data)> hostEvents = new List<(string, string, string)>();

        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();

        /// <summary>The host's Callback_Handler(type, owner, data, activity).</summary>
        public void CallStatic(string methodName, params object[] args)
        {
            hostEvents.Add(((string)args[0], (string)args[1], (string)args[2]));
            Console.WriteLine($"host <- {args[0]} {args[1]} {args[2]}".TrimEnd());
        }
    }
}

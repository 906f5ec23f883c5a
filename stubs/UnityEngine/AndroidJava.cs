// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass (Unity engine): no Java runtime; static calls are recorded and printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className) { this.className = className; }

        internal readonly string className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>"className.method" for each CallStatic, in order.</summary>
        public static readonly List<string> staticCalls = new List<string>();

        public AndroidJavaClass(string className) : base(className) { }

        public void CallStatic(string methodName, params object[] args)
        {
            staticCalls.Add(className + "." + methodName);
            Console.WriteLine("AndroidJavaClass.CallStatic: " + className + "." + methodName);
        }

        /// <summary>A new AndroidJavaObject when T is AndroidJavaObject, else default.</summary>
        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default;
    }
}

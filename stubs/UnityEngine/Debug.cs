// Stand-in for UnityEngine.Debug (Unity engine): the host sets the build flag; Log prints.
namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>True in a development build; the host sets it.</summary>
        public static bool isDebugBuild { get; set; }

        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }
}

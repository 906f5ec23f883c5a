// Stand-in for the Tapjoy Unity SDK (TapjoyUnity): the scene-dependency hooks its init script fills, and the GDPR consent enums.
using System.Collections.Generic;
using TapjoyUnity.Internal.UnityCompat;

namespace TapjoyUnity
{
    public class GDPR
    {
        public enum ConsentType { Advertising, Analytics }
        public enum ConsentState { Unknown, Granted, Denied }
    }
}

namespace TapjoyUnity.Internal
{
    public delegate TResult TapjoyFunc<TResult>();
    public delegate TResult TapjoyFunc<T, TResult>(T arg);

    /// <summary>Keeps what the init script hands over: the scene queries, the serializer and the latest scene events.</summary>
    public static class UnityDependency
    {
        public static TapjoyFunc<int> sceneCount;
        public static TapjoyFunc<SceneCompat> GetActiveScene;
        public static TapjoyFunc<int, SceneCompat> GetSceneAt;
        public static TapjoyFunc<object, string> ToJson;

        public static SceneCompat activeScene;
        public static readonly List<SceneCompat> loadedScenes = new List<SceneCompat>();

        public static void OnActiveSceneChanged(SceneCompat oldScene, SceneCompat newScene) => activeScene = newScene;
        public static void OnSceneLoaded(SceneCompat scene, int mode) => loadedScenes.Add(scene);
        public static void OnSceneUnloaded(SceneCompat scene) => loadedScenes.RemoveAll(s => s.name == scene.name && s.path == scene.path);
    }

    public static class ApiBindingAndroid
    {
        public static bool installed;

        public static void Install() => installed = true;
    }
}

namespace TapjoyUnity.Internal.UnityCompat
{
    public class SceneCompat
    {
        public SceneCompat(object scene, bool isValid, int buildIndex, string name, string path)
        {
            this.scene = scene;
            this.isValid = isValid;
            this.buildIndex = buildIndex;
            this.name = name;
            this.path = path;
        }

        public object scene { get; }
        public bool isValid { get; }
        public int buildIndex { get; }
        public string name { get; }
        public string path { get; }
    }
}

// Stand-in for UnityEngine.SceneManagement (Unity engine): the host's one scene; and the UnityEngine.Rendering namespace.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int handle;

        public bool IsValid() => handle != 0;
        /// <summary>
        /// Every valid scene reports build index 0, unlike Unity, which gives the scene's position
        /// in the build settings.
        /// </summary>
        public int buildIndex => IsValid() ? 0 : -1;
        public string name => IsValid() ? Host.sceneName : null;
        public string path => IsValid() ? "Assets/Scenes/" + Host.sceneName + ".unity" : null;
    }

    public static class SceneManager
    {
        public static int sceneCount => 1;
        public static Scene GetActiveScene() => new Scene { handle = 1 };

        public static Scene GetSceneAt(int index)
        {
            if (index != 0) throw new System.ArgumentException("Invalid scene index " + index);
            return GetActiveScene();
        }

#pragma warning disable CS0067 // the host has one scene and never unloads it
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
#pragma warning restore CS0067

        /// <summary>What Unity raises once the host's scene has loaded and become the active one.</summary>
        internal static void Loaded()
        {
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
            activeSceneChanged?.Invoke(new Scene(), GetActiveScene());
        }
    }
}

namespace UnityEngine.Rendering
{
    internal static class Namespace { }
}

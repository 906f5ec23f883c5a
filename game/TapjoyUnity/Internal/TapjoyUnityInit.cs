using TapjoyUnity.Internal.UnityCompat;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace TapjoyUnity.Internal
{
    /// <summary>
    /// This class is a MonoBehaviour that exists purely to initialize the Tapjoy code.
    /// The reason for doing it this way is that it allows us to place all Unity calls found
    /// in this plugin into locations where code will not run unless using the Unity platform
    /// (e.g. this script).
    /// This allows us to be able to compile this code on non-Unity platforms (namely in
    /// CoreSharp) during testing.
    /// </summary>
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        /// <summary>
        /// Static, so a second instance or a scene reload does not subscribe the scene events
        /// again. A second subscription would forward each event twice.
        /// </summary>
        private static bool initialized;
        private static TapjoyFunc<object, string> serializeFunc = value => JsonUtility.ToJson(value);
        /// <summary>
        /// Handlers are kept in static fields and added to SceneManager only once, behind the
        /// initialized guard.
        /// </summary>
        private static UnityAction<Scene, Scene> activeSceneChangedAction;
        private static UnityAction<Scene, LoadSceneMode> sceneLoadedAction;
        private static UnityAction<Scene> sceneUnloadedAction;
        private static TapjoyFunc<int> sceneCountFunc = () => { return SceneManager.sceneCount; };
        private static TapjoyFunc<SceneCompat> getActiveSceneFunc = () => { return Wrap(SceneManager.GetActiveScene()); };
        private static TapjoyFunc<int, SceneCompat> getSceneAtFunc = (index) => { return Wrap(SceneManager.GetSceneAt(index)); };

        private void Awake()
        {
            if (!initialized)
            {
                initialized = true;

                // Install the API bindings into whatever platform is being used
                ApiBindingAndroid.Install();

                activeSceneChangedAction = (oldScene, newScene) => { UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene)); };
                SceneManager.activeSceneChanged += activeSceneChangedAction;
                sceneLoadedAction = (scene, mode) => { UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode); };
                SceneManager.sceneLoaded += sceneLoadedAction;
                sceneUnloadedAction = scene => { UnityDependency.OnSceneUnloaded(Wrap(scene)); };
                SceneManager.sceneUnloaded += sceneUnloadedAction;
                // Scene queries are handed over as delegates, so UnityDependency does not call
                // SceneManager itself.
                UnityDependency.sceneCount = sceneCountFunc;
                UnityDependency.GetActiveScene = getActiveSceneFunc;
                UnityDependency.GetSceneAt = getSceneAtFunc;

                UnityDependency.ToJson = serializeFunc;
            }
        }

        private static SceneCompat Wrap(Scene scene)
        {
            // Copies the scene's fields into SceneCompat so the code receiving it does not need
            // Unity's Scene type.
            return new SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
        }
    }
}

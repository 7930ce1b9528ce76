// Stands in for UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode) and
// UnityEngine.AsyncOperation. Scenes are not files: the host registers one builder per name.
using StandIn;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal bool allow = true, done;
        internal int readyFrame;

        /// <summary>
        /// Progress stays at 0.9 until the load finishes and then jumps to 1, whereas Unity's value
        /// climbs toward 0.9 while loading.
        /// </summary>
        public float progress => done ? 1f : 0.9f;

        public bool allowSceneActivation
        {
            get => allow;
            set
            {
                if (value && !allow) readyFrame = Runtime.frame + 1;
                allow = value;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        readonly string sceneName;
        internal Scene(string name) { sceneName = name; }
        public string name => sceneName;
        public GameObject[] GetRootGameObjects() => Runtime.SceneRoots(sceneName);
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void ClearHandlers() => sceneLoaded = null;
        internal static void Raise(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);

        public static Scene GetActiveScene() => new Scene(Runtime.ActiveSceneName);

        public static void LoadScene(string sceneName) => Runtime.LoadScene(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName, readyFrame = Runtime.frame + 1 };
            Runtime.loads.Add(op);
            return op;
        }
    }
}

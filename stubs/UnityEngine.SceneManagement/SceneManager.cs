// Stand-in for UnityEngine.SceneManagement: a scene is its name. LoadScene takes effect at the end of the frame
// (objects not kept by DontDestroyOnLoad go), then sceneLoaded is raised; the host builds the scene's objects there.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        internal static void Activate(string name)
        {
            active = new Scene { name = name };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

// Stand-in for Unity's UnityEngine.SceneManagement: a load takes effect at the end of the frame
// (see Host.Frame), by running the scene's registered builder.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host.sceneToLoad = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            Host.loadOperation = new AsyncOperation { progress = 0.9f };
            return Host.loadOperation;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene };
        }
    }
}

// Stands in for UnityEngine.SceneManagement: LoadScene(int) destroys the scene's objects (not those kept with
// DontDestroyOnLoad) and runs the builder the host registered (Host.RegisterScene) at the end of the frame.
// No additive or async loads, no scene names.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.scene };
    }
}

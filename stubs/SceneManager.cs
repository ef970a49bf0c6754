// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: the Engine loads the scene at the
// end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.NextScene = sceneName;
        }

        public static void LoadSceneAsync(string sceneName)
        {
            Engine.NextScene = sceneName;
        }
    }
}

// Stand-in for the Unity engine's scene loading: the scene is swapped at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.Load(sceneBuildIndex);
        }

        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            Host.Load(sceneBuildIndex);
        }
    }
}

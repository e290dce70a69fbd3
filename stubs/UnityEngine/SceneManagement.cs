// Stand-in for the Unity engine's scene manager (not the engine): no scenes exist to load, so
// loading makes a new active scene with that build index.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }

        // New for every load, a reload included.
        public int handle { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene activeScene;

        public static void LoadScene(int sceneBuildIndex)
        {
            activeScene = new Scene { buildIndex = sceneBuildIndex, handle = activeScene.handle + 1 };
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }
    }
}

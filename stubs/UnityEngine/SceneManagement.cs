// Stand-in for the Unity engine (not Unity): scenes are built by the host when loaded.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly string[] buildOrder = { "Menu", "Town", "Factory" };
        internal static Scene active;
        internal static string pending; //loaded at the end of the frame

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static void LoadScene(int sceneBuildIndex) => pending = buildOrder[sceneBuildIndex];
    }
}

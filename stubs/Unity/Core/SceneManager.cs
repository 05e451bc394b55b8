// Stand-in for the Unity engine's scene management (UnityEngine.SceneManagement), for running the game's scripts without Unity.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
        public int buildIndex
        {
            get
            {
                string n = name;
                return Engine.buildList.FindIndex(s => s.name == n);
            }
        }
        public bool isLoaded => Engine.loaded.Contains(name);
    }

    // Loads run at the end of the frame over the build list the host registered.
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Engine.buildList.Count;

        public static Scene GetActiveScene() => new Scene(Engine.activeScene);

        /// <summary>
        /// Any name gives a Scene that carries that name, loaded or not, whereas Unity returns an
        /// invalid Scene when no loaded scene has that name.
        /// </summary>
        public static Scene GetSceneByName(string name) => new Scene(name);

        public static void LoadScene(string sceneName) => Engine.sceneOps.Add(() => Engine.Build(sceneName, false));

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.buildList.Count)
            {
                Debug.LogError("Cannot load scene: Invalid scene index " + sceneBuildIndex);
                return;
            }
            LoadScene(Engine.buildList[sceneBuildIndex].name);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            Engine.sceneOps.Add(() =>
            {
                Engine.Build(sceneName, mode == LoadSceneMode.Additive);
                op.isDone = true;
            });
            return op;
        }

        // Null when the scene is not loaded, as in Unity.
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            if (!Engine.loaded.Contains(sceneName))
            {
                return null;
            }
            var op = new AsyncOperation();
            Engine.sceneOps.Add(() =>
            {
                Engine.Unload(sceneName);
                op.isDone = true;
            });
            return op;
        }
    }
}

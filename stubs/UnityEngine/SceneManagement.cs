// Stand-in for the Unity engine, written from the calls the program makes: one scene whose name LoadScene records.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal string n;
        internal int index;
        public string name => n ?? "";
        public int buildIndex => index;
        public string path => "Assets/Scenes/" + name + ".unity";
        public bool isLoaded => n != null;
        public int handle => index + 1;
        public bool IsValid() => n != null;
        public int rootCount => Engine.Roots.Count;
        public GameObject[] GetRootGameObjects() => Engine.Roots.Where(g => !g.destroyed).ToArray();
        public static bool operator ==(Scene a, Scene b) => a.n == b.n && a.index == b.index;
        public static bool operator !=(Scene a, Scene b) => !(a == b);
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        static Scene active = new Scene { n = "Main", index = 0 };
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => 1;
        internal static void Reset() => active = new Scene { n = "Main", index = 0 };

        public static Scene GetActiveScene() => active;
        /// <summary>
        /// Ignores the index and gives the active scene, where Unity returns the loaded scene at
        /// that index.
        /// </summary>
        public static Scene GetSceneAt(int index) => active;
        public static Scene GetSceneByName(string name) => name == active.name ? active : default;
        /// <summary>
        /// Changes nothing: it only reports whether the scene equals the active one, while Unity
        /// makes any loaded scene active.
        /// </summary>
        public static bool SetActiveScene(Scene scene) => scene == active;
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Load(new Scene { n = "Scene" + sceneBuildIndex, index = sceneBuildIndex }, mode);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Load(new Scene { n = sceneName, index = active.n == sceneName ? active.index : 0 }, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return AsyncOperation.Done(); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { LoadScene(sceneName, mode); return AsyncOperation.Done(); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { LoadScene(sceneBuildIndex); return AsyncOperation.Done(); }
        /// <summary>
        /// Unloads nothing and raises no sceneUnloaded, unlike Unity.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName) => AsyncOperation.Done();

        // Records the name and fires the events; scene objects are kept (there is no scene content to swap).
        static void Load(Scene s, LoadSceneMode mode)
        {
            var old = active;
            if (mode == LoadSceneMode.Single) { sceneUnloaded?.Invoke(old); active = s; Time.level = 0; activeSceneChanged?.Invoke(old, s); }
            sceneLoaded?.Invoke(s, mode);
        }
    }
}

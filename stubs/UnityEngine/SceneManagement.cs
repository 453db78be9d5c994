// Stand-in for Unity's SceneManagement: scenes are built in code by host/, registered by name.
// LoadSceneAsync builds the scene with its scripts asleep; progress holds at 0.9 until
// allowSceneActivation, then the scene wakes (Awake, OnEnable) and the operation is done.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public class Scene
    {
        public string name;
        public bool isLoaded;
    }

    public static class SceneManager
    {
        /// <summary>Scene builders, registered by the host.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        internal static readonly Scene dontDestroyScene = new Scene { name = "DontDestroyOnLoad", isLoaded = true };
        static readonly List<Scene> scenes = new List<Scene>();
        static readonly List<(AsyncOperation operation, Scene scene)> loading = new List<(AsyncOperation, Scene)>();
        static Scene building;

        internal static Scene SceneForNewObjects { get { return building ?? scenes.LastOrDefault(s => s.isLoaded) ?? dontDestroyScene; } }

        public static Scene GetSceneByName(string name) { return scenes.FirstOrDefault(s => s.name == name); }

        /// <summary>Builds and wakes a scene at once, as the first scene of a build is loaded.</summary>
        public static void LoadScene(string sceneName)
        {
            // Earlier scenes stay loaded and the new one is awake on return; Unity's LoadScene
            // unloads the loaded scenes and finishes the load in the next frame.
            Scene scene = Build(sceneName);
            WakeUp(scene);
        }

        /// <summary>
        /// mode is never read, so Single keeps other scenes loaded as Additive does; Unity unloads
        /// them in Single mode.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var operation = new AsyncOperation { allowSceneActivation = true };
            loading.Add((operation, Build(sceneName)));
            return operation;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Scene scene = GetSceneByName(sceneName);
            foreach (GameObject root in Engine.AllObjects().Where(g => g.transform.parent == null && g.scene == scene).ToArray())
            {
                Engine.DestroyTree(root, true);
            }
            scenes.Remove(scene);
            return new AsyncOperation { isDone = true, progress = 1f };
        }

        static Scene Build(string sceneName)
        {
            var scene = new Scene { name = sceneName };
            scenes.Add(scene);
            building = scene;
            try
            {
                builders[sceneName]();
            }
            finally
            {
                building = null;
            }
            return scene;
        }

        static void WakeUp(Scene scene)
        {
            scene.isLoaded = true;
            foreach (GameObject root in Engine.AllObjects().Where(g => g.transform.parent == null && g.scene == scene).ToArray())
            {
                Engine.Activate(root);
            }
        }

        internal static void Reset()
        {
            scenes.Clear();
            loading.Clear();
            building = null;
        }

        internal static void Advance()
        {
            foreach (var (operation, scene) in loading.ToArray())
            {
                if (operation.progress < 0.9f) operation.progress = 0.9f;
                else if (operation.allowSceneActivation)
                {
                    loading.Remove((operation, scene));
                    WakeUp(scene);
                    operation.progress = 1f;
                    operation.isDone = true;
                }
            }
        }
    }
}

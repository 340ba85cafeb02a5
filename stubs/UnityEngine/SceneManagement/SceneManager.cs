// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): scenes are built by code that the
// host registers with Engine.AddScene; loads happen at the end of a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Scene persistent = new(1, "DontDestroyOnLoad", -1);
        internal static readonly List<(string name, Action build)> builds = new();
        internal static Scene active;
        private static readonly List<AsyncOperation> pending = new();
        private static int lastHandle;

        static SceneManager() => Reset();

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) =>
            Request(builds.FindIndex(s => s.name == sceneName), sceneName, false);

        public static void LoadScene(int sceneBuildIndex) => Request(sceneBuildIndex, null, false);

        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            Request(builds.FindIndex(s => s.name == sceneName), sceneName, true);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Request(sceneBuildIndex, null, true);

        private static AsyncOperation Request(int index, string sceneName, bool isAsync)
        {
            if (index < 0 || index >= builds.Count)
            {
                Debug.LogError($"Scene '{sceneName ?? index.ToString()}' couldn't be loaded: it isn't registered");
                return null;
            }
            var op = new AsyncOperation { sceneIndex = index, isAsync = isAsync, frame = Time.frameCount };
            pending.Add(op);
            return op;
        }

        // Step (8) of Engine.Frame. An async load reaches 0.9 at the end of the frame after its request,
        // and loads at the end of a later frame once allowSceneActivation is true. True when a scene loaded.
        internal static bool EndOfFrame()
        {
            var loaded = false;
            foreach (var op in pending.ToArray())
            {
                if (op.isAsync)
                {
                    if (Time.frameCount <= op.frame)
                    {
                        continue;
                    }
                    if (op.progress < 0.9f)
                    {
                        op.progress = 0.9f;
                        continue;
                    }
                    if (!op.allowSceneActivation)
                    {
                        continue;
                    }
                }
                pending.Remove(op);
                Load(op.sceneIndex);
                op.progress = 1f;
                op.isDone = true;
                loaded = true;
            }
            return loaded;
        }

        private static void Load(int index)
        {
            Engine.UnloadScene();
            var (sceneName, build) = builds[index];
            active = new Scene(++lastHandle, sceneName, index);
            Engine.Held(() => Engine.Guard("Building scene " + sceneName, build));
        }

        internal static void Reset()
        {
            builds.Clear();
            pending.Clear();
            lastHandle = 2;
            active = new Scene(lastHandle, "", -1); // the untitled scene until the first load
        }
    }
}

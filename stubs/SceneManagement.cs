// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built by the host when sceneLoaded
// says that one is loaded; build indices follow the order of first load.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static readonly List<string> scenes = new List<string>();
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(scenes[sceneBuildIndex]);
        }

        // Removes every object not kept by DontDestroyOnLoad, then lets the host fill the scene.
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in GameObject.all.FindAll(go => !go.kept)) Engine.Remove(go);
            if (!scenes.Contains(sceneName)) scenes.Add(sceneName);
            active = new Scene { name = sceneName, buildIndex = scenes.IndexOf(sceneName) };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

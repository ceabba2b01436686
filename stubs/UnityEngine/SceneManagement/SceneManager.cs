// Stand-in for the Unity engine's SceneManager: a scene's objects are laid out by the host through sceneLoader.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        private static readonly List<string> s_loadedScenes = new List<string>();
        private static string s_activeScene = "";

        // Set by the host: lays out the objects of the scene of that name.
        public static Action<string> sceneLoader;

        public static string activeSceneName
        {
            get { return s_activeScene; }
        }

        public static IList<string> loadedSceneNames
        {
            get { return s_loadedScenes.AsReadOnly(); }
        }

        public static void LoadScene(string sceneName)
        {
            Activate(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return new AsyncOperation(() => Activate(sceneName));
        }

        private static void Activate(string sceneName)
        {
            foreach (Object obj in Object.LiveObjects())
            {
                GameObject go = obj as GameObject;
                if ((object)go != null && !go.isDestroyed && (object)go.transform.parent == null && !go.m_DontDestroyOnLoad)
                {
                    Object.Destroy(go);
                }
            }
            s_activeScene = sceneName;
            s_loadedScenes.Add(sceneName);
            if (sceneLoader != null)
            {
                sceneLoader(sceneName);
            }
        }
    }
}

// Stand-in for the Unity engine's SceneManager.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        private static readonly List<string> s_loadedScenes = new List<string>();
        private static string s_activeScene = "";

        public static string activeSceneName
        {
            get { return s_activeScene; }
        }

        public static IList<string> loadedSceneNames
        {
            get { return s_loadedScenes.AsReadOnly(); }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return new AsyncOperation(() => Activate(sceneName));
        }

        private static void Activate(string sceneName)
        {
            s_activeScene = sceneName;
            s_loadedScenes.Add(sceneName);
        }
    }
}

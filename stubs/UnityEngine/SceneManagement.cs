// Stand-in for the engine's scene loading: the host registers the scenes' builders; a load takes
// effect at the end of the frame, destroys what is not kept, builds the scene and raises sceneLoaded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        private static readonly List<(string name, Action build)> s_Scenes = new List<(string, Action)>();
        private static int s_Pending = -1;
        private static AsyncOperation s_Operation;

        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Host side: adds the next scene of the build, with what the editor would hold.</summary>
        public static void AddScene(string name, Action build) { s_Scenes.Add((name, build)); }

        public static void LoadScene(int sceneBuildIndex) { s_Pending = sceneBuildIndex; }

        /// <summary>Loads by name; the scene shows once allowSceneActivation is set.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            s_Pending = s_Scenes.FindIndex(s => s.name == sceneName);
            s_Operation = new AsyncOperation();
            return s_Operation;
        }

        internal static void EndOfFrame()
        {
            if (s_Pending < 0 || s_Operation is { allowSceneActivation: false }) return;
            int index = s_Pending;
            s_Pending = -1;
            Load(index);
            if (s_Operation != null) s_Operation.isDone = true;
            s_Operation = null;
        }

        internal static void Load(int index)
        {
            foreach (GameObject go in GameObject.live.Where(g => g.transform.parent is null && !g.keep).ToList()) go.DestroyTree();
            s_Scenes[index].build();
            try { sceneLoaded?.Invoke(new Scene { buildIndex = index, name = s_Scenes[index].name }, LoadSceneMode.Single); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}

// Stand-in for the Unity engine (UnityEngine): Application and SceneManager (scene loads go to the Host).
using System;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The game's version text (settable here; Unity takes it from the build).</summary>
        public static string version { get; set; } = "1.0";

        public static bool runInBackground { get; set; }

        public static void LoadLevel(int index)
        {
            Host.RequestScene(index);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene the host registered under that index: at the end of the frame, or at once between frames.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.RequestScene(sceneBuildIndex);
        }
    }
}

// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): a load happens at the start of the
// next frame, when the host destroys what is not kept and builds the scene.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.sceneNames[Host.scene] };
        public static void LoadScene(int sceneBuildIndex) => Host.pending = sceneBuildIndex;
        public static void LoadSceneAsync(int sceneBuildIndex) => Host.pending = sceneBuildIndex;
        public static void LoadSceneAsync(string sceneName) => Host.pending = Array.IndexOf(Host.sceneNames, sceneName);
    }
}

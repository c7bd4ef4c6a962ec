// Plain stand-in for the Unity engine (which can't run here): UnityEngine.SceneManagement, served from the
// scene builders the host registers with Engine.RegisterScene (the load happens at the end of the frame).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_Name;

        internal Scene(string name) { m_Name = name; }

        public string name { get { return m_Name ?? ""; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Engine.s_ActiveScene); }

        public static void LoadScene(string sceneName) { Engine.RequestSceneLoad(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestSceneLoad(sceneName); }
    }
}

// Stand-in for Unity's uGUI components (UnityEngine.UI), plain state shown by the host's text picture,
// and for its SceneManager (UnityEngine.SceneManagement), which hands the scene to load to EngineHost.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite, overrideSprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // A scene is loaded at the start of the next frame, as Unity loads it after the current one.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = EngineHost.SceneName };
        public static void LoadScene(string sceneName) => EngineHost.PendingScene = sceneName;
    }
}

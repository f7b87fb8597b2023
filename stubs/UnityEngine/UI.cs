// A plain stand-in for the engine's UI and scene manager: texts, images and buttons hold their state,
// and a scene load is carried out at the end of the frame.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public Image image => GetComponent<Image>();
        // The handler that a click calls, bound by host/.
        public Action onClick;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) {
            if (!Engine.scenes.ContainsKey(sceneName)) {
                throw new ArgumentException("No scene named " + sceneName);
            }
            Engine.pendingScene = sceneName;
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.UI and TMPro): text and slider widgets that hold their values.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        float current;
        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}

namespace TMPro
{
    public class TextMeshPro : Component
    {
        public string text = "";
        public void SetText(string sourceText) { text = sourceText; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    // A load takes effect at the end of the frame: every scene object goes, then that scene's builder runs.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.sceneIndex }; }
    }
}

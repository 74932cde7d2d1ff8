// Stand-in for the Unity engine (not the engine itself): the UI widgets and scene loading that
// the game's scripts use. Nothing is drawn: the host reads and drives them.
using System;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;

        /// <summary>
        /// Set and called by the host when the player clicks the button.
        /// </summary>
        public Action onClick;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float minValue;
        public float maxValue = 1;
        public bool wholeNumbers;

        /// <summary>
        /// Called when the value changes; set by the host.
        /// </summary>
        public Action onValueChanged;
        private float current;

        public float value
        {
            get { return current; }
            set
            {
                float v = Math.Clamp(wholeNumbers ? (float)Math.Round(value) : value, minValue, maxValue);
                if (v == current) return;
                current = v;
                if (onValueChanged != null) onValueChanged();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame every object of the scene goes, and the scene of that name is built.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }
    }
}

// Stand-in for the Unity engine's UI components (they only hold their values) and its SceneManager. Not
// Unity's code.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        private float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    using System;
    using System.Collections.Generic;

    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>
    /// Builds the scene that the host registered for an index; an index with none loads empty.
    /// A load asked for during a frame happens at its end.
    /// </summary>
    public static class SceneManager
    {
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static Scene active;

        public static void AddScene(int sceneBuildIndex, Action build)
        {
            builders[sceneBuildIndex] = build;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
            if (!Engine.inFrame)
            {
                Engine.Load(sceneBuildIndex);
            }
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}

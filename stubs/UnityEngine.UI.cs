// Stand-in for Unity's UI (UnityEngine.UI), which can't be had here: only the members the game's
// scripts call.
using System;

namespace UnityEngine.UI {

    public class Image : Component {

        float fill = 1f;

        /// <summary>
        /// Clamped to 0..1.
        /// </summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : Component {

        public string text;
    }
}

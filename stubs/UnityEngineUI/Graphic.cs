// Stand-in for the Unity engine (UnityEngine.UI): Graphic, Text and Image, holding what the game shows.
using System;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        Color graphicColor = Color.white;

        public virtual Color color
        {
            get { return graphicColor; }
            set { graphicColor = value; }
        }

        public RectTransform rectTransform
        {
            // Adds a RectTransform on first use, while Unity's Graphic always has one.
            get { return RectTransform.Of(gameObject); }
        }
    }

    public class Text : Graphic
    {
        string shown = string.Empty;

        public virtual string text
        {
            get { return shown; }
            set { shown = value ?? string.Empty; }
        }

        public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }
}

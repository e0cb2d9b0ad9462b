// A stand-in for the Unity engine's UI: Text and Image hold what would be drawn, and nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
    }
}

// Plain stand-in for the Unity engine (which can't run here): UnityEngine.UI (uGUI) graphics and buttons.
// They keep their values only; nothing is drawn. A graphic turns its object's Transform into a RectTransform.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>No tween here: the colour's alpha takes the target value at once.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            Color c = color;
            c.a = alpha;
            color = c;
        }

        internal override bool NeedsRectTransform { get { return true; } }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
    }

    public class Button : Selectable
    {
    }
}

// Stand-in of the Unity engine (plain, no rendering): UI graphics (Graphic, Text, Image) that hold what is set, and the
// pointer event interfaces; the host calls OnPointerEnter/OnPointerExit itself.
namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;

        // A UI object always has a RectTransform, as in Unity; a plain transform is swapped for one on first use.
        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
        }
    }

    public class Text : Graphic
    {
        string value = "";

        public virtual string text { get { return value; } set { this.value = value ?? ""; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

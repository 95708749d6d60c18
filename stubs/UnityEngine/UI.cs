// Stand-in for Unity's UI package (UnityEngine.UI): the graphics hold their values for the host to
// show. A plain stand-in, with no rendering.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
        public float fillAmount = 1f;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class ScrollRect : Component
    {
        public float verticalNormalizedPosition;
    }
}

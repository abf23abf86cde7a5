// Stand-in for Unity's UI components (namespace UnityEngine.UI), with only what the scripts use.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Component { }

    public class ScrollRect : Component { }
}

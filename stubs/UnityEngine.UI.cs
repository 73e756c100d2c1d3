// Stand-in for UnityEngine.UI.dll: the UI components the game reads and writes; the start prints them.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour { }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize;
    }
}

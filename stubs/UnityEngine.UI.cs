// Stand-in for Unity's UI (UnityEngine.UI): the components hold what the code sets; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class RawImage : Component
    {
        Material mMaterial;
        public Texture texture;
        /// <summary>This image's own material instance.</summary>
        public Material material => mMaterial ??= new Material();

        /// <summary>Sizes the image to its texture; there is no screen layout to change here.</summary>
        public void SetNativeSize()
        {
        }
    }

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Button : Component
    {
        public ColorBlock colors = new ColorBlock { normalColor = new Color(1, 1, 1, 1) };
    }

    public class GridLayoutGroup : Component
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public Vector2 cellSize, spacing;
        public RectOffset padding;
        public Axis startAxis;
    }
}

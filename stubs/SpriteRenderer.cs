// Stand-in for Unity's UnityEngine.SpriteRenderer: what a sprite would be drawn with; nothing is
// drawn.
namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public bool flipX;
        public string sortingLayerName = "Default";
    }
}

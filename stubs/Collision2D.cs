// Stand-in for Unity's UnityEngine.Collision2D: the other side of a contact.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }
}

// Stand-in for Unity's 2D colliders: a circle of the given radius, met by the Engine's contacts.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }
}

// Stand-in for Unity's UnityEngine.Rigidbody2D: only marks an object whose contacts count.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
    }
}

// Stand-in for Unity's UnityEngine.SerializeField: marks a field that a scene file sets.
namespace UnityEngine
{
    public class SerializeField : System.Attribute
    {
    }
}
